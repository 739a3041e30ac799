#!/usr/bin/env bash
# Stand-in for an installed Internet Explorer (a host program this machine lacks): it writes into Mono's
# registry store the HKLM entries that an IE install leaves and that IEPelbetor reads, the string value
# SOFTWARE\Microsoft\Internet Explorer\Version (first argument; by default 9.11.9600.0, as IE 11 writes it)
# and the empty key SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl.
set -euo pipefail
ie="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/microsoft/internet explorer"
mkdir -p "$ie/main/featurecontrol"
printf '<values><value name="Version" type="string">%s</value></values>\n' "${1:-9.11.9600.0}" > "$ie/values.xml"
