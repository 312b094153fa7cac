#!/usr/bin/env bash
# Starts the site on 127.0.0.1:$PORT (default 8080): fastcgi-mono-server4 on the next port, behind nginx.
# Creates src/App_Data/Baike.db from schema.sql when it is missing. Runs in the foreground; stopping it stops both.
set -e
cd "$(dirname "$0")"
web=$PWD/src port=${PORT:-8080}
fcgi=$((port + 1)) tmp=$(mktemp -d)
[ -f src/App_Data/Baike.db ] || sqlite3 src/App_Data/Baike.db < src/App_Data/schema.sql
cat > "$tmp/nginx.conf" <<CONF
daemon off; pid $tmp/nginx.pid; error_log stderr;
events {}
http { access_log off; server { listen 127.0.0.1:$port; root $web; location / {
  fastcgi_pass 127.0.0.1:$fcgi; include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO "";
  fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; } } }
CONF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$tmp"' EXIT
trap exit INT TERM
fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:$fcgi &
nginx -p "$tmp" -c "$tmp/nginx.conf" &
wait -n
