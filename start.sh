#!/bin/bash
# Starts the platform stand-in on 127.0.0.1:${PORT:-8088} (its standard input is the FIFO
# /tmp/parking.in, for "push" lines), then the program under the current X display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/CyriNex.csproj -nologo -v q
dotnet build stubs/ParkingServer/ParkingServer.csproj -nologo -v q
PORT=${PORT:-8088}
[ -p /tmp/parking.in ] || mkfifo /tmp/parking.in
mono stubs/ParkingServer/bin/Debug/net48/ParkingServer.exe "$PORT" < <(while true; do cat /tmp/parking.in; done) &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
cd src/bin/Debug/net48 && MONO_IOMAP=all mono --debug CyriNex.exe
