#!/bin/sh
# Stand-in for the SQL Server that Conexion names: starts this machine's PostgreSQL (Debian's
# package, installed when missing), creates the role, password and database of Conexion's
# connection string, and loads the data layer's schema afresh, with the text '+' that T-SQL joins with.
set -e
cd "$(dirname "$0")/.."
command -v pg_ctlcluster >/dev/null || { apt-get update -q && apt-get install -y -q postgresql; }
version=$(ls /usr/lib/postgresql | sort -n | tail -1)
pg_lsclusters -h | grep -q "^$version main" || pg_createcluster "$version" main
# A server that was killed leaves its lock files, whose pid may still be taken: only an answer counts.
pg_isready -q || { rm -f "/var/lib/postgresql/$version/main/postmaster.pid" /var/run/postgresql/.s.PGSQL.5432.lock
    pg_ctlcluster "$version" main start; }
PGOPTIONS=--client-min-messages=warning runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 <<'SQL'
DROP DATABASE IF EXISTS "PelneNor" WITH (FORCE);
DROP ROLE IF EXISTS app_user;
CREATE ROLE app_user LOGIN PASSWORD 'YOUR_PASSWORD';
CREATE DATABASE "PelneNor" OWNER app_user;
SQL
PGPASSWORD=YOUR_PASSWORD psql -q -v ON_ERROR_STOP=1 -h "${PGHOST:-127.0.0.1}" -p "${PGPORT:-5432}" \
    -U app_user -d PelneNor -c 'CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat)' \
    -f Datos/Esquema.sql
