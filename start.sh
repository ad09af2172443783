#!/usr/bin/env bash
# Builds everything and starts the program under Mono.
set -euo pipefail
cd "$(dirname "$0")"
source ./build.sh
cd 001_Jalrorix/bin/Debug/net48
MONO_IOMAP=all exec mono Jalrorix.exe
