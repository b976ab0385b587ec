#!/usr/bin/env bash
# Starts the two stand-in services and the app in the phone shell.
set -e
cd "$(dirname "$0")"
[ -f stubs/PhoneShell/bin/Debug/net48/PhoneShell.exe ] || dotnet build velroRel.sln -nologo -v q
mono stubs/NopService/bin/Debug/net48/NopService.exe &
mono stubs/Checkout/bin/Debug/net48/Checkout.exe &
trap 'kill $(jobs -p) 2>/dev/null' EXIT
sleep 3
mono stubs/PhoneShell/bin/Debug/net48/PhoneShell.exe
