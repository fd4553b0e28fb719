#!/bin/bash
# Builds the example and the stand-ins, starts the stand-ins, runs the example, stops the stand-ins.
set -euo pipefail
cd "$(dirname "$0")/.."
bash stubs/setup.sh
bash stubs/stop.sh
bash stubs/start.sh
trap 'bash stubs/stop.sh' EXIT
dotnet build example/Example.csproj -nologo -v q -clp:ErrorsOnly
xvfb-run -a mono example/bin/Debug/net48/Example.exe "${STANDINS_HTTPS_PORT:-8443}" "${STANDINS_HTTP_PORT:-8080}" stubs/out/user.b64
