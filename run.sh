#!/usr/bin/env bash
# ./run.sh test | unregister | app  (see README.md)
set -euo pipefail
cd "$(dirname "$0")"
[ "$(id -u)" = 0 ] && sudo= || sudo=sudo
export MONO_IOMAP=all

if ! (command -v mono && command -v xvfb-run && command -v xauth && command -v mariadbd) >/dev/null; then
    $sudo apt-get update
    $sudo env DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb xauth mariadb-server
fi

# MariaDB on 127.0.0.1:3306, with a data folder of its own when none answers there.
dados=$PWD/.mariadb
if ! mariadb-admin -h 127.0.0.1 -P 3306 ping >/dev/null 2>&1; then
    [ -d "$dados/mysql" ] || mariadb-install-db --no-defaults --datadir="$dados" --user="$(whoami)" >/dev/null
    mariadbd --no-defaults --datadir="$dados" --socket="$dados/sock" --bind-address=127.0.0.1 --port=3306 --user="$(whoami)" >"$dados.log" 2>&1 &
    until mariadb-admin -h 127.0.0.1 -P 3306 ping >/dev/null 2>&1; do sleep 1; done
fi
if [ -S "$dados/sock" ]; then mariadb --socket="$dados/sock"; else $sudo mariadb; fi < database/printertux.sql

case "${1:-}" in
test)
    dotnet build tests/Tests.csproj
    export MONO_REGISTRY_PATH=$(mktemp -d)
    timeout 1200 xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll -parallel none ;;
unregister)
    dotnet build UnregisterApplication
    mono UnregisterApplication/bin/Debug/net48/UnregisterApplication.exe ;;
app)
    dotnet build PrinterTuxAtendimento
    mono PrinterTuxAtendimento/bin/Debug/net48/PrinterTuxAtendimento.exe ;;
*)
    echo "uso: $0 test | unregister | app" >&2; exit 2 ;;
esac
