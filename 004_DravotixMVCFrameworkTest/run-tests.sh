#!/bin/bash
# Builds the solution and runs the framework's NUnit 2.6 tests (Dravotix.MVCFramework.Test.dll)
# under Xvfb. The last line printed is "N passed, N failed"; the exit status is non-zero when a
# test fails or the run breaks.
#
# NUnit runs the tests in the folder of the test assembly, and the tests expect:
#   - TestDirectory1..4 two levels above that folder (TestDirectory5 is made and removed there);
#   - Dravotix.MVCFramework.TestPlugin.dll in that folder, the only plug-in in the sub-folders of
#     its parent (ApplicationInfoPlugin.dll stays out).
# So everything is copied into a run folder under bin/ (ignored by git), leaving the checkout clean:
#   bin/test-run/TestDirectory1..4    from 004_DravotixMVCFrameworkTest/TestData
#   bin/test-run/run/bin/             the test assembly and what it loads
#   bin/test-run/TestResult.xml
# The tests pair directory entries in listing order, which Linux does not fix; the data keeps at
# most one entry per folder, so any order holds. (The plug-in updater test's comparison skips the
# Synchronization.ID that the updater keeps beside sub/ in its copy.) TestDirectory4/sub holds
# only a CVS folder, which copying and the tests skip, so its copy is an empty sub/ that the
# synchronizing tests fill.
set -u
cd "$(dirname "$0")/.."
ROOT=$(pwd)

dotnet build MVCShell.slnx -nologo || { echo "Build failed."; echo "0 passed, 0 failed"; exit 1; }

RUN="$ROOT/bin/test-run"
rm -rf "$RUN"
mkdir -p "$RUN/run/bin"
cp -r "$ROOT/004_DravotixMVCFrameworkTest/TestData/." "$RUN/"
for f in "$ROOT"/bin/*.dll "$ROOT"/bin/*.dll.config; do
    case "$(basename "$f")" in
        ApplicationInfoPlugin.dll) ;;
        *) cp "$f" "$RUN/run/bin/" ;;
    esac
done

cd "$RUN/run/bin"
xvfb-run -a nunit-console -nologo -noshadow Dravotix.MVCFramework.Test.dll -xml="$RUN/TestResult.xml"
status=$?

if [ ! -f "$RUN/TestResult.xml" ]; then
    echo "No test results (nunit-console exited with $status)."
    echo "0 passed, 0 failed"
    exit 1
fi
# The root element: <test-results ... total="N" errors="N" failures="N" ...>
head=$(grep -m1 -o '<test-results [^>]*>' "$RUN/TestResult.xml")
attr() { echo "$head" | sed -n "s/.* $1=\"\([0-9]*\)\".*/\1/p"; }
total=$(attr total); errors=$(attr errors); failures=$(attr failures)
if [ -z "$total" ] || [ -z "$errors" ] || [ -z "$failures" ]; then
    echo "Unreadable test results: $RUN/TestResult.xml"
    echo "0 passed, 0 failed"
    exit 1
fi
failed=$((errors + failures))
echo "$((total - failed)) passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$status" -eq 0 ]
