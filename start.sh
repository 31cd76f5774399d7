#!/usr/bin/env bash
# Starts the game: the web server stand-in on 127.0.0.1, then the example against it.
# Settings: GAME_WEB_PORT (default 8085), GAME_DATA_DIR (default ./data). Arguments go to the example (--amazon).
set -euo pipefail
cd "$(dirname "$0")"
export GAME_WEB_PORT="${GAME_WEB_PORT:-8085}"
export GAME_WEB_BASE="http://127.0.0.1:$GAME_WEB_PORT"
export GAME_DATA_DIR="${GAME_DATA_DIR:-$PWD/data}"
dotnet build Game.sln -v q -nologo >/dev/null
dotnet stubs/WebServer/bin/Debug/net10.0/WebServer.dll "$GAME_WEB_PORT" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet example/bin/Debug/net10.0/Example.dll "$@"
