#!/usr/bin/env bash
# Builds both parts, the tests and the stand-ins; sourced by test.sh and start.sh.
set -euo pipefail
cd "$(dirname "${BASH_SOURCE[0]}")"
dotnet build Jalrorix.sln -nologo -v q
# The Windows DLLs the program calls get their native stand-ins beside each program.
for dir in Jalrorix/bin/Debug/net48 tests/Jalrorix.Tests/bin/Debug/net48; do
  gcc -shared -fPIC -O2 -o "$dir/libwininet.so" stubs/native/winapi.c
  cp "$dir/libwininet.so" "$dir/libuser32.so"
done
