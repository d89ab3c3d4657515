#!/usr/bin/env bash
# The OA site's commands: ./run.sh build | start | stop | test
#   start: MariaDB (var/mariadb, schema and seed loaded when new), the SQL Server stand-in, fastcgi-mono-server4 and nginx
#   test:  build, start on a fresh database, run the xunit tests under Mono, stop
set -euo pipefail
ROOT="$(cd "$(dirname "$0")" && pwd)"
VAR="$ROOT/var"
DB_PORT="${OA_DB_PORT:-3307}"
TDS_PORT="${OA_TDS_PORT:-14330}"
HTTP_PORT="${OA_HTTP_PORT:-8080}"
FCGI_PORT="${OA_FCGI_PORT:-9000}"
POP3_PORT="${OA_POP3_PORT:-1100}"
SMTP_PORT="${OA_SMTP_PORT:-2525}"
LMTP_PORT="${OA_LMTP_PORT:-2424}"
mkdir -p "$VAR/log"

build() {
  dotnet build "$ROOT/ZenviVia.csproj" -nologo -v q -clp:ErrorsOnly
  gcc -shared -fPIC -o "$ROOT/Web/bin/libsms.so" "$ROOT/stubs/sms/sms.c"
  echo "<configuration><dllmap dll=\"sms.dll\" target=\"$ROOT/Web/bin/libsms.so\"/></configuration>" \
    >"$ROOT/Web/bin/ZenviVia.dll.config"
  mkdir -p "$ROOT/Web/Images" && cp "$ROOT/stubs/ajaxrequest/ajaxrequest.js" "$ROOT/Web/Images/"
  dotnet build "$ROOT/stubs/SqlServer/SqlServer.csproj" -nologo -v q -clp:ErrorsOnly -c Release -o "$VAR/build/SqlServer"
}

wait_for() { # file text seconds
  for _ in $(seq 1 "$3"); do grep -q "$2" "$1" 2>/dev/null && return 0; sleep 1; done
  echo "timed out waiting for $2 in $1"; tail -20 "$1"; return 1
}

start_db() {
  local fresh=0
  if [ ! -d "$VAR/mariadb/mysql" ]; then
    mariadb-install-db --datadir="$VAR/mariadb" --user=root --auth-root-authentication-method=normal >"$VAR/log/install-db.log" 2>&1
    fresh=1
  fi
  mariadbd --datadir="$VAR/mariadb" --user=root --port="$DB_PORT" --bind-address=127.0.0.1 --socket="$VAR/mariadb.sock" \
    --pid-file="$VAR/mariadb.pid" --lower-case-table-names=1 --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
    --log-error="$VAR/log/mariadb.log" --skip-log-bin >/dev/null 2>&1 &
  for _ in $(seq 1 60); do mariadb-admin --socket="$VAR/mariadb.sock" -uroot ping >/dev/null 2>&1 && break; sleep 1; done
  if [ "$fresh" = 1 ]; then
    mariadb --socket="$VAR/mariadb.sock" -uroot -e "CREATE DATABASE oa CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci"
    for f in "$ROOT"/db/[0-9]*.sql "$ROOT/db/seed.sql"; do
      mariadb --socket="$VAR/mariadb.sock" -uroot --default-character-set=utf8mb4 oa <"$f"
    done
  fi
}

# POP3 (dovecot) and SMTP (exim, handing each mail to dovecot's LMTP) on loopback; any user name is a mailbox.
# The maildirs and exim's spool are kept where the "mail" user can reach them: under var/, else under /var/mail.
start_mail() {
  local dir="$VAR/mailserver"
  runuser -u mail -- test -x "$VAR" 2>/dev/null || dir="/var/mail/oa$(cksum <<<"$ROOT" | cut -d' ' -f1)"
  mkdir -p "$dir/boxes" "$dir/exim" "$VAR/dovecot"
  chown -R mail:mail "$dir/boxes" "$dir/exim"
  cat >"$VAR/dovecot/dovecot.conf" <<CONF
base_dir = $VAR/dovecot/run
state_dir = $VAR/dovecot/state
log_path = $VAR/log/dovecot.log
protocols = pop3 lmtp
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
first_valid_uid = 8
mail_location = maildir:$dir/boxes/%Ln
passdb {
  driver = static
  args = nopassword=y
}
userdb {
  driver = static
  args = uid=mail gid=mail home=$dir/boxes/%Ln allow_all_users=yes
}
service pop3-login {
  inet_listener pop3 {
    port = $POP3_PORT
  }
}
service lmtp {
  inet_listener lmtp {
    port = $LMTP_PORT
  }
}
CONF
  dovecot -c "$VAR/dovecot/dovecot.conf" >"$VAR/log/dovecot.out" 2>&1
  cat >"$dir/exim.conf" <<CONF
primary_hostname = localhost
daemon_smtp_ports = $SMTP_PORT
local_interfaces = 127.0.0.1
spool_directory = $dir/exim
log_file_path = $dir/exim/%slog
exim_user = mail
exim_group = mail
keep_environment =
acl_smtp_rcpt = accept
tls_advertise_hosts =
begin routers
dovecot:
  driver = manualroute
  route_list = * 127.0.0.1
  transport = lmtp
  self = send
begin transports
lmtp:
  driver = smtp
  protocol = lmtp
  port = $LMTP_PORT
  allow_localhost
CONF
  nohup exim4 -bdf -C "$dir/exim.conf" >"$VAR/log/exim.log" 2>&1 &
  echo $! >"$VAR/exim.pid"
}

