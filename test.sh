#!/bin/bash
# Builds everything (program, stand-ins, tests) and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/CyriNex.Tests/CyriNex.Tests.csproj -nologo -v q
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/CyriNex.Tests/bin/Debug/net48/CyriNex.Tests.dll -noappdomain -parallel none
