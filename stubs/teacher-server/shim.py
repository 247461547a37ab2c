#!/usr/bin/env python3
# 替代品（教师机）的一部分：教师机原是老版本的 MySQL，程序用的 MySql.Data 6.9.12 连接时执行 SHOW COLLATION，
# 把每行的 Id 转成整数（Driver.LoadCharacterSets）。Debian 的 MariaDB 10.11 在这个结果里有 Id 为 NULL 的
# uca1400 排序规则，MySql.Data 因此连不上（MySQL Bug #109331，驱动未修）。
# 这个只用 python3 标准库的转发程序在 --listen（默认 127.0.0.1:3306，StartData.GetConnStr 连的地址）上接受连接，
# 转给 --socket 指定的 MariaDB 套接字；客户端发来的命令包中只把 "SHOW COLLATION" 换成
# "SHOW COLLATION WHERE Id IS NOT NULL"（老 MySQL 的结果就是这样），其余字节原样转发。
# MariaDB 须不开 SSL（start.sh 用 --skip-ssl 启动），否则命令是加密的，看不到。
import argparse
import socket
import struct
import threading

OLD = b"\x03SHOW COLLATION"
NEW = b"\x03SHOW COLLATION WHERE Id IS NOT NULL"


def recv_exact(s, n):
    buf = b""
    while len(buf) < n:
        part = s.recv(n - len(buf))
        if not part:
            raise EOFError
        buf += part
    return buf


def client_to_server(client, server):
    # 按包转发：包头 3 字节长度 + 1 字节序号
    try:
        while True:
            head = recv_exact(client, 4)
            payload = recv_exact(client, head[0] | head[1] << 8 | head[2] << 16)
            if payload == OLD:
                payload = NEW
            server.sendall(struct.pack("<I", len(payload))[:3] + head[3:4] + payload)
    except (EOFError, OSError):
        pass
    close_both(client, server)


def server_to_client(server, client):
    try:
        while True:
            data = server.recv(65536)
            if not data:
                break
            client.sendall(data)
    except OSError:
        pass
    close_both(client, server)


def close_both(a, b):
    for s in (a, b):
        try:
            s.shutdown(socket.SHUT_RDWR)
        except OSError:
            pass
        s.close()


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("--listen", default="127.0.0.1:3306")
    ap.add_argument("--socket", required=True)
    args = ap.parse_args()
    host, port = args.listen.rsplit(":", 1)
    srv = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    srv.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    srv.bind((host, int(port)))
    srv.listen(64)
    while True:
        client, _ = srv.accept()
        server = socket.socket(socket.AF_UNIX, socket.SOCK_STREAM)
        try:
            server.connect(args.socket)
        except OSError:
            client.close()
            continue
        threading.Thread(target=client_to_server, args=(client, server), daemon=True).start()
        threading.Thread(target=server_to_client, args=(server, client), daemon=True).start()


if __name__ == "__main__":
    main()
