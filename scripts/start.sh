#!/usr/bin/env bash
# Starts Back end with all it needs: MariaDB (its own data folder, the schema in src/schema.sql
# loaded), the SQL Server stand-in from stubs/, then the service. Stops them all when stopped.
set -euo pipefail
cd "$(dirname "$0")/.."
DATA=${B40_DATA:-/tmp/b40-mariadb}
DB_PORT=${B40_DB_PORT:-3307}
TDS_PORT=14330  # as in B40ConnectionString, src/App.config

dotnet build -v q -nologo src/PersonsService.csproj
dotnet build -v q -nologo stubs/TdsStandIn/TdsStandIn.csproj

trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT INT TERM
rm -rf "$DATA" && mkdir -p "$DATA"
mariadb-install-db --user=root --datadir="$DATA/db" --auth-root-authentication-method=socket > "$DATA/install.log"
mariadbd --no-defaults --user=root --datadir="$DATA/db" --socket="$DATA/mysqld.sock" --port="$DB_PORT" --bind-address=localhost > "$DATA/mariadb.log" 2>&1 &
for i in $(seq 1 60); do
    mariadb-admin --socket="$DATA/mysqld.sock" ping > /dev/null 2>&1 && break
    sleep 0.5
done
mariadb --socket="$DATA/mysqld.sock" -e "CREATE DATABASE b40 CHARACTER SET utf8mb4; CREATE USER b40@localhost IDENTIFIED BY 'b40'; GRANT ALL ON b40.* TO b40@localhost;"
mariadb --socket="$DATA/mysqld.sock" b40 < src/schema.sql

dotnet stubs/TdsStandIn/bin/Debug/net10.0/TdsStandIn.dll "$TDS_PORT" "Server=localhost;Port=$DB_PORT;User ID=b40;Password=b40;Database=b40" &
mono src/bin/Debug/net48/PersonsService.exe &
wait -n
