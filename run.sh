#!/bin/bash
# bash run.sh test: installs what is missing, builds and runs the tests under Xvfb.
# bash run.sh start: installs what is missing, builds and starts GalvoLin.
set -e
cd "$(dirname "$0")"
missing=""
for package in mono-devel libmono-system-windows-forms4.0-cil xvfb xauth; do
	dpkg -s $package > /dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
	apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi
if [ "$1" = test ]; then
	xvfb-run -a dotnet test tests
else
	dotnet build src
	mono src/bin/Debug/net48/GalvoLin.exe
fi
