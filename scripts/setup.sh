#!/usr/bin/env bash
# Installs what the build, the tests and the programs need, and starts PostgreSQL.
# Idempotent; run as root on a new machine.
set -euo pipefail
here=$(cd "$(dirname "$0")/.." && pwd)

packages="mono-complete mono-fastcgi-server4 nginx-light libmono-system-web-mvc3.0-cil
 libmono-system-web-razor2.0-cil libmono-system-web-webpages2.0-cil
 libmono-microsoft-web-infrastructure1.0-cil xvfb postgresql"
missing=""
for p in $packages; do
  dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q "install ok installed" || missing="$missing $p"
done
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi

# PostgreSQL stands in for SQL Server (see README): cluster 15/main and a login for the platform stand-in.
pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start
for i in $(seq 1 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
su postgres -c "psql -tAc \"select 1 from pg_roles where rolname='edds'\"" | grep -q 1 ||
  su postgres -c "psql -qc \"create role edds login superuser password 'edds'\""
