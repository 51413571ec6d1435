#!/bin/sh
# Starts CheckEsimSlot.exe against a stand-in modem: stubs/checkesimslot.sh DEVICE_FOLDER [/dbg]
# The stand-in cmd.exe (stubs/netsh) answers its netsh commands from DEVICE_FOLDER's files.
ROOT=$(cd "$(dirname "$0")/.." && pwd)
EXE=$ROOT/001_CheckEsimSlot/bin/Debug/net48/CheckEsimSlot.exe
[ -f "$EXE" ] || dotnet build "$ROOT/All.sln" >/dev/null
NETSH_DEVICE=$1; shift
export NETSH_DEVICE PATH="$ROOT/stubs/netsh:$PATH"
exec mono "$EXE" "$@"
