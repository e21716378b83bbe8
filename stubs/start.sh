#!/usr/bin/env bash
# Start command: runs Pronect against the module stand-in, each in its own network namespace,
# joined by a veth pair, so that the program's adapter list holds just the veth adapter and no
# scan leaves this machine. Needs root (ip netns), mono and a display ($DISPLAY).
set -eu
root=$(cd "$(dirname "$0")/.." && pwd)
app=$root/src/bin/Debug/net48/Pronect.exe
standin=$root/stubs/ModuleStandIn/bin/Debug/net48/ModuleStandIn.exe
[ -f "$app" ] && [ -f "$standin" ] || dotnet build "$root/Pronect.slnx"

stop() {
    [ -z "${standin_pid:-}" ] || kill "$standin_pid" 2>/dev/null || true
    ip netns del pronect-app 2>/dev/null || true
    ip netns del pronect-modules 2>/dev/null || true
}
stop
trap stop EXIT

# The program at 192.168.0.1/24; the modules' range 192.168.0.64/26 is local on their side.
ip netns add pronect-app
ip netns add pronect-modules
ip link add veth-app netns pronect-app type veth peer name veth-modules netns pronect-modules
ip -n pronect-app addr add 192.168.0.1/24 dev veth-app
ip -n pronect-modules addr add 192.168.0.2/24 dev veth-modules
ip -n pronect-modules route add local 192.168.0.64/26 dev lo
for ns in pronect-app pronect-modules; do
    ip -n $ns link set lo up
    ip -n $ns link set "veth-${ns#pronect-}" up
done

ip netns exec pronect-modules mono "$standin" \
    "AMGARD ProNet" 00-30-11-00-00-01 192.168.0.100 255.255.255.0 0.0.0.0 \
    "AmgardPro" 00-30-11-00-00-02 192.168.0.101 255.255.255.0 0.0.0.0 \
    "Anybus Module" 00-30-11-00-00-03 192.168.0.102 255.255.255.0 0.0.0.0 &
standin_pid=$!

ip netns exec pronect-app mono "$app"
