#!/usr/bin/env bash
# Installs what the launcher and its tests need on this machine and starts the stand-ins.
set -euo pipefail

packages=()
command -v mono >/dev/null || packages+=(mono-complete)
command -v xvfb-run >/dev/null || packages+=(xvfb xauth)
if [ ${#packages[@]} -gt 0 ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y "${packages[@]}"
fi

# Stand-in database: PostgreSQL on this machine with the login the sample profiles use, a
# database whose version has backend packages and one whose version has none.
command -v pg_ctlcluster >/dev/null || { apt-get update; DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql; }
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
