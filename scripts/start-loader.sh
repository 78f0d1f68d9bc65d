#!/usr/bin/env bash
# Builds and opens the loader's window (002_MileNix). Needs a display: on a machine without one,
#   xvfb-run -a bash scripts/start-loader.sh
# The platform web must be served (bash scripts/start-web.sh); the window's URLs default to it.
set -euo pipefail
here=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$here/002_MileNix/MileNix.csproj" -v q -nologo >/dev/null
export MONO_IOMAP=all
exec mono "$here/002_MileNix/bin/Debug/net48/MileNix.exe"
