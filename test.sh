#!/bin/bash
# Builds the library, the stand-ins and the tests, starts the stand-ins, runs the tests (under
# Xvfb, for the dialogs) and stops the stand-ins.
set -euo pipefail
cd "$(dirname "$0")"
bash stubs/setup.sh
bash stubs/stop.sh   # a fresh start: the stand-ins keep their state in memory
bash stubs/start.sh
trap 'bash stubs/stop.sh' EXIT
xvfb-run -a dotnet test tests/Bravinex.eHealthPlatform.IK.Tests.csproj
