#!/bin/bash
# Starts the platform stand-in on 127.0.0.1:${PORT:-9601}, then the program under the current X display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/CyriNex.csproj -nologo -v q
dotnet build stubs/ParkingServer/ParkingServer.csproj -nologo -v q
PORT=${PORT:-9601}
tail -f /dev/null | mono stubs/ParkingServer/bin/Debug/net48/ParkingServer.exe "$PORT" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
cd src/bin/Debug/net48 && MONO_IOMAP=all mono CyriNex.exe
