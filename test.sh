#!/usr/bin/env bash
# Builds both parts and runs the tests: ./test.sh
# The tests run on an Xvfb of their own, with a scratch home so that user settings stay untouched.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
cd "$here"
dotnet build PrintScreen.sln -nologo -v q
sh stubs/printer.sh
scratch="$(mktemp -d)"
trap 'rm -rf "$scratch"' EXIT
set +e
HOME="$scratch" DOTNET_CLI_HOME="$HOME" xvfb-run -a -s "-screen 0 1280x1024x24" \
    dotnet test tests/App.Tests/App.Tests.csproj --no-build -nologo 2>&1 | tee "$scratch/test.log"
status=${PIPESTATUS[0]}
set -e
summary=$(grep -Eo 'Failed: +[0-9]+, Passed: +[0-9]+' "$scratch/test.log" | tail -1)
failed=$(echo "$summary" | grep -Eo 'Failed: +[0-9]+' | grep -Eo '[0-9]+')
passed=$(echo "$summary" | grep -Eo 'Passed: +[0-9]+' | grep -Eo '[0-9]+')
echo "${passed:-0} passed, ${failed:-0} failed"
exit $status
