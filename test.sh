#!/bin/sh
# Builds everything and runs the tests under Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build tests
xvfb-run -a dotnet test tests --no-build
