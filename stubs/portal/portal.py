#!/usr/bin/env python3
# 替代品：厂商的考试门户 www.exam-portal.example（CommonData.itexamUrl）和程序写死的几个服务器：
# 资源服务器 source.vendor.example、注册服务器 reg.vendor-one/vendor-two/regserver/reg2.regserver.example、
# 商户单号查询 wx.vendor.example、错误日志服务 www.errlog-service.example。
# 一个只用 python3 标准库的 HTTP 服务，绑定 127.0.0.1:--port，按 Host 头（或代理式请求里的绝对地址）分流，
# 回答都由 site/ 目录下的文件算出，格式按调用的代码解析的样子：
#   Itexam/Ver/{kmdm}          zxrdver[版本]，版本 = site/Itexam/Ver/{kmdm}.txt 第一行（InitializationManager.getNewVerInfo）
#   Itexam/SmallVer/{kmdm}     zxrdver[版本][Ver]小版本[endVer][Md5]升级包MD5[endMd5][addr]升级包地址[endaddr]，
#                              小版本 = site/Itexam/SmallVer/{kmdm}.txt 第一行，升级包 = site/files/{kmdm}{小版本}.zip（getSmallVerInfo）
#   Itexam/DirectAPP/{键}      安装程序地址 http://{Host}/files/{文件}，site/Itexam/DirectAPP.txt 每行“键,文件”，
#                              先找整个键，再找键的首字母（softDownButton_Click、loadSoftSetPath、getNewVerInfo）
#   Itexam/DownCityTxt/{省码}  sydalin_start${GBK十六进制地区名}~{C|G}~{安装程序地址}$…，
#                              site/Itexam/DownCityTxt.txt 每行“省码,地区名,级别,文件”（FrmCover.Lists 正式题库页）
#   Itexam/weixinqun/{kmdm}、Itexam/qqqun/{kmdm}、source.vendor.example 的 itdata.txt、289021.txt：
#                              联系文件 site/Itexam/…/{kmdm}.txt、site/source/…，各行用“◎”连成一行（preLoadDataFromUri）
#   files/{文件}               site/files/ 下的文件本身（FileSystemOperation.DownloadFile 按 Content-Length 走进度条）
#   User/submitscore/{码}_{类}_{分}  记入日志目录的 submitscore.log，回一个网页（ExamPub.SubmitScore）
#   Itexam/DownAPP、DownSoft、DownJiao、resource/else、resource/VideoData 和首页：site/page.html（浏览器打开的网页）
# 注册服务器总是拒绝（sydalinresult[ERROR]…，原因取自 site/reg/refuse.txt）；商户单号查询总是“未支付”
# （不含 gallaro_zcm:，文字取自 site/wx/unpaid.txt）；错误日志服务把收到的参数记入日志目录的 errlog.log。
# 文字按 --charset 编码发送：程序用 "GB2312" 解码，FileSystemOperation.Str2Encoding 把它换成 Encoding.Default，
# Mono/Linux 上是 UTF-8（默认），中文 Windows 上是 GBK（--charset gbk）。地区名的十六进制总是 GBK（StringOper.GBK2Chn）。
# 用法见 README：python3 stubs/portal/portal.py --port 8080
import argparse
import datetime
import hashlib
import json
import os
import string
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

REG_HOSTS = ("reg.vendor-one.example", "reg.vendor-two.example", "reg.regserver.example", "reg2.regserver.example")
SITE = ""
LOGDIR = ""
CHARSET = "utf-8"


def read_lines(path):
    with open(os.path.join(SITE, path), encoding="utf-8") as f:
        return [l.rstrip("\r\n") for l in f if l.strip()]


def first_line(path):
    return read_lines(path)[0].strip()


