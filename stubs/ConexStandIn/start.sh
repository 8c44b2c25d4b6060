#!/usr/bin/env bash
# Stand-in for a CONEX-AGAP or CONEX-AGP controller on its USB virtual COM port: makes a
# pseudo-terminal at <path> (the applets' instrument key) and runs the controller stand-in
# (conex_standin.py) behind it. Also builds the pty shim (ptyshim.so) that the program opening
# <path> needs in LD_PRELOAD. Runs until it is killed.
# Usage: start.sh <path> <agap|agp>
set -eu
here="$(cd "$(dirname "$0")" && pwd)"
if [ $# -ne 2 ] || { [ "$2" != agap ] && [ "$2" != agp ]; }; then
    echo "usage: $0 <path> <agap|agp>" >&2
    exit 2
fi
if [ ! -f "$here/ptyshim.so" ] || [ "$here/ptyshim.c" -nt "$here/ptyshim.so" ]; then
    gcc -shared -fPIC -O2 -o "$here/ptyshim.so.$$" "$here/ptyshim.c" -ldl
    mv -f "$here/ptyshim.so.$$" "$here/ptyshim.so"
fi
exec socat PTY,link="$1",raw,echo=0 EXEC:"python3 -u $here/conex_standin.py $2"
