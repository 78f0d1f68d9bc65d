#!/usr/bin/env bash
# Builds the solution and runs every test on Mono (runs the setup first).
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
export MONO_IOMAP=all
dotnet build Backend.slnx
# The platform web on loopback (TLS): the loader's tests upload through its REST routes.
bash scripts/start-web.sh
dotnet test Backend.slnx --no-build -m:1
