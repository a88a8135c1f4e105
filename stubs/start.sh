#!/usr/bin/env bash
# Installs what the launcher and its tests need on this machine.
set -euo pipefail

packages=()
command -v mono >/dev/null || packages+=(mono-complete)
command -v xvfb-run >/dev/null || packages+=(xvfb xauth)
if [ ${#packages[@]} -gt 0 ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y "${packages[@]}"
fi
