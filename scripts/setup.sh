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

# Client scripts of the custom page (007) come from npm, not from the repo.
scripts="$here/007_DeletionGraph/Scripts"
if [ ! -f "$scripts/jstree/jstree.min.js" ] || [ ! -f "$scripts/Chart.bundle.min.js" ] || [ ! -f "$scripts/jquery.min.js" ]; then
  npmdir=$(mktemp -d)
  npm install --prefix "$npmdir" --no-save --no-audit --no-fund -q jquery@3.7.1 jstree@3.3.17 chart.js@2.9.4 >/dev/null
  mkdir -p "$scripts/jstree"
  cp "$npmdir/node_modules/jquery/dist/jquery.min.js" "$npmdir/node_modules/chart.js/dist/Chart.bundle.min.js" "$scripts/"
  cp -r "$npmdir/node_modules/jstree/dist/jstree.min.js" "$npmdir/node_modules/jstree/dist/themes" "$scripts/jstree/"
  rm -rf "$npmdir"
fi

# Web serving (scripts/start-web.sh): a self-signed certificate for loopback, trusted by Mono.
webstate=${WEB_STATE:-/var/lib/backend-web}
mkdir -p "$webstate"
if [ ! -f "$webstate/web.crt" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=Backend loopback CA" \
    -keyout "$webstate/ca.key" -out "$webstate/ca.crt" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=localhost" -keyout "$webstate/web.key" -out "$webstate/web.csr" 2>/dev/null
  printf 'basicConstraints=CA:FALSE\nextendedKeyUsage=serverAuth\nsubjectAltName=DNS:localhost,IP:127.0.0.1\n' >"$webstate/web.ext"
  openssl x509 -req -in "$webstate/web.csr" -CA "$webstate/ca.crt" -CAkey "$webstate/ca.key" -CAcreateserial \
    -days 3650 -extfile "$webstate/web.ext" -out "$webstate/web.crt" 2>/dev/null
  rm -f "$webstate/trusted"
fi
if [ ! -f "$webstate/trusted" ]; then
  cp "$webstate/ca.crt" /usr/local/share/ca-certificates/backend-web.crt
  update-ca-certificates >/dev/null 2>&1 || true
  cert-sync --quiet "$webstate/ca.crt" && touch "$webstate/trusted"
fi
