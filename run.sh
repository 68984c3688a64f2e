#!/usr/bin/env bash
# Builds EasyLearn and starts it with its stand-ins (README, "Stand-ins"). Needs an X display:
# xvfb-run ./run.sh on a machine without one.
set -e
cd "$(dirname "$0")"
dotnet build 001_EasyLearn/EasyLearn.csproj -c Release -nologo -v q
# Windows' per-user Run key, which the Settings dialog opens; under Mono the registry is files.
mkdir -p ~/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run
stubs/printer.sh
export PATH="$PWD/stubs:$PATH"
exec mono 001_EasyLearn/bin/Release/net48/EasyLearn.exe
