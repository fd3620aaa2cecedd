#!/bin/bash
# Builds the whole suite into bin/ and runs every test assembly (bin/*.Tests.dll) under Mono inside xvfb-run.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build RaltaLia.sln -nologo -v q
PKGS="$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')"
rm -f test-results.xml
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$PKGS/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" bin/*.Tests.dll -nologo -noappdomain -noshadow -parallel none -xml test-results.xml
