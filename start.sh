#!/usr/bin/env bash
# Starts the site on 127.0.0.1: builds (unless NO_BUILD=1), creates the stand-in databases in DATA_DIR when
# missing, then runs fastcgi-mono-server4 (applications /Configuracoes, /ControleAcesso and /VTManager) behind nginx.
# Settings: PORT (default 8080), FCGI_PORT (default PORT+1), DATA_DIR (default ./data).
# Stays in the foreground; Ctrl-C stops both servers.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-$((PORT + 1))}
DATA_DIR=$(mkdir -p "${DATA_DIR:-$ROOT/data}" && cd "${DATA_DIR:-$ROOT/data}" && pwd)
export MONO_IOMAP=all
# Each site compiles its pages in a folder of its own (ASP.NET's temporary files live under TMPDIR).
export TMPDIR="$DATA_DIR/tmp"
mkdir -p "$TMPDIR"

[ "${NO_BUILD:-0}" = 1 ] || dotnet build "$ROOT/Configuracoes.slnx" -nologo -v q

# The module's database (schema and reference rows) and the card system's stand-in database.
[ -f "$DATA_DIR/configuracoes.db" ] || cat "$ROOT"/src/App_Data/*.sql | sqlite3 "$DATA_DIR/configuracoes.db"
if [ ! -f "$DATA_DIR/prodata.db" ] && [ -f "$ROOT/stubs/PRODATA/prodata.sql" ]; then
  sqlite3 "$DATA_DIR/prodata.db" < "$ROOT/stubs/PRODATA/prodata.sql"
fi

NG="$DATA_DIR/nginx"
mkdir -p "$NG"
cat > "$NG/nginx.conf" <<CONF
daemon off;
pid $NG/nginx.pid;
error_log $NG/error.log;
events { worker_connections 64; }
http {
  access_log $NG/access.log;
  client_body_temp_path $NG/body; fastcgi_temp_path $NG/fastcgi; proxy_temp_path $NG/proxy;
  uwsgi_temp_path $NG/uwsgi; scgi_temp_path $NG/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $ROOT;
    location = / { return 302 /Configuracoes/; }
    location = /favicon.ico { return 404; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_index Default.aspx;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF

cd "$DATA_DIR"   # the connection strings name the database files relative to this folder
fastcgi-mono-server4 --applications="/Configuracoes:$ROOT/src,/ControleAcesso:$ROOT/stubs/ControleAcesso,/VTManager:$ROOT/stubs/ControleAcesso" \
  --socket="tcp:127.0.0.1:$FCGI_PORT" > "$DATA_DIR/fastcgi.log" 2>&1 &
FCGI=$!
nginx -c "$NG/nginx.conf" &
NGINX=$!
trap 'kill $NGINX $FCGI 2>/dev/null; wait 2>/dev/null' INT TERM EXIT
echo "Configuracoes: http://127.0.0.1:$PORT/Configuracoes/ (Ctrl-C stops)"
wait -n $FCGI $NGINX
