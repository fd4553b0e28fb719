#!/bin/bash
# Builds the library and the tests and runs the tests (under Xvfb, for the dialogs).
set -euo pipefail
cd "$(dirname "$0")"
xvfb-run -a dotnet test tests/Bravinex.eHealthPlatform.IK.Tests.csproj
