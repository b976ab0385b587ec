#!/usr/bin/env bash
# Builds everything and runs all tests under Mono.
set -e
cd "$(dirname "$0")"
dotnet build velroRel.sln -nologo -v q
packages=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
export PHONE_STORAGE="${PHONE_STORAGE:-$(mktemp -d)}"
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/velroRel.Tests/bin/Debug/net48/velroRel.Tests.dll -noshadow -parallel none "$@"
