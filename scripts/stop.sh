#!/bin/bash
# Stops what scripts/start.sh started.
RUN=${RUN:-/tmp/lanravia}
[ -f $RUN/nginx/nginx.pid ] && kill $(cat $RUN/nginx/nginx.pid) 2>/dev/null
[ -f $RUN/fastcgi.pid ] && kill $(cat $RUN/fastcgi.pid) 2>/dev/null
for p in standins qiniu; do [ -f $RUN/$p.pid ] && kill $(cat $RUN/$p.pid) 2>/dev/null; done
mariadb-admin --socket=$RUN/db/run/mysqld.sock -uroot shutdown 2>/dev/null
true
