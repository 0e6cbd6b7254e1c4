#!/usr/bin/env bash
# Stops the SQL Server stand-in and the private MariaDB that stubs/db-start.sh started.
set -uo pipefail
DATA="$(cd "$(dirname "$0")/.." && pwd)/.dbdata"
for f in "$DATA/tds.pid" "$DATA/mariadb.pid"; do
  [ -f "$f" ] || continue
  pid="$(cat "$f")"
  # only the processes db-start.sh started (the pid may be stale)
  if grep -qaF "$DATA/" "/proc/$pid/cmdline" 2>/dev/null && kill "$pid" 2>/dev/null; then
    for _ in $(seq 100); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    kill -9 "$pid" 2>/dev/null
  fi
  rm -f "$f"
done
exit 0
