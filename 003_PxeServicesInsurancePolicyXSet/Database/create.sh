#!/bin/bash
# Creates the database from the files beside this script: SQL Server's functions (stubs/SqlServer/compat.sql) in the
# public schema, then each schema named on the command line, anew: "phxsys", the system database PHXSYS, from
# phxsys*.sql, and any other name as an agency's database from agency*.sql.
# The server is the one that psql's PGHOST, PGPORT, PGUSER and PGDATABASE name.
# Usage: create.sh phxsys agency1 ...
set -e
here=$(cd "$(dirname "$0")" && pwd)
psql -X -q -v ON_ERROR_STOP=1 -f "$here/../../stubs/SqlServer/compat.sql"
for schema in "$@"; do
  [ "$schema" = phxsys ] && files="$here/phxsys*.sql" || files="$here/agency*.sql"
  PGOPTIONS="-c search_path=$schema,public -c client_min_messages=warning" psql -X -q -v ON_ERROR_STOP=1 \
    -c "DROP SCHEMA IF EXISTS $schema CASCADE; CREATE SCHEMA $schema" $(for f in $files; do [ -e "$f" ] && echo -f "$f"; done)
done