start() {
  [ -f "$VAR/build/SqlServer/SqlServer.dll" ] || build
  start_db
  : >"$VAR/log/sqlserver.log"
  nohup dotnet "$VAR/build/SqlServer/SqlServer.dll" --port "$TDS_PORT" \
    --mariadb "Server=127.0.0.1;Port=$DB_PORT;User ID=root;Password=;Database=oa" >"$VAR/log/sqlserver.log" 2>&1 &
  echo $! >"$VAR/sqlserver.pid"
  wait_for "$VAR/log/sqlserver.log" "listening" 60
  start_mail
  mkdir -p "$VAR/mail" "$VAR/nginx" "$ROOT/Web/Upload"
  (cd "$ROOT/Web" && exec nohup fastcgi-mono-server4 --applications="/:$ROOT/Web" --socket="tcp:127.0.0.1:$FCGI_PORT" \
    >"$VAR/log/fastcgi.log" 2>&1) &
  echo $! >"$VAR/fastcgi.pid"
  cat >"$VAR/nginx/nginx.conf" <<CONF
pid $VAR/nginx/nginx.pid;
error_log $VAR/log/nginx-error.log;
events { worker_connections 256; }
http {
  access_log $VAR/log/nginx-access.log;
  client_body_temp_path $VAR/nginx;
  fastcgi_temp_path $VAR/nginx;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:$HTTP_PORT;
    charset utf-8;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
    root $ROOT/Web;
  }
}
CONF
  nginx -c "$VAR/nginx/nginx.conf"
  for _ in $(seq 1 120); do
    curl -sf -o /dev/null -m 60 "http://127.0.0.1:$HTTP_PORT/Login.aspx" && break; sleep 1
  done
  echo "OA is up: http://127.0.0.1:$HTTP_PORT/Login.aspx  (administrator / admin)"
}

stop() {
  [ -f "$VAR/nginx/nginx.pid" ] && nginx -c "$VAR/nginx/nginx.conf" -s stop 2>/dev/null || true
  [ -f "$VAR/dovecot/run/master.pid" ] && kill "$(cat "$VAR/dovecot/run/master.pid")" 2>/dev/null || true
  for p in fastcgi sqlserver exim; do
    [ -f "$VAR/$p.pid" ] && kill "$(cat "$VAR/$p.pid")" 2>/dev/null || true
    rm -f "$VAR/$p.pid"
  done
  pkill -f "fastcgi-mono-server4.*$ROOT" 2>/dev/null || true
  [ -f "$VAR/mariadb.pid" ] && kill "$(cat "$VAR/mariadb.pid")" 2>/dev/null || true
  for _ in $(seq 1 30); do [ -f "$VAR/mariadb.pid" ] || break; sleep 1; done
}

run_tests() {
  build
  dotnet build "$ROOT/tests/ZenviVia.Tests.csproj" -nologo -v q -clp:ErrorsOnly -o "$VAR/build/tests"
  stop
  rm -rf "$VAR/mariadb"
  start
  local runner
  runner="$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48)/xunit.console.exe"
  set +e
  OA_ROOT="$ROOT" OA_HTTP_PORT="$HTTP_PORT" OA_POP3_PORT="$POP3_PORT" OA_SMTP_PORT="$SMTP_PORT" mono "$runner" "$VAR/build/tests/ZenviVia.Tests.dll" -parallel none -noshadow | tee "$VAR/log/tests.log"
  local rc=${PIPESTATUS[0]}
  sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$VAR/log/tests.log" |
    while read -r t e f s; do echo "$((t - e - f - s)) passed, $((e + f)) failed, $s skipped"; done
  set -e
  stop
  return $rc
}

case "${1:-}" in
  build) build ;;
  start) start ;;
  stop) stop ;;
  test) run_tests ;;
  *) echo "usage: $0 build|start|stop|test"; exit 2 ;;
esac
