#!/usr/bin/env bash
# Builds, starts the warehouse API stand-in (stubs/) with stubs/warehouse.txt on loopback, then
# the program pointed at it through OBRIDOR_URL. The stand-in stops when the program exits.
set -e
cd "$(dirname "$0")"
dotnet build OBRIDOR.sln -nologo -v q
export OBRIDOR_URL="http://127.0.0.1:${PORT:-8080}/obridor/api/"
mono stubs/bin/Debug/net48/WarehouseApi.exe "$OBRIDOR_URL" stubs/warehouse.txt &
trap 'kill $!' EXIT
sleep 1
mono src/bin/Debug/net48/OBRIDOR.exe
