#!/usr/bin/env bash
# Starts MariaDB (127.0.0.1, own data folder), loads every file of db/ in name order into a fresh
# PuntoVenta, builds and starts the SQL Server stand-in (stubs/) in the background and waits for it.
# Progress goes to stderr; stdout gets only the lines to evaluate:  eval "$(bash start.sh)"
set -euo pipefail
cd "$(dirname "$0")"
export PATH="$PATH:/usr/sbin:/sbin"
RUN=${INVENTARIO_RUN:-/tmp/inventariologica}
MARIADB_PORT=${MARIADB_PORT:-3307}
TDS_PUERTO=${TDS_PUERTO:-1433}
SOCK=$RUN/mariadb.sock
mkdir -p "$RUN"
log() { echo "start.sh: $*" >&2; }

if ! command -v mariadbd >/dev/null 2>&1; then
    log "installing mariadb-server"
    apt-get update -qq >&2
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server mariadb-client >&2
fi

if ! mariadb-admin --socket="$SOCK" -u root ping >/dev/null 2>&1; then
    if [ ! -d "$RUN/data/mysql" ]; then
        log "initialising $RUN/data"
        mariadb-install-db --user=root --datadir="$RUN/data" --auth-root-authentication-method=normal >"$RUN/install.log" 2>&1
    fi
    log "starting MariaDB on 127.0.0.1:$MARIADB_PORT"
    mkdir -p "$RUN/tmp"
    nohup mariadbd --user=root --datadir="$RUN/data" --socket="$SOCK" --bind-address=127.0.0.1 --tmpdir="$RUN/tmp" \
        --port="$MARIADB_PORT" --pid-file="$RUN/mariadb.pid" --log-error="$RUN/mariadb.log" >/dev/null 2>&1 &
    for _ in $(seq 60); do
        mariadb-admin --socket="$SOCK" -u root ping >/dev/null 2>&1 && break
        sleep 1
    done
fi
mariadb-admin --socket="$SOCK" -u root ping >/dev/null

log "loading db/ into a fresh PuntoVenta"
mariadb --socket="$SOCK" -u root -e "DROP DATABASE IF EXISTS PuntoVenta; CREATE DATABASE PuntoVenta CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;"
for f in $(ls db/* | LC_ALL=C sort); do
    mariadb --socket="$SOCK" -u root PuntoVenta < "$f"
done

if [ -f "$RUN/standin.pid" ] && kill -0 "$(cat "$RUN/standin.pid")" 2>/dev/null; then
    kill "$(cat "$RUN/standin.pid")" && sleep 1
fi
log "building the SQL Server stand-in"
dotnet build stubs/SqlServerStandIn.csproj -c Release -o "$RUN/standin" -nologo -v q >&2
MARIADB_CADENA="Server=$SOCK;Protocol=Unix;User ID=root" TDS_PUERTO=$TDS_PUERTO \
    nohup dotnet "$RUN/standin/SqlServerStandIn.dll" >"$RUN/standin.log" 2>&1 &
echo $! >"$RUN/standin.pid"
for _ in $(seq 60); do
    (echo >/dev/tcp/127.0.0.1/"$TDS_PUERTO") 2>/dev/null && break
    sleep 1
done
(echo >/dev/tcp/127.0.0.1/"$TDS_PUERTO") 2>/dev/null || { cat "$RUN/standin.log" >&2; exit 1; }
log "stand-in listening on 127.0.0.1,$TDS_PUERTO"
echo "export BDD_PUNTO_VENTA='Server=127.0.0.1,$TDS_PUERTO;Database=PuntoVenta;User ID=sa;Password=x;Encrypt=False'"
# Straight to MariaDB, for the tests' own data (rows that no method of the library writes).
echo "export PUNTOVENTA_MARIADB='Server=$SOCK;Protocol=Unix;User ID=root;Database=PuntoVenta'"
