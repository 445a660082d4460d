#!/bin/sh
# Starts the app as a phone would, from a terminal: the test-set stand-in (DeviceStandIn.exe) on a free
# port of 127.0.0.1, then the app on the Android host (AppHost.exe) pointed at it. Builds both first when
# a source is newer than the host. The phone's data for the app (its files, settings, sdcard) stays in
# stubs/Host/bin/phone between runs; --fresh starts with a new phone.
# Usage: stubs/Host/start.sh [--fresh] [--trip-ms T] [--contact-ohm R] [AppHost options, e.g. --sdk 28]
# (--trip-ms and --contact-ohm go to the stand-in: the test object it simulates).
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
bin=$here/bin/Debug/net48
if [ ! -f "$bin/AppHost.exe" ] || [ -n "$(find "$root" \( -name bin -o -name obj -o -name .git \) -prune -o -newer "$bin/AppHost.exe" \
        \( -name '*.cs' -o -name '*.csproj' -o -name '*.props' -o -name '*.xml' -o -path '*/Assets/*' \) -print | head -n 1)" ]; then
    echo "Building the host and the app ..." >&2
    mkdir -p "$here/bin"
    dotnet build "$here/Host.csproj" -v q -nologo >"$here/bin/build.log" 2>&1 || { cat "$here/bin/build.log" >&2; exit 1; }
fi
phone=$here/bin/phone
if [ "$1" = "--fresh" ]; then
    rm -rf "$phone"
    shift
fi
device_options=
while [ "$1" = "--trip-ms" ] || [ "$1" = "--contact-ohm" ]; do
    device_options="$device_options $1 $2"
    shift 2
done
mkdir -p "$phone/files"
# The phone has no sound card: the device link's connect sound goes to ALSA's null device.
echo 'pcm.!default { type null }' >"$phone/files/.asoundrc"

log=$phone/device.log
mono "$bin/DeviceStandIn.exe" 0 $device_options >"$log" 2>&1 &
device=$!
trap 'kill $device 2>/dev/null' EXIT
trap 'exit 130' INT TERM
port=
while [ -z "$port" ]; do
    kill -0 $device 2>/dev/null || { cat "$log" >&2; exit 1; }
    sleep 0.1
    port=$(sed -n 's/^DeviceStandIn listening on 127\.0\.0\.1:\([0-9][0-9]*\)$/\1/p' "$log")
done

# HOME: the app keeps its files under Environment.SpecialFolder.Personal, the app's files/ folder on a phone.
# A display (Xvfb) for the Windows Forms timer the device link makes.
run=
[ -n "$DISPLAY" ] || run="xvfb-run -a"
HOME=$phone/files MONO_IOMAP=all $run mono "$bin/AppHost.exe" --device-port "$port" --data "$phone" "$@"
