#!/usr/bin/env bash
# The start: builds the game, the start and the game server stand-in, starts the server, then runs the
# game reading typed commands from standard input; the server is stopped when the game ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build example/Example.csproj -nologo -v q >&2
dotnet build stubs/GameServer/GameServer.csproj -nologo -v q >&2
# The server runs until its standard input closes: keep it open while this script runs.
mono stubs/GameServer/bin/Debug/net48/GameServer.exe >server.log 2>&1 < <(while kill -0 $$ 2>/dev/null; do sleep 1; done) &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
cd example/bin/Debug/net48 && mono Example.exe
