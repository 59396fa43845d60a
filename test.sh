#!/usr/bin/env bash
# Builds the suite and runs its tests under Mono; ends with "N passed, N failed".
set -eo pipefail
cd "$(dirname "$0")"
dotnet build Suite.slnx -v q -nologo
export MONO_IOMAP=all TEMP=${TEMP:-/tmp}
# Registers the spreadsheet stand-in where the report writer looks for an installed Excel.
csharp -e 'Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Office\12.0\Excel\InstallRoot").SetValue("Path", "'"$PWD"'/stubs/Microsoft.Office.Interop.Excel/");'
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
set +e
mono "$runner" tests/bin/Debug/Tests.dll -noshadow -parallel none | tee /tmp/xunit.out
status=${PIPESTATUS[0]}
set -e
summary=$(grep -E "Total: [0-9]+" /tmp/xunit.out | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<< "$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<< "$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<< "$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<< "$summary")
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit $status
