#!/bin/sh
# Builds and starts the program on the current X display, with the Outlook stand-in's sample
# Contacts folder unless OUTLOOK_CONTACTS is set already.
set -e
cd "$(dirname "$0")"
dotnet build src >/dev/null
export OUTLOOK_CONTACTS="${OUTLOOK_CONTACTS:-$PWD/stubs/Outlook/contacts.txt}"
mono src/bin/Debug/net48/OutlookBtCall.exe
