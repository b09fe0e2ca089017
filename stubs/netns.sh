#!/bin/sh
# Runs a command in a network namespace of its own that has only loopback, so that the
# discovery multicast never leaves this machine. Mono reports lo's state as Unknown, and the
# program sends discovery only on adapters that are Up: a veth pair inside the namespace carries
# 127.0.0.1 as an Up adapter (sysfs is mounted anew so that Mono reads the namespace's state),
# and multicast is routed to lo.
# Usage: unshare -n -m sh stubs/netns.sh <command...>
set -e
mount -t sysfs sysfs /sys
ip link set lo up
ip link set lo multicast on
ip link add v0 type veth peer name v1
ip link set v1 up
ip link set v0 up multicast on
ip addr add 127.0.0.1/32 dev v0
ip route add 224.0.0.0/4 dev lo
exec "$@"
