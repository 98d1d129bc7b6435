#!/usr/bin/env bash
# Builds the site and serves it at http://127.0.0.1:8080/ (fastcgi-mono-server4 behind nginx).
# "bash start.sh stop" stops both; "bash start.sh fresh" starts from a fresh copy of the database.
set -e
cd "$(dirname "$0")"
mkdir -p run
stop() {
    [ -f run/nginx.pid ] && kill "$(cat run/nginx.pid)" 2>/dev/null || true
    [ -f run/mono.pid ] && kill "$(cat run/mono.pid)" 2>/dev/null || true
    rm -f run/*.pid
}
stop
[ "$1" = stop ] && exit 0
pg_ctlcluster 15 main start 2>/dev/null || true
db() { runuser -u postgres -- psql -qtAc "$1"; }
if [ "$1" = fresh ]; then db "DROP DATABASE IF EXISTS mvcapplication4"; fi
[ -n "$(db "SELECT 1 FROM pg_roles WHERE rolname = 'mvcapplication4'")" ] ||
    db "CREATE ROLE mvcapplication4 LOGIN PASSWORD 'mvcapplication4'"
if [ -z "$(db "SELECT 1 FROM pg_database WHERE datname = 'mvcapplication4'")" ]; then
    db "CREATE DATABASE mvcapplication4 OWNER mvcapplication4"
    PGPASSWORD=mvcapplication4 psql -q -h 127.0.0.1 -U mvcapplication4 -d mvcapplication4 -f src/App_Data/Database1.sql
fi
dotnet build src/MvcApplication4.csproj -nologo -v q
mkdir -p src/Images/uploads
fastcgi-mono-server4 --applications=/:"$PWD/src" --socket=tcp:127.0.0.1:9000 > run/mono.log 2>&1 &
echo $! > run/mono.pid
nginx -p "$PWD" -c nginx.conf -g "pid run/nginx.pid;"
for i in $(seq 120); do curl -sf -o /dev/null http://127.0.0.1:8080/Home/contact && break; sleep 1; done
echo "MvcApplication4 is at http://127.0.0.1:8080/"
