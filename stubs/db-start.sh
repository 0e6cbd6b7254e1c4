#!/usr/bin/env bash
# Starts a private MariaDB (data in <repo>/.dbdata, 127.0.0.1:3307) with a fresh database alradex
# holding AlraDex.Data/database/*.sql and procedures/*.sql, then the SQL Server stand-in
# (stubs/SqlServer) on 127.0.0.1:1433, and waits until SqlClient can log in. Restarts both if running.
set -euo pipefail
REPO="$(cd "$(dirname "$0")/.." && pwd)"
DATA="$REPO/.dbdata"
DB_PORT="${DB_PORT:-3307}"
TDS_PORT="${TDS_PORT:-1433}"
SOCK="$DATA/mysqld.sock"
CONN="Data Source=127.0.0.1,$TDS_PORT;Initial Catalog=alradex;User ID=sa;Password=alradex;Encrypt=False;Pooling=False"

command -v mariadbd >/dev/null || PATH="$PATH:/usr/sbin"
command -v mariadbd >/dev/null || { echo "db-start: mariadbd not found (apt-get install mariadb-server)" >&2; exit 1; }
"$REPO/stubs/db-stop.sh"
mkdir -p "$DATA"

if [ ! -d "$DATA/mysql/mysql" ]; then
  echo "db-start: initialising $DATA/mysql"
  mariadb-install-db --no-defaults --datadir="$DATA/mysql" --user=root \
    --auth-root-authentication-method=normal --skip-test-db >"$DATA/install.log" 2>&1 \
    || { cat "$DATA/install.log" >&2; exit 1; }
fi

setsid mariadbd --no-defaults --datadir="$DATA/mysql" --socket="$SOCK" --port="$DB_PORT" \
  --bind-address=127.0.0.1 --pid-file="$DATA/mariadb.pid" --log-error="$DATA/mariadb.log" \
  --user=root --skip-name-resolve --character-set-server=utf8mb4 </dev/null >/dev/null 2>&1 &
for _ in $(seq 60); do
  mariadb-admin --no-defaults --socket="$SOCK" -uroot ping >/dev/null 2>&1 && break
  sleep 0.5
done
mariadb-admin --no-defaults --socket="$SOCK" -uroot ping >/dev/null 2>&1 \
  || { echo "db-start: MariaDB did not start" >&2; tail -20 "$DATA/mariadb.log" >&2; exit 1; }

sql() { mariadb --no-defaults --default-character-set=utf8mb4 --socket="$SOCK" -uroot "$@"; }
sql -e "DROP DATABASE IF EXISTS alradex; CREATE DATABASE alradex CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci"
shopt -s nullglob
for f in $(printf '%s\n' "$REPO"/AlraDex.Data/database/*.sql | LC_ALL=C sort) \
         $(printf '%s\n' "$REPO"/AlraDex.Data/database/procedures/*.sql | LC_ALL=C sort); do
  sql alradex <"$f" || { echo "db-start: loading $f failed" >&2; exit 1; }
done

dotnet build "$REPO/stubs/SqlServer/SqlServer.csproj" -c Release -o "$DATA/tds" -nologo -v q >"$DATA/build.log" 2>&1 \
  || { cat "$DATA/build.log" >&2; exit 1; }
nohup dotnet "$DATA/tds/SqlServer.dll" "$TDS_PORT" "Server=$SOCK;Protocol=Unix;User ID=root" \
  </dev/null >"$DATA/tds.log" 2>&1 &
echo $! >"$DATA/tds.pid"
dotnet "$DATA/tds/SqlServer.dll" --check "$CONN" 60 || { tail -20 "$DATA/tds.log" >&2; exit 1; }
