#!/usr/bin/env bash
# Builds the forum, then serves it on http://127.0.0.1:$PORT/ (8080 unless PORT says otherwise) with Mono's
# ASP.NET under fastcgi-mono-server4 behind nginx, in the foreground; stopping this script stops both.
# WEBROOT names another copy of the web root to serve (src/ by default).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-$((PORT + 1))}
WEBROOT=$(cd "${WEBROOT:-$here/src}" && pwd)
dotnet build "$here/src/forum.csproj" -nologo -v q -clp:ErrorsOnly
if [ "$WEBROOT" != "$here/src" ]; then mkdir -p "$WEBROOT/bin" && cp "$here"/src/bin/*.dll "$WEBROOT/bin/"; fi

run=$(mktemp -d)
mkdir -p "$run/logs" && chmod 755 "$run"
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/logs/error.log;
events { worker_connections 64; }
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  proxy_temp_path $run/proxy;
  uwsgi_temp_path $run/uwsgi;
  scgi_temp_path $run/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $WEBROOT;
    index index.aspx;
    location / {
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_index index.aspx;
    }
  }
}
CONF

MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$WEBROOT" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" &
mono_pid=$!
nginx -c "$run/nginx.conf" -p "$run" &
nginx_pid=$!
trap 'kill $mono_pid $nginx_pid 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "The forum: http://127.0.0.1:$PORT/index.aspx"
wait -n $mono_pid $nginx_pid
