#!/bin/bash
# Stops what scripts/start.sh started (a process that ignores TERM for 5 s is killed).
RUN=${RUN:-/tmp/lanravia}
stop() { [ -n "$1" ] || return; kill $1 2>/dev/null; for i in $(seq 1 25); do kill -0 $1 2>/dev/null || return; sleep 0.2; done; kill -9 $1 2>/dev/null; }
for f in nginx/nginx.pid fastcgi.pid standins.pid qiniu.pid; do [ -f $RUN/$f ] && stop $(cat $RUN/$f); done
mariadb-admin --socket=$RUN/db/run/mysqld.sock -uroot shutdown 2>/dev/null
true
