#!/usr/bin/env bash
# Builds everything and runs the tests under Mono. The tests start the site themselves (start.sh on free
# ports with fresh databases) and drive it over HTTP as a browser would.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Configuracoes.slnx -nologo -v q
PKG=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
set +e
mono "$PKG/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests/Configuracoes.Tests/bin/Configuracoes.Tests.dll -noshadow "$@" | tee /tmp/configuracoes-tests.log
rc=${PIPESTATUS[0]}
set -e
# The plain closing line: "N passed, N failed".
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/configuracoes-tests.log |
  tail -n 1 | awk '{ print "tests: " ($1 - $2 - $3 - $4) " passed, " ($2 + $3) " failed, " $4 " skipped" }'
exit $rc
