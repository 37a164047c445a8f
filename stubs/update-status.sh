#!/bin/sh
# Stands in for the vendor's update server address: writes a new UpdateStatus.xml into the
# program's folder (first argument) whose manifest address is the second argument, a folder
# path or an http:// or file:// URL; without it, the update-server folder beside this script.
# Usage: sh stubs/update-status.sh 002_App/bin/Debug/net48 [FOLDER-OR-URL]
set -e
out=$1
url=${2:-$(cd "$(dirname "$0")/update-server" && pwd)}
case $url in /*) url=file://$url ;; esac
token=$(sn -T "$out/App.exe" | sed -n 's/^Public Key Token: //p' | tr a-f A-F)
cat > "$out/UpdateStatus.xml" <<XML
<?xml version="1.0"?>
<UpdateStatus>
  <Originator>$token</Originator>
  <NextUpdate>1</NextUpdate>
  <Manifest Name="pwps0203" Url="$url" />
  <CurrentBITS />
</UpdateStatus>
XML
