#!/usr/bin/env bash
# The README's commands: "setup" installs what is missing, starts PostgreSQL, creates the role,
# the database and the schema when absent, and builds; "start" also starts fastcgi-mono-server4
# and nginx on 127.0.0.1:$PORT; "stop" stops those two; "test" starts, runs dotnet test, stops.
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
run=/tmp/portal-site

setup() {
    local packages="mono-complete libmono-system-web-mvc3.0-cil mono-fastcgi-server4 nginx postgresql"
    if ! dpkg -s $packages >/dev/null 2>&1; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages >/dev/null
    fi
    local version=$(ls /etc/postgresql | sort -n | tail -1)
    local psql="runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtA"
    # A start can fail while an earlier server still holds the socket: try again each second, for 2 minutes.
    for i in $(seq 120); do
        $psql -c "select 1" >/dev/null 2>&1 && break
        [ $i -lt 120 ] || { tail -5 /var/log/postgresql/*.log >&2; exit 1; }
        pg_ctlcluster "$version" main start 2>/dev/null || sleep 1
    done
    [ -n "$($psql -c "select 1 from pg_roles where rolname = 'portal'")" ] || $psql -c "create role portal login password 'portal'"
    [ -n "$($psql -c "select 1 from pg_database where datname = 'portal'")" ] || $psql -c "create database portal owner portal"
    [ -n "$($psql -d portal -c "select to_regclass('article')")" ] || PGPASSWORD=portal psql -h 127.0.0.1 -U portal -d portal -q -v ON_ERROR_STOP=1 -f "$top/DomainModel/Schema.sql"
    dotnet build "$top/Portal.slnx" -nologo -v q
}

start() {
    stop
    mkdir -p $run
    cat > $run/nginx.conf <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
    access_log off;
    client_max_body_size 8m;
    server {
        listen 127.0.0.1:$PORT;
        root $top/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF
    setsid fastcgi-mono-server4 /applications=/:"$top/src" /socket=tcp:127.0.0.1:$FCGI_PORT > $run/fastcgi.log 2>&1 < /dev/null &
    echo $! > $run/fastcgi.pid
    nginx -c $run/nginx.conf
    for i in $(seq 300); do
        curl -sf -o /dev/null --max-time 120 "http://127.0.0.1:$PORT/Account/LogOn" && break
        [ $i -lt 300 ] || { tail -20 $run/fastcgi.log >&2; exit 1; }
        sleep 1
    done
    echo "The site is at http://127.0.0.1:$PORT/"
}

stop() {
    [ -f $run/nginx.pid ] && nginx -c $run/nginx.conf -s stop 2>/dev/null || true
    [ -f $run/fastcgi.pid ] && kill -- -"$(cat $run/fastcgi.pid)" 2>/dev/null || true
    rm -f $run/nginx.pid $run/fastcgi.pid
}

case "${1:-}" in
    setup) setup ;;
    start) setup; start ;;
    stop) stop ;;
    test)
        setup
        start
        trap stop EXIT
        SITE_URL="http://127.0.0.1:$PORT" dotnet test "$top/Tests/Tests.csproj" -nologo
        ;;
    *) echo "usage: $0 setup|start|stop|test" >&2; exit 2 ;;
esac
