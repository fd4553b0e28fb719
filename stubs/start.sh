#!/bin/bash
# Starts the stand-ins (StandIns.exe) in the background on 127.0.0.1 and waits until both the HTTPS
# and the HTTP port answer. Run stubs/setup.sh once before. Ports: STANDINS_HTTPS_PORT (8443) and
# STANDINS_HTTP_PORT (8080). Log: stubs/out/standins.log; pid: stubs/out/standins.pid.
set -euo pipefail
cd "$(dirname "$0")"
HTTPS_PORT=${STANDINS_HTTPS_PORT:-8443}
HTTP_PORT=${STANDINS_HTTP_PORT:-8080}
PIDFILE=out/standins.pid
if [ -s "$PIDFILE" ] && kill -0 "$(cat "$PIDFILE")" 2>/dev/null; then
    echo "stand-ins already running (pid $(cat "$PIDFILE"))"
    exit 0
fi
nohup mono StandIns/bin/Debug/net48/StandIns.exe --https-port "$HTTPS_PORT" --http-port "$HTTP_PORT" --stubs "$PWD" \
    > out/standins.log 2>&1 &
echo $! > "$PIDFILE"
for _ in $(seq 1 100); do
    if curl -sk -o /dev/null "https://127.0.0.1:$HTTPS_PORT/" && curl -s -o /dev/null "http://127.0.0.1:$HTTP_PORT/"; then
        echo "stand-ins running (pid $(cat "$PIDFILE")): https://127.0.0.1:$HTTPS_PORT/ http://127.0.0.1:$HTTP_PORT/"
        exit 0
    fi
    if ! kill -0 "$(cat "$PIDFILE")" 2>/dev/null; then
        break
    fi
    sleep 0.2
done
echo "stand-ins did not start; see stubs/out/standins.log:" >&2
cat out/standins.log >&2
exit 1
