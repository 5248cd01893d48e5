#!/bin/bash
# bash run.sh test | start: installs what is missing, runs the SQL Server stand-in on port
# $PORT (14330 unless set) and runs the tests under Xvfb, or builds and starts GalvoLin.
set -e
cd "$(dirname "$0")"
missing=""
for package in mono-devel libmono-system-windows-forms4.0-cil xvfb xauth gss-ntlmssp sqlite3 unixodbc libsqliteodbc; do
	dpkg -s $package > /dev/null 2>&1 || missing="$missing $package"
done
command -v python3 > /dev/null || missing="$missing python3"
if [ -n "$missing" ]; then
	apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi
port=${PORT:-14330}
export MONO_IOMAP=all ODBCINI=$PWD/stubs/odbc.ini NTLM_USER_FILE=$PWD/stubs/ntlm-user SQL_STANDIN_SERVER=127.0.0.1,$port
if [ "$1" = test ]; then
	export SQL_STANDIN_FOLDER=$(mktemp -d)
else
	export SQL_STANDIN_FOLDER=$PWD/data
	mkdir -p data
fi
python3 stubs/sqlserver.py $port $SQL_STANDIN_FOLDER &
trap "kill $!" EXIT
if [ "$1" = test ]; then
	xvfb-run -a dotnet test tests
else
	dotnet build src
	mono src/bin/Debug/net48/GalvoLin.exe
fi
