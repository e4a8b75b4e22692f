#!/usr/bin/env bash
# Builds the program and runs all its tests under a virtual display (WinForms needs one), then
# prints the summary as "N passed, N failed". Exits non-zero when the build or a test fails.
cd "$(dirname "$0")/.." || exit 1
log=$(mktemp)
xvfb-run -a dotnet test tests/Graph2nd.Tests 2>&1 | tee "$log"
status=${PIPESTATUS[0]}
summary=$(grep -E '^(Passed|Failed)!' "$log" | tail -n 1)
passed=$(sed -nE 's/.*Passed: *([0-9]+).*/\1/p' <<< "$summary")
failed=$(sed -nE 's/.*Failed: *([0-9]+),.*/\1/p' <<< "$summary")
rm -f "$log"
echo "${passed:-0} passed, ${failed:-0} failed"
exit "$status"
