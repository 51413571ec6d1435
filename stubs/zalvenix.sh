#!/bin/bash
# Starts ZalveNix.exe with its stand-ins and passes its switches on:
#   stubs/zalvenix.sh [-checkreg|-autoreg|-skipeula|-reboot|-noisct]
# Each input is a variable (default in brackets):
#   CAPABILITY [00001]  edition: 00001 One, 10000 Biz
#   REGISTERED [0]      1: Regist/GUID is set, a registered machine
#   SERIAL []           Regist/LicenseKey (the serial -autoreg sends)
#   SERVER [1]          1: the management server stand-in runs; 0: there is none
#   PORT [8765]         the server's port (Server/ServerRoot1 = http://127.0.0.1:PORT)
#   POLLING [300] SETTING [Default Policy] LASTCOMM [now] CONTACT [Help desk\n0120-000-000] LOCATION_MODE [0]
#   WMI_DATA [stubs/wmi.ini]  the machine's WMI data
#   RUN_DIR [run]       where the registry, the agent config (config/____01) and the logs
#                       (reboot.log for the WMI reboot, tdloc.log for TDLoc.exe) are written
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
EXE=$ROOT/002_ZalveNix/bin/Debug/net48/ZalveNix.exe
SVC=$ROOT/stubs/TDSvc/bin/Debug/net48/
[ -f "$EXE" ] && [ -f "$SVC/TDSvc.exe" ] || dotnet build "$ROOT/All.sln" >/dev/null
RUN_DIR=$(mkdir -p "${RUN_DIR:-run}" && cd "${RUN_DIR:-run}" && pwd)
PORT=${PORT:-8765}

reg() { # reg KEY NAME VALUE...: Mono's registry keeps a key in a folder, its values in values.xml
    dir=$RUN_DIR/registry/LocalMachine/$1; shift
    mkdir -p "$dir"
    { echo "<values>"; while [ $# -gt 0 ]; do echo "<value name=\"$1\" type=\"string\">$2</value>"; shift 2; done
      echo "</values>"; } > "$dir/values.xml"
}
reg software/wow6432node/calnorex/trustdelete Path "$SVC" Capability "${CAPABILITY:-00001}"
reg software/wow6432node/calnorex/trustdeletetools INSTALLDIR "$SVC"

mkdir -p "$RUN_DIR/config"
WMI_DATA=${WMI_DATA:-$ROOT/stubs/wmi.ini}
GUID=; [ "${REGISTERED:-0}" = 1 ] && GUID=$(grep -m1 UUID= "$WMI_DATA" | cut -d= -f2)
cat > "$RUN_DIR/config/____01" <<INI
[Server]
ServerRoot1=http://127.0.0.1:$PORT
[Agent]
PollingInterval=${POLLING:-300}
SettingName=${SETTING:-Default Policy}
LastCommTime=${LASTCOMM:-$(date +%s)}
ContactInfo=${CONTACT:-Help desk\n0120-000-000}
[Location]
Mode=${LOCATION_MODE:-0}
[Regist]
GUID=$GUID
LicenseKey=${SERIAL:-}
INI

export MONO_REGISTRY_PATH=$RUN_DIR/registry MONO_IOMAP=all TD_CONFIG_DIR=$RUN_DIR/config
export WMI_DATA WMI_LOG=$RUN_DIR/reboot.log TDLOC_LOG=$RUN_DIR/tdloc.log
export no_proxy=127.0.0.1,localhost
PIDS=
trap 'kill $PIDS 2>/dev/null' EXIT
mono "$SVC/TDSvc.exe" "$TD_CONFIG_DIR/____01" & PIDS="$PIDS $!"
if [ "${SERVER:-1}" = 1 ]; then
    python3 "$ROOT/stubs/server.py" "$PORT" 2>>"$RUN_DIR/server.log" & PIDS="$PIDS $!"
    for i in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break; sleep 0.1; done
fi
if [ -z "$DISPLAY" ]; then X="xvfb-run -a"; fi
set +e
$X mono "$EXE" "$@"
