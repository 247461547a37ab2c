#!/usr/bin/env bash
# 替代品：教师机（教师服务器）。原产品在教师机上运行嵌入的 MySQL（库 zxrdtser）供学生机连接；
# 这里在本机启动 Debian 的 MariaDB（需先 apt-get install -y mariadb-server），
# 库文件放在私有目录（默认 /tmp/teacher-server，可用环境变量 TEACHER_SERVER_DIR 改），只开套接字，
# 再由 shim.py 在 127.0.0.1:3306 接受学生机的连接（StartData.GetConnStr：root、空密码；原因见 shim.py）；
# 教师机的 FTP（CommonData.teacherFtpUrl = ftp://{ip}:5168/，数据库里没有的文件从这里取）由 Debian 的
# python3-pyftpdlib 在 127.0.0.1:5168 匿名只读提供教师端程序目录。
# 装入 zxrdtser.sql（每次重建库），再按教师端题库的题型建 operation_{题型}
# （教师端导入时 CreateDataTabel.CreateOperation 复制 MyISAM 表文件做的事，这里的库不在那个目录），
# 并把界面样式表 sysctrlface 从题库的界面样式文件 289038.rar 装入（原产品随教师端带这张表的 MyISAM 文件，
# 导入不写它；SysCtrlFaceService.GetCtrlFaceDataByName 在教师机模式下读它）。
# 数据由教师端的导入 XmlToData.Xml2AllData 写入，本脚本不导入。
# 用法：start.sh [教师端程序目录]   目录下有 zxrddata/zxrditdata，默认为随程序发布的 004_SydaLin/app
#       start.sh stop               关闭服务器
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
run=${TEACHER_SERVER_DIR:-/tmp/teacher-server}
db="mariadb --no-defaults --socket=$run/mysqld.sock -uroot"
# 结束 pid 文件记下的进程并等它退出
stop_pid() {
  if [ -f "$1" ]; then
    local pid
    pid=$(cat "$1")
    kill "$pid" 2>/dev/null || true
    while kill -0 "$pid" 2>/dev/null; do sleep 0.1; done
    rm -f "$1"
  fi
}

if [ "${1:-}" = "stop" ]; then
  for p in shim ftp; do stop_pid "$run/$p.pid"; done
  mariadb-admin --no-defaults --socket="$run/mysqld.sock" -uroot shutdown 2>/dev/null || true
  exit 0
fi
app=$(cd "${1:-$here/../../004_SydaLin/app}" && pwd)

mkdir -p "$run"
if [ ! -d "$run/data/mysql" ]; then
  mariadb-install-db --no-defaults --datadir="$run/data" --user=root \
    --auth-root-authentication-method=normal --skip-test-db >"$run/install.log" 2>&1
fi
if ! mariadb-admin --no-defaults --socket="$run/mysqld.sock" -uroot ping >/dev/null 2>&1; then
  mariadbd --no-defaults --datadir="$run/data" --user=root --skip-networking --skip-ssl \
    --socket="$run/mysqld.sock" --pid-file="$run/mysqld.pid" --log-error="$run/error.log" \
    --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci </dev/null >>"$run/error.log" 2>&1 &
  for i in $(seq 1 60); do
    mariadb-admin --no-defaults --socket="$run/mysqld.sock" -uroot ping >/dev/null 2>&1 && break
    sleep 0.5
  done
fi
if ! { [ -f "$run/shim.pid" ] && kill -0 "$(cat "$run/shim.pid")" 2>/dev/null; }; then
  /usr/bin/python3 "$here/shim.py" --listen 127.0.0.1:3306 --socket "$run/mysqld.sock" </dev/null >>"$run/shim.log" 2>&1 &
  echo $! >"$run/shim.pid"
fi
stop_pid "$run/ftp.pid"
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 5168 -d "$app" </dev/null >>"$run/ftp.log" 2>&1 &
echo $! >"$run/ftp.pid"

$db <"$here/zxrdtser.sql"
# 界面样式：每个 <SysCtrlFace> 一行，子元素名即列名
$db --local-infile=1 zxrdtser -e "LOAD XML LOCAL INFILE '$app/zxrddata/zxrditdata/289038.rar' INTO TABLE sysctrlface
  CHARACTER SET utf8mb4 ROWS IDENTIFIED BY '<SysCtrlFace>'"
# 题型表（289035.rar）中每个题型一张操作题表，表名小写
for c in $(grep -o '<qClass>[^<]*</qClass>' "$app/zxrddata/zxrditdata/289035.rar" | sed 's/<[^>]*>//g' | tr 'A-Z' 'a-z'); do
  echo "CREATE TABLE IF NOT EXISTS operation_$c LIKE operation_r;"
done | $db zxrdtser
# 经 127.0.0.1:3306 连一次，确认学生机能连上（连不上时报错退出）
for i in $(seq 1 20); do
  mariadb --no-defaults -h127.0.0.1 -P3306 -uroot zxrdtser -e 'CALL getConStat(@c)' >/dev/null 2>&1 && break
  sleep 0.5
done
mariadb --no-defaults -h127.0.0.1 -P3306 -uroot zxrdtser -e 'CALL getConStat(@c)' >/dev/null
echo "teacher server: 127.0.0.1:3306 database zxrdtser (data dir $run/data), ftp://127.0.0.1:5168/ = $app"
