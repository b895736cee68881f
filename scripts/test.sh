#!/usr/bin/env bash
# Builds Back end, starts it with all it needs (scripts/start.sh), runs the tests in tests/ against
# it over HTTP, then stops it.
set -uo pipefail
cd "$(dirname "$0")/.."
LOG=${TMPDIR:-/tmp}/b40-start.log
setsid bash scripts/start.sh > "$LOG" 2>&1 &
START=$!
for i in $(seq 1 300); do
    curl -s -o /dev/null http://localhost:8080/PersonsService/GetDocumentList && break
    kill -0 "$START" 2>/dev/null || break
    sleep 1
done
dotnet test tests/Backend.Tests.csproj
STATUS=$?
kill -- -"$START" 2>/dev/null
wait "$START" 2>/dev/null
[ $STATUS -eq 0 ] || tail -30 "$LOG"
exit $STATUS
