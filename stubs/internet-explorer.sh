#!/usr/bin/env bash
# Stand-in for an installed Internet Explorer (a host program this machine lacks): it writes into Mono's
# registry store the HKLM entries that an IE install leaves and that IEPelbetor reads, the string values
# SOFTWARE\Microsoft\Internet Explorer\Version (first argument) and, from IE 10 on, svcVersion (second
# argument; with no arguments 9.11.9600.0 and 11.0.9600.0, as IE 11 writes them), and the empty key
# SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl.
set -euo pipefail
[ $# -gt 0 ] || set -- 9.11.9600.0 11.0.9600.0
ie="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/microsoft/internet explorer"
mkdir -p "$ie/main/featurecontrol"
svc="${2:+<value name=\"svcVersion\" type=\"string\">$2</value>}"
printf '<values><value name="Version" type="string">%s</value>%s</values>\n' "$1" "$svc" > "$ie/values.xml"
