#!/bin/sh
# Runs a command in a network namespace of its own that has only loopback, so that the
# discovery multicast never leaves this machine; multicast is routed to lo.
# The program sends discovery only on adapters that Mono reports Up, and Mono reads lo's state
# from sysfs as "unknown" (loopback has no carrier): in this namespace's own mount namespace the
# file reads "up", so that 127.0.0.1 is offered as it is on a machine with a network.
# Usage: unshare -n -m sh stubs/netns.sh <command...>
set -e
mount -t sysfs sysfs /sys
state=$(mktemp)
echo up > "$state"
mount --bind "$state" /sys/class/net/lo/operstate
ip link set lo up
ip link set lo multicast on
ip route add 224.0.0.0/4 dev lo
exec "$@"
