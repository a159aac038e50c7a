#!/usr/bin/env bash
# Starts CDPDriverHealth under Mono on a stand-in for its Windows host: Mono's registry and the
# BelvoFen agent's folder, laid out once in ~/.cdpdriverhealth/<layout> with no driver installed,
# and the stand-in driver installer (belvofen-install-driver/). Delete that folder to start afresh.
#   stubs/start.sh [2.x]            3.x layout (agent with a bin folder), or 2.x (without it)
#   stubs/start.sh --lay-agent DIR  only lays the installers and .inf files into DIR (tests)
set -e
here=$(cd "$(dirname "$0")" && pwd)

# The two installers, and the .inf files with their drivers under x86/ and x64/. Mono finds a
# relative path with a backslash, such as x64\R1VSSFilterInstall.inf, only as a file of that
# literal name, so each .inf also gets a link of that name.
lay_agent() {
  for arch in x86 x64; do
    mkdir -p "$1/$arch"
    cp "$here"/agent/* "$1/$arch/"
    for inf in "$here"/agent/*.inf; do ln -s "$arch/${inf##*/}" "$1/$arch\\${inf##*/}"; done
  done
  for bits in 32 64; do
    install -m 755 "$here/belvofen-install-driver/bin/Debug/net48/belvofen-install-driver.exe" "$1/belvofen-install-driver$bits.exe"
  done
}

if [ "$1" = --lay-agent ]; then lay_agent "$2"; exit; fi

layout=${1:-3.x}
host=$HOME/.cdpdriverhealth/$layout
dotnet build -nologo -v q "$here/../src/CDPDriverHealth.csproj"
dotnet build -nologo -v q "$here/belvofen-install-driver/belvofen-install-driver.csproj"
if [ ! -d "$host" ]; then
  if [ "$layout" = 2.x ]; then lay_agent "$host/agent"; else lay_agent "$host/agent/bin"; fi
  # Mono's registry keeps a key as a folder (lower case) holding values.xml.
  key=$host/registry/LocalMachine/system/currentcontrolset/control/session\ manager/environment
  mkdir -p "$key"
  printf '<values>\n<value name="PROCESSOR_ARCHITECTURE"\ntype="string">%s</value>\n</values>\n' "${PROCESSOR_ARCHITECTURE:-AMD64}" > "$key/values.xml"
  key=$host/registry/LocalMachine/software/microsoft/windows/currentversion/uninstall/belvofenwindowsagent
  mkdir -p "$key"
  printf '<values>\n<value name="InstallLocation"\ntype="string">%s</value>\n</values>\n' "$host/agent" > "$key/values.xml"
fi
export MONO_REGISTRY_PATH=$host/registry MONO_IOMAP=all SystemRoot='C:\WINDOWS'
exec mono "$here/../src/bin/Debug/net48/CDPDriverHealth.exe"
