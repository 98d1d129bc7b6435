#!/usr/bin/env bash
# Builds the site, starts it on a fresh copy of its database, runs the tests against it, then stops it.
cd "$(dirname "$0")"
bash start.sh fresh || exit 1
dotnet test tests
status=$?
bash start.sh stop
exit $status
