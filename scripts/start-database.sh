#!/usr/bin/env bash
# Starts the DMS database (PostgreSQL on 127.0.0.1) and loads the schema files under db/ in name order.
# The suite reads its connection string from PELDEREL_DMS_DB (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
ver=$(ls /etc/postgresql | sort -n | tail -1)
pg_ctlcluster "$ver" main start 2>/dev/null || pg_ctlcluster "$ver" main status >/dev/null
for i in $(seq 1 30); do su postgres -c "psql -qAtc 'select 1'" >/dev/null 2>&1 && break; sleep 1; done
su postgres -c "psql -qAtc \"select 1 from pg_roles where rolname='dms'\"" | grep -q 1 \
  || su postgres -c "psql -qc \"create role dms login superuser password 'dms'\""
su postgres -c "psql -qAtc \"select 1 from pg_database where datname='dms'\"" | grep -q 1 \
  || su postgres -c "createdb -O dms dms"
for f in db/*.sql; do
  [ -e "$f" ] || continue
  PGPASSWORD=dms psql -q -h 127.0.0.1 -U dms -d dms -v ON_ERROR_STOP=1 -f "$f" >/dev/null
done
