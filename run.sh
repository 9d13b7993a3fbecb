#!/usr/bin/env bash
# The start: the game server stand-in on 127.0.0.1:8080 (the address of src/Resources/settings.json),
# then the example, which reads its commands from standard input; the server stops with it.
# .data holds the device's folder and the server's record, so a second run goes on as the same player.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/Server/Server.csproj -v q -nologo >&2
dotnet build example/Example.csproj -v q -nologo >&2
export PERSISTENT_DATA_PATH="${PERSISTENT_DATA_PATH:-$PWD/.data}"
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --port 8080 --assets assets \
    --record "$PERSISTENT_DATA_PATH/server.json" >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 100); do
    curl -s -o /dev/null "http://127.0.0.1:8080/indexer" && break
    sleep 0.1
done
dotnet example/bin/Debug/net10.0/Example.dll
