#!/bin/bash
# Builds the suite and runs its tests under Mono in one Xvfb (see README.md).
#   ./test.sh                      everything in Nevron.slnx, then every test project in it
#   ./test.sh Nevron.Dom.Tests ... only those test projects (built with what they reference)
# ARTIFACTS sets the output folder (default ./artifacts). Prints "N passed, N failed" last.
set -u
cd "$(dirname "$0")"
# One X server (Xvfb) for the whole run, not one a test project.
if [ -z "${TEST_SH_XVFB:-}" ]; then
  TEST_SH_XVFB=1 exec xvfb-run -a -s "-screen 0 1280x1024x24" "$0" "$@"
fi
ART=${ARTIFACTS:-$PWD/artifacts}
export MONO_REGISTRY_PATH=${MONO_REGISTRY_PATH:-$(mktemp -d)}
if [ $# -gt 0 ]; then
  names=("$@")
  for n in "${names[@]}"; do
    dotnet build "tests/$n/$n.csproj" --artifacts-path "$ART" -nologo -v q || exit 1
  done
else
  dotnet build Nevron.slnx --artifacts-path "$ART" -nologo -v q || exit 1
  names=($(grep -o 'tests/[^/"]*/' Nevron.slnx | cut -d/ -f2))
fi
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
mkdir -p "$ART/test-results"
status=0
for n in "${names[@]}"; do
  # Mono at times crashes or hangs while it unloads the test domain, after the tests ran and
  # before the runner wrote their results: a project that left no results runs once more.
  for try in 1 2; do
    rm -f "$ART/test-results/$n.xml"
    timeout 300 mono "$runner" "$ART/bin/$n/debug/$n.dll" \
      -noshadow -parallel none -xml "$ART/test-results/$n.xml" && break
    if [ -f "$ART/test-results/$n.xml" ] || [ $try = 2 ]; then status=1; break; fi
  done
done
python3 - "$ART/test-results" "${names[@]}" <<'PY' || status=1
import sys, os, xml.etree.ElementTree as ET
passed = failed = 0
for n in sys.argv[2:]:
    f = os.path.join(sys.argv[1], n + ".xml")
    if not os.path.exists(f):
        print(n + ": no results"); failed += 1; continue
    for a in ET.parse(f).getroot().iter("assembly"):
        passed += int(a.get("passed", 0)); failed += int(a.get("failed", 0)) + int(a.get("errors", 0) or 0)
print(f"{passed} passed, {failed} failed")
sys.exit(1 if failed or not passed else 0)
PY
exit $status
