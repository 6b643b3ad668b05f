#!/bin/bash
# Starts the device stand-in and runs COMMAND beside it: stubs/device.sh COMMAND...
# /dev/ttyUSB9 is the stand-in device (device/Device.cs behind a socat pseudo-terminal),
# /dev/ttyUSB8 a port where nothing answers. The device writes boot.bin and font.bin
# into $DEVICE_DIR. COMMAND runs with ptyfix.so preloaded, under Xvfb where there is no display.
set -e
cd "$(dirname "$0")"
STUBS=$PWD
gcc -shared -fPIC -O2 -o ptyfix.so ptyfix.c -ldl
dotnet build -v q -nologo device/device.csproj
rm -f /dev/ttyUSB9 /dev/ttyUSB8
export DEVICE_DIR=${DEVICE_DIR:-$(mktemp -d)}
socat PTY,link=/dev/ttyUSB9,raw,echo=0,ignoreeof EXEC:"mono $STUBS/device/bin/Debug/net48/device.exe $DEVICE_DIR" &
DEVICE_PID=$!
socat PTY,link=/dev/ttyUSB8,raw,echo=0,ignoreeof SYSTEM:"cat >/dev/null" &
SILENT_PID=$!
trap 'kill $DEVICE_PID $SILENT_PID 2>/dev/null' EXIT
while [ ! -e /dev/ttyUSB9 ] || [ ! -e /dev/ttyUSB8 ]; do sleep 0.1; done
cd "$OLDPWD"
export LD_PRELOAD=$STUBS/ptyfix.so
if [ -z "$DISPLAY" ]; then
    xvfb-run -a "$@"
else
    "$@"
fi
