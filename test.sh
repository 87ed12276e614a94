#!/usr/bin/env bash
# Builds everything, starts the site on a new copy of the seed database, runs the tests, stops the site.
set -u
cd "$(dirname "$0")"
dotnet build MaxBlox.slnx -v q -nologo || exit 1
rm -f src/App_Data/maxblox.db
./run-site.sh || { ./run-site.sh stop; exit 1; }
dotnet test tests/MaxBlox.Tests.csproj --no-build -nologo
status=$?
./run-site.sh stop
exit $status
