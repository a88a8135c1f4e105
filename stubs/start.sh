#!/usr/bin/env bash
# Installs what the launcher and its tests need on this machine and starts the stand-ins.
set -euo pipefail

packages=()
command -v mono >/dev/null || packages+=(mono-complete)
command -v xvfb-run >/dev/null || packages+=(xvfb xauth)
command -v zip >/dev/null || packages+=(zip)
command -v pg_ctlcluster >/dev/null || packages+=(postgresql)
if [ ${#packages[@]} -gt 0 ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y "${packages[@]}"
fi

# Stand-in database: PostgreSQL on this machine with the login the sample profiles use, a
# database whose version has backend packages and one whose version has none.
cluster=$(pg_lsclusters -h | head -1 | cut -d' ' -f1)
pg_ctlcluster "$cluster" main start >/dev/null 2>&1 || pg_ctlcluster "$cluster" main status >/dev/null
psql_postgres() { runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 "$@"; }
psql_postgres -c "SET client_min_messages = warning" \
    -c "DROP DATABASE IF EXISTS launcher WITH (FORCE)" -c "DROP DATABASE IF EXISTS launcher_legacy WITH (FORCE)" \
    -c "DROP ROLE IF EXISTS launcher" -c "CREATE ROLE launcher LOGIN PASSWORD 'launcher'" \
    -c "CREATE DATABASE launcher OWNER launcher" -c "CREATE DATABASE launcher_legacy OWNER launcher"
schema=$(dirname "$0")/database/schema.sql
PGPASSWORD=launcher psql -q -h localhost -U launcher -d launcher -v ON_ERROR_STOP=1 \
    -v iid=DEMO-0001 -v mandant=4711 -v version=1190 <"$schema"
PGPASSWORD=launcher psql -q -h localhost -U launcher -d launcher_legacy -v ON_ERROR_STOP=1 \
    -v iid=DEMO-0002 -v mandant=815 -v version=1100 <"$schema"

# Stand-in backend, zipped under the executable name that the launcher starts, once for each
# package that backend-packages.yml lists.
stubs=$(cd "$(dirname "$0")" && pwd)
files=$stubs/PackageServer/files
dotnet build "$stubs/Backend" -nologo -v q
dotnet build "$stubs/PackageServer" -nologo -v q
exe=$(grep -o '"[A-Za-z]*\.exe"' "$stubs/../src/Controller/MainController.cs" | tr -d '"')
package=$(mktemp -d)
cp "$stubs/Backend/bin/Debug/net48/Backend.exe" "$package/$exe"
for zip in $(sed -n 's/^ *file: *//p' "$files/backend-packages.yml"); do
    rm -f "$files/$zip"
    (cd "$package" && zip -q "$files/$zip" "$exe")
done
rm -r "$package"

# Stand-in package server on the URL and with the credentials of src/appsettings.yml.
setting() { sed -n "s/^package-server-$1: *//p" "$stubs/../src/appsettings.yml"; }
# Only the server that an earlier run started here is stopped, by the pid it left beside its log.
log=$stubs/PackageServer/package-server.log
pid=$stubs/PackageServer/package-server.pid
pkill -F "$pid" -f PackageServer.exe 2>/dev/null || true
rm -f "$log"
nohup mono "$stubs/PackageServer/bin/Debug/net48/PackageServer.exe" "$files" \
    "$(setting url)" "$(setting user)" "$(setting password)" >"$log" 2>&1 &
echo $! >"$pid"
for _ in $(seq 50); do grep -qs Serving "$log" && break; sleep 0.2; done
cat "$log"
