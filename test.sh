#!/usr/bin/env bash
# The README's test command: starts MariaDB and the stand-in (start.sh), then runs tests/ against them.
set -euo pipefail
cd "$(dirname "$0")"
eval "$(bash start.sh)"
LOG=${INVENTARIO_RUN:-/tmp/inventariologica}/test.log
status=0
dotnet test tests/InventarioLogica.Tests.csproj -nologo 2>&1 | tee "$LOG" || status=$?
summary=$(grep -E 'Failed: +[0-9]+, Passed: +[0-9]+' "$LOG" | tail -n 1 || true)
if [ -n "$summary" ]; then
    failed=$(echo "$summary" | sed -E 's/.*Failed: +([0-9]+).*/\1/')
    passed=$(echo "$summary" | sed -E 's/.*Passed: +([0-9]+).*/\1/')
    echo "$passed passed, $failed failed"
fi
exit $status
