#!/usr/bin/env bash
# Starts the program here: builds if needed, then, inside a private network namespace with only
# loopback, starts the printer stand-in on the sample disk and an SMTP debugging server on
# 127.0.0.1:25, installs the GetIPSData stand-in where the form looks for it, and runs the
# program (under xvfb-run when there is no display). What it started stops when the program exits.
set -euo pipefail
cd "$(dirname "$0")/.."
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
exe=src/bin/Debug/net48/ELVELIA.exe
if [ ! -f "$exe" ] || [ -n "$(find src stubs -newer "$exe" -name '*.cs' -print -quit)" ]; then
  dotnet build src/ELVELIA.csproj
fi
for p in Printer GetIPSData; do
  [ -f stubs/$p/bin/Debug/net48/$p.exe ] || dotnet build stubs/$p/$p.csproj
done
mkdir -p /KIP/EXE && cp stubs/GetIPSData/bin/Debug/net48/GetIPSData.exe /KIP/EXE/
bash stubs/pdf-printer.sh
run=$(mktemp -d /tmp/elvelia.XXXX)
exec unshare -n bash -c '
  ip link set lo up
  ip route add default dev lo
  export MONO_IOMAP=all LANG=en_US.UTF-8 Temp="$1" TMP="$1"
  mono stubs/Printer/bin/Debug/net48/Printer.exe stubs/Printer/disk > "$1/printer.log" 2>&1 &
  python3 -m smtpd -n -c DebuggingServer 127.0.0.1:25 > "$1/smtp.log" 2>&1 &
  trap "kill \$(jobs -p) 2>/dev/null" EXIT
  sleep 1
  if [ -n "${DISPLAY:-}" ]; then mono src/bin/Debug/net48/ELVELIA.exe; else xvfb-run -a mono src/bin/Debug/net48/ELVELIA.exe; fi
' bash "$run"
