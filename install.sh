#!/usr/bin/env bash
# Installs what a fresh Debian machine needs to build, start and test Configuracoes:
# Mono (runtime, System.Web, xsd), the FastCGI host, nginx, sqlite3; then restores the NuGet packages.
set -euo pipefail
cd "$(dirname "$0")"
export DEBIAN_FRONTEND=noninteractive
need=""
for p in mono-complete mono-fastcgi-server4 nginx-light sqlite3; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -qq
  apt-get install -y -qq $need >/dev/null
fi
dotnet restore Configuracoes.slnx >/dev/null
