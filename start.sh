#!/usr/bin/env bash
# Builds the program and starts it: ./start.sh [image]
# It runs on the current display, or on an Xvfb of its own when there is none.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
out="$here/002_App/bin/Debug/net48"
dotnet build "$here/PrintScreen.sln" -nologo -v q
# A new status file points the update check at the stand-in update server.
[ -f "$out/UpdateStatus.xml" ] || sh "$here/stubs/update-status.sh" "$out"
# The printer stand-in: CUPS with its PDF printer (needs root the first time).
sh "$here/stubs/printer.sh" || echo "start.sh: no printer stand-in; printing will find no printer" >&2
if [ -z "$DISPLAY" ]; then
    Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
    export DISPLAY=:99
    sleep 1
fi
exec mono "$out/App.exe" "$@"
