#!/bin/bash
# Starts MariaDB, fastcgi-mono-server4 and nginx with the built site (the repo folder) on 127.0.0.1.
# State (database, logs, pids) lives in $RUN (default /tmp/lanravia). Stop with scripts/stop.sh.
set -e
SITE=$(cd "$(dirname "$0")/.." && pwd)
RUN=${RUN:-/tmp/lanravia}
PORT=${PORT:-8080}
DB_PORT=${DB_PORT:-3306}
FCGI_PORT=${FCGI_PORT:-9000}
DB=$RUN/db
mkdir -p $RUN/tmp $RUN/nginx $DB/run $DB/log
if [ ! -d $DB/data/mysql ]; then
  mkdir -p $DB/data && chown -R mysql:mysql $DB
  mysql_install_db --user=mysql --datadir=$DB/data --auth-root-authentication-method=socket >$DB/log/install.log 2>&1
fi
chown -R mysql:mysql $DB
/usr/sbin/mariadbd --no-defaults --user=mysql --datadir=$DB/data --socket=$DB/run/mysqld.sock \
  --pid-file=$DB/run/mysqld.pid --port=$DB_PORT --bind-address=127.0.0.1 --log-error=$DB/log/error.log \
  --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci --lower-case-table-names=1 </dev/null >$DB/log/mariadbd.out 2>&1 &
until mariadb-admin --socket=$DB/run/mysqld.sock -uroot ping >/dev/null 2>&1; do sleep 0.2; done
mariadb --socket=$DB/run/mysqld.sock -uroot <<SQL
CREATE USER IF NOT EXISTS 'lanravia'@'127.0.0.1' IDENTIFIED BY 'lanravia';
CREATE USER IF NOT EXISTS 'lanravia'@'localhost' IDENTIFIED BY 'lanravia';
GRANT ALL PRIVILEGES ON *.* TO 'lanravia'@'127.0.0.1';
GRANT ALL PRIVILEGES ON *.* TO 'lanravia'@'localhost';
SQL
# 外部服务替身：SMTP/短信/翻译/URL推送(2525, 18080) 与七牛(9090)，需要时先构建；数据在 $RUN/standins、$RUN/qiniu
SI=$SITE/stubs/StandIns/bin; QN=$SITE/stubs/QiNiuStandIn/bin; mkdir -p $QN
[ $SI/StandIns.exe -nt $SITE/stubs/StandIns/StandInServer.cs ] && [ $SI/StandIns.exe -nt $SITE/stubs/StandIns/Program.cs ] || dotnet build -nologo -v:q $SITE/stubs/StandIns/StandIns.csproj -o $SI
[ $QN/qiniu-standin.exe -nt $SITE/stubs/QiNiuStandIn/QiNiuStandInServer.cs ] || mcs -out:$QN/qiniu-standin.exe $SITE/stubs/QiNiuStandIn/QiNiuStandInServer.cs
(mono $SI/StandIns.exe --dir $RUN/standins --secret standin </dev/null >$RUN/standins.log 2>&1 & echo $! >$RUN/standins.pid)
(mono $QN/qiniu-standin.exe 9090 $RUN/qiniu standin standin </dev/null >$RUN/qiniu.log 2>&1 & echo $! >$RUN/qiniu.pid)
sed -e "s|@SITE@|$SITE|g" -e "s|@RUN@|$RUN|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI_PORT@|$FCGI_PORT|g" $SITE/nginx.conf > $RUN/nginx/nginx.conf
export MONO_IOMAP=all TMPDIR=$RUN/tmp
mkdir -p $SITE/Content/fonts && ln -sf /usr/share/fonts/truetype/droid/DroidSansFallbackFull.ttf $SITE/Content/fonts/SOURCEHANSANSCN-REGULAR.TTF
(cd $SITE; fastcgi-mono-server4 /applications=/:$SITE/ /socket=tcp:127.0.0.1:$FCGI_PORT </dev/null >$RUN/fastcgi.log 2>&1 & echo $! >$RUN/fastcgi.pid)
nginx -c $RUN/nginx/nginx.conf -p $RUN/nginx </dev/null >/dev/null 2>&1
# 首次启动建库、导入 App_Data/Default.sql 后站点会重启一次：等到登录页可用
for i in $(seq 1 300); do
  [ "$(curl -s -o /dev/null -w '%{http_code}' --max-time 60 http://127.0.0.1:$PORT/admin/Manager/Login)" = 200 ] && break
  sleep 1
done
echo "Login: http://127.0.0.1:$PORT/admin/Manager/Login"
