#!/usr/bin/env bash
# Builds everything, starts the web-server stand-in on 127.0.0.1:${JALRORIX_PORT:-8090} (its
# accounts kept in stubs/WebServer/data.json; arguments go to it, e.g. --pctool FILE VERSION)
# and starts the program pointed at it.
set -euo pipefail
cd "$(dirname "$0")"
source ./build.sh
port=${JALRORIX_PORT:-8090}
mono stubs/WebServer/bin/Debug/net48/WebServer.exe "$port" --data stubs/WebServer/data.json "$@" &
server=$!
trap 'kill $server' EXIT
export JALRORIX_SERVER=http://127.0.0.1:$port
cd Jalrorix/bin/Debug/net48
# The city look-up of sign-in goes to a closed port rather than off this machine.
http_proxy=http://127.0.0.1:9 no_proxy=127.0.0.1 MONO_IOMAP=all mono Jalrorix.exe
