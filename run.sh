#!/usr/bin/env bash
# Builds and starts the site on 127.0.0.1: the SQL Server stand-in, fastcgi-mono-server4 and nginx.
#   ./run.sh        on run/jalneLor.db, which lasts between starts; prints the list page's URL
#   ./run.sh stop   stops what ./run.sh started
#   ./run.sh test   on a fresh database: runs the tests, stops what it started, exits with their result
cd "$(dirname "$0")" && root=$PWD && run=$root/run && mkdir -p "$run" || exit 1
stop() { for pid in "$run"/*.pid; do [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null; rm -f "$pid"; done; }
stop
[ "$1" = stop ] && exit 0
dotnet build 006_jalneLorWeb -v q -nologo && dotnet build stubs/SqlServer -v q -nologo -o "$run/stub" || exit 1
db=$run/jalneLor.db
[ "$1" = test ] && db=$run/test.db && rm -f "$db"*
dotnet "$run/stub/SqlServer.dll" 14330 "$db" 005_jalneLorDAT/sql/*.sql > "$run/stub.log" 2>&1 &
echo $! > "$run/stub.pid"
fastcgi-mono-server4 /applications=/:"$root/006_jalneLorWeb/src/" /socket=tcp:127.0.0.1:19000 > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
sed "s|@ROOT@|$root/006_jalneLorWeb/src|" 006_jalneLorWeb/nginx.conf > "$run/nginx.conf"
nginx -p "$run" -c "$run/nginx.conf" -g "daemon off;" > "$run/nginx.log" 2>&1 &
url=http://127.0.0.1:18080/FrmjalneLor_cysalinPayeeGroupName/Default.aspx
for i in $(seq 120); do curl -sf -o /dev/null "$url" && break; sleep 1; done
echo "$url"
[ "$1" = test ] || exit 0
SITE_URL=$url dotnet test tests
result=$?
stop
exit $result
