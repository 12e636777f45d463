#!/bin/bash
# Builds the site and the tests, starts the site (scripts/start.sh) and runs the tests against it under Mono.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
cd $ROOT
dotnet build -nologo -v:q Lanravia.csproj
dotnet build -nologo -v:q tests/Lanravia.Tests.csproj
export RUN=${RUN:-/tmp/lanravia-test} PORT=${PORT:-8081}
rm -rf $RUN
bash scripts/start.sh
trap "bash $ROOT/scripts/stop.sh" EXIT
export SITE_URL=http://127.0.0.1:$PORT SITE_DIR=$ROOT DB_SOCKET=$RUN/db/run/mysqld.sock
dotnet test --no-build -nologo tests/Lanravia.Tests.csproj --logger "console;verbosity=normal"
