#!/usr/bin/env bash
# Builds everything and runs the tests under Mono (in a virtual display when there is none).
set -euo pipefail
cd "$(dirname "$0")"
source ./build.sh
out=tests/Jalrorix.Tests/bin/Debug/net48
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
cp "$packages"/xunit.runner.console/2.9.3/tools/net472/xunit.* "$out/"
export MONO_IOMAP=all
run=(mono "$out/xunit.console.exe" "$out/Jalrorix.Tests.dll"
  tests/TransferHelper.Tests/bin/Debug/net48/TransferHelper.Tests.dll -noappdomain -parallel none "$@")
if [ -z "${DISPLAY:-}" ]; then
  xvfb-run -a -s "-screen 0 1280x1024x24" "${run[@]}"
else
  "${run[@]}"
fi
