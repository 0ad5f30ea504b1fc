#!/usr/bin/env bash
# Stops the stand-in for the school platform's service (used for running and testing ElteDex here),
# by the process id that start.sh wrote to stubs/platform.pid.
STUBS="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
PID_FILE="$STUBS/platform.pid"
[ -f "$PID_FILE" ] || exit 0
PID="$(cat "$PID_FILE")"
if [ -n "$PID" ] && kill -0 "$PID" 2>/dev/null; then
  kill "$PID"
  for _ in $(seq 1 20); do kill -0 "$PID" 2>/dev/null || break; sleep 0.5; done
  kill -0 "$PID" 2>/dev/null && kill -9 "$PID"
fi
rm -f "$PID_FILE"
exit 0
