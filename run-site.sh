#!/usr/bin/env bash
# Starts the SQL Server stand-in and the site (fastcgi-mono-server4 behind nginx) on 127.0.0.1 and
# prints the address; "run-site.sh stop" stops them. Settings: SITE_PORT (8080), FASTCGI_PORT (9000);
# the database port is the one in src/web.config's connection string. Build first: dotnet build MaxBlox.slnx
set -eu
cd "$(dirname "$0")"
root=$PWD
run=$root/.run
SITE_PORT=${SITE_PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}

stop() {
    [ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
    for p in "$run"/*.pid; do [ -f "$p" ] && kill "$(cat "$p")" 2>/dev/null || true; done
    rm -f "$run"/*.pid
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi
stop
mkdir -p "$run"

dotnet stubs/SqlServerStandIn/bin/Debug/net10.0/SqlServerStandIn.dll src/web.config src/App_Data/maxblox.db \
    src/App_Data/schema.sql src/App_Data/seed.sql > "$run/sql.log" 2>&1 &
echo $! > "$run/sql.pid"

fastcgi-mono-server4 /applications=/:"$root/src/" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" > "$run/mono.log" 2>&1 &
echo $! > "$run/mono.pid"

cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/nginx.log;
events {}
http {
    access_log off;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    server {
        listen 127.0.0.1:$SITE_PORT;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME $root/src\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
    }
}
CONF
nginx -c "$run/nginx.conf" -p "$run" > "$run/nginx.out" 2>&1 &

for i in $(seq 1 120); do
    if curl -sf -o /dev/null "http://127.0.0.1:$SITE_PORT/login.aspx"; then
        echo "MaxBlox is at http://127.0.0.1:$SITE_PORT/ (sign in at /login.aspx)"
        exit 0
    fi
    sleep 1
done
echo "the site did not start: see $run/*.log" >&2
exit 1