def write_log(name, record):
    record["time"] = datetime.datetime.now().isoformat(timespec="seconds")
    with open(os.path.join(LOGDIR, name), "a", encoding="utf-8") as f:
        f.write(json.dumps(record, ensure_ascii=False) + "\n")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        host = (url.hostname or self.headers.get("Host", "").rsplit(":", 1)[0]).lower()
        self.base = "http://" + (url.netloc or self.headers.get("Host", ""))
        parts = [urllib.parse.unquote(p) for p in url.path.split("/") if p]
        query = dict(urllib.parse.parse_qsl(url.query, keep_blank_values=True))
        try:
            if host == "source.vendor.example":
                self.contact("source/" + os.path.basename(url.path))
            elif host in REG_HOSTS:
                self.text("sydalinresult[ERROR]" + first_line("reg/refuse.txt"))
            elif host == "wx.vendor.example":
                self.text(first_line("wx/unpaid.txt") + "(" + query.get("orderno", "") + ")")
            elif host == "www.errlog-service.example":
                write_log("errlog.log", query)
                self.text("ok")
            else:
                self.portal(parts)
        except (OSError, IndexError, KeyError, ValueError):
            self.send_error(404)

    def portal(self, parts):
        head = "/".join(parts[:2]).lower()
        arg = "/".join(parts[2:])
        if head == "itexam/ver":
            self.text("zxrdver[" + first_line("Itexam/Ver/%s.txt" % arg) + "]")
        elif head == "itexam/smallver":
            small = first_line("Itexam/SmallVer/%s.txt" % arg)
            zipname = arg + small + ".zip"
            with open(os.path.join(SITE, "files", zipname), "rb") as f:
                md5 = hashlib.md5(f.read()).hexdigest().upper()
            self.text("zxrdver[%s][Ver]%s[endVer][Md5]%s[endMd5][addr]%s[endaddr]"
                      % (first_line("Itexam/Ver/%s.txt" % arg), small, md5, self.file_url(zipname)))
        elif head == "itexam/directapp":
            apps = dict(l.split(",", 1) for l in read_lines("Itexam/DirectAPP.txt"))
            self.text(self.file_url(apps.get(arg.upper()) or apps[arg[:1].upper()]))
        elif head == "itexam/downcitytxt":
            cities = [l.split(",") for l in read_lines("Itexam/DownCityTxt.txt")]
            items = ["%s~%s~%s" % (name.encode("gbk").hex().upper(), level, self.file_url(f))
                     for code, name, level, f in cities if code == arg]
            if not items:
                raise KeyError(arg)
            self.text("$".join(["sydalin_start"] + items))
        elif head in ("itexam/weixinqun", "itexam/qqqun"):
            self.contact("Itexam/%s/%s.txt" % (parts[1], arg))
        elif head.split("/")[0] == "files":
            with open(os.path.join(SITE, "files", os.path.basename("/".join(parts[1:]))), "rb") as f:
                self.send(f.read(), "application/octet-stream")
        elif head == "user/submitscore":
            code, kind, score = arg.rsplit("_", 2)
            write_log("submitscore.log", {"code": code, "kind": kind, "score": score})
            self.page(parts)
        elif not parts or head in ("itexam/downapp", "itexam/downsoft", "itexam/downjiao",
                                   "resource/else", "resource/videodata"):
            self.page(parts)
        else:
            raise KeyError(head)

    def file_url(self, name):
        os.stat(os.path.join(SITE, "files", name))
        return self.base + "/files/" + name

    def contact(self, path):
        self.text("◎".join(read_lines(path)))

    def page(self, parts):
        with open(os.path.join(SITE, "page.html"), encoding="utf-8") as f:
            html = string.Template(f.read()).safe_substitute(path="/" + "/".join(parts))
        self.send(html.encode("utf-8"), "text/html; charset=utf-8")

    def text(self, body):
        self.send(body.encode(CHARSET), "text/plain; charset=" + CHARSET)

    def send(self, data, ctype):
        self.send_response(200)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


def main():
    global SITE, LOGDIR, CHARSET
    here = os.path.dirname(os.path.abspath(__file__))
    ap = argparse.ArgumentParser(description="考试门户及厂商服务器的本地替身")
    ap.add_argument("--port", type=int, default=80, help="端口（厂商服务器的地址用 80）")
    ap.add_argument("--site", default=os.path.join(here, "site"), help="回答所用的文件目录")
    ap.add_argument("--log-dir", default=here, help="errlog.log、submitscore.log 所在目录")
    ap.add_argument("--charset", default="utf-8", help="文字的编码：程序所在系统的 Encoding.Default（Mono 为 utf-8，中文 Windows 为 gbk）")
    args = ap.parse_args()
    SITE, LOGDIR, CHARSET = args.site, args.log_dir, args.charset
    os.makedirs(LOGDIR, exist_ok=True)
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("portal stand-in on http://127.0.0.1:%d/ (site %s)" % (server.server_address[1], SITE), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
