#!/bin/bash
# Builds everything (program, stand-ins, tests) and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/CyriNex.Tests/CyriNex.Tests.csproj -nologo -v q
out=tests/CyriNex.Tests/bin/Debug/net48
# The runner is started from the tests' folder: the program keeps its settings beside its base directory.
cp "$HOME"/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit* "$out"/
cd "$out" && MONO_IOMAP=all xvfb-run -a mono --debug xunit.console.exe CyriNex.Tests.dll -noappdomain -parallel none
