#!/usr/bin/env bash
# Starts the program against the device stand-in: a socat pair of pseudo-terminals in place of the
# serial cable, the stand-in (DispositivoSimulado) on one end and the program on the other, both
# with the ptyshim fix, then stops the stand-in and socat when the window closes.
# Use: bash stubs/start.sh [command the stand-in answers with, e.g. 105]
set -eu
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl
dotnet build -v q src
dotnet build -v q stubs
socat pty,raw,echo=0,link=/tmp/appUseEasySettings-com pty,raw,echo=0,link=/tmp/appUseEasySettings-dispositivo &
socat_pid=$!
dispositivo_pid=
trap 'kill $socat_pid $dispositivo_pid 2>/dev/null || true' EXIT
while [ ! -e /tmp/appUseEasySettings-dispositivo ]; do sleep 0.1; done
export LD_PRELOAD="$PWD/stubs/ptyshim.so"
mono stubs/bin/Debug/net48/DispositivoSimulado.exe /tmp/appUseEasySettings-dispositivo "$@" &
dispositivo_pid=$!
mono src/bin/Debug/net48/appUseEasySettings.exe
