#!/bin/sh
# Builds everything and runs the tests under Xvfb, with the library that lets Mono open the phone
# stand-ins' pseudo-terminals.
set -e
cd "$(dirname "$0")"
dotnet build tests
gcc -shared -fPIC -o stubs/phone/modemlines.so stubs/phone/modemlines.c -ldl
LD_PRELOAD="$PWD/stubs/phone/modemlines.so" xvfb-run -a dotnet test tests --no-build
