#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Xvfb inside a private network
# namespace that has only loopback, so nothing the code sends leaves this machine.
set -euo pipefail
cd "$(dirname "$0")/.."
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
dotnet build tests/ELVELIA.Tests/ELVELIA.Tests.csproj
# The form looks for the helper at \KIP\EXE\GetIPSData.exe, which MONO_IOMAP maps to /KIP/EXE.
mkdir -p /KIP/EXE && cp stubs/GetIPSData/bin/Debug/net48/GetIPSData.exe /KIP/EXE/
bash stubs/pdf-printer.sh
exec unshare -n bash -c '
  ip link set lo up
  ip route add default dev lo
  export MONO_IOMAP=all LANG=en_US.UTF-8
  xvfb-run -a dotnet test tests/ELVELIA.Tests/ELVELIA.Tests.csproj --no-build "$@"
' bash "$@"
