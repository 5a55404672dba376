#!/bin/sh
# Builds and starts the program on the current X display, with the Outlook stand-in's sample
# Contacts folder unless OUTLOOK_CONTACTS is set already, and two phone stand-ins: COM2 for the
# landline modem and COM6 for the Bluetooth phone, which reports a call from CALLER when given.
# start.sh [CALLER]
set -e
cd "$(dirname "$0")"
dotnet build src >/dev/null
gcc -shared -fPIC -o stubs/phone/modemlines.so stubs/phone/modemlines.c -ldl
export OUTLOOK_CONTACTS="${OUTLOOK_CONTACTS:-$PWD/stubs/Outlook/contacts.txt}"
python3 stubs/phone/phone.py COM2 &
tel=$!
if [ $# -gt 0 ]; then
    python3 stubs/phone/phone.py COM6 --caller "$1" &
else
    python3 stubs/phone/phone.py COM6 &
fi
bt=$!
trap 'kill $tel $bt' EXIT
LD_PRELOAD="$PWD/stubs/phone/modemlines.so" mono src/bin/Debug/net48/OutlookBtCall.exe
