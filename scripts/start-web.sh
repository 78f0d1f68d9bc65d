#!/usr/bin/env bash
# Serves the web applications on loopback over https: nginx in front of one fastcgi-mono-server4 per app.
#   bash scripts/start-web.sh          build the web projects, then (re)start the serving
#   bash scripts/start-web.sh stop     stop what this script started
# Apps (virtual path -> folder; WEB_APPS lines "vpath:folder:project" replace them): /DeletionGraph -> 007_DeletionGraph (the custom page),
# / -> stubs/PlatformWeb (the platform's web side). Port: WEB_PORT (default 8443).
# A virtual path has one segment at most (Razor looks for _ViewStart up to the path above it).
# Clients use the name localhost: Mono's TLS does not match the certificate to an IP address.
# Runtime files (nginx.conf, sockets, pids, logs) go to WEB_RUN (default /tmp/backend-web).
set -euo pipefail
here=$(cd "$(dirname "$0")/.." && pwd)
run=${WEB_RUN:-/tmp/backend-web}
state=${WEB_STATE:-/var/lib/backend-web}
port=${WEB_PORT:-8443}
apps=${WEB_APPS:-"/DeletionGraph:007_DeletionGraph:007_DeletionGraph/DeletionGraph.csproj
/:stubs/PlatformWeb:stubs/PlatformWeb/PlatformWeb.csproj"}

stop() {
  for f in "$run"/*.pid; do
    [ -f "$f" ] || continue
    pid=$(cat "$f")
    if [ "$(basename "$f")" = nginx.pid ]; then kill -QUIT "$pid" 2>/dev/null || true; else kill "$pid" 2>/dev/null || true; fi
    for i in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    rm -f "$f"
  done
  rm -f "$run"/*.sock
}

mkdir -p "$run/tmp"
stop
[ "${1:-}" = stop ] && exit 0

bash "$here/scripts/setup.sh"
export MONO_IOMAP=all

locations=""
n=0
while IFS=: read -r vpath dir proj; do
  n=$((n + 1))
  dotnet build "$here/$proj" -v q -nologo >"$run/build$n.log" 2>&1 || { cat "$run/build$n.log"; exit 1; }
  sock="$run/app$n.sock"
  nohup fastcgi-mono-server4 --applications="$vpath:$here/$dir" --socket="unix:$sock" \
    --logfile="$run/app$n.log" --loglevels=Standard >"$run/app$n.out" 2>&1 &
  echo $! >"$run/app$n.pid"
  loc=${vpath%/}/
  locations="$locations
    location $loc {
      root $here/$dir;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO \"\";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass unix:$sock;
    }"
done <<<"$apps"

cat >"$run/nginx.conf" <<EOF
user root;
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run/tmp/body;
  fastcgi_temp_path $run/tmp/fastcgi;
  proxy_temp_path $run/tmp/proxy;
  scgi_temp_path $run/tmp/scgi;
  uwsgi_temp_path $run/tmp/uwsgi;
  client_max_body_size 0;
  server {
    listen 127.0.0.1:$port ssl;
    server_name localhost;
    ssl_certificate $state/web.crt;
    ssl_certificate_key $state/web.key;$locations
  }
}
EOF

for i in $(seq 1 100); do
  ready=1
  for s in $(seq 1 $n); do [ -S "$run/app$s.sock" ] || ready=0; done
  [ $ready = 1 ] && break
  sleep 0.2
done
nginx -c "$run/nginx.conf"
echo "serving https://localhost:$port/ on loopback (logs in $run)"
