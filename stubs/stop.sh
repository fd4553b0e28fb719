#!/bin/bash
# Stops the stand-ins that stubs/start.sh started (by the pid in stubs/out/standins.pid).
cd "$(dirname "$0")"
PIDFILE=out/standins.pid
if [ -s "$PIDFILE" ]; then
    kill "$(cat "$PIDFILE")" 2>/dev/null || true
    rm -f "$PIDFILE"
fi
