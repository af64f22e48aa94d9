#!/bin/bash
# Stand-in for the maker's update server: stops what start.sh RUN_DIR started.
#   stop.sh RUN_DIR
RUN_DIR=$1
[ -f "$RUN_DIR/pids" ] || exit 0
for pid in $(cat "$RUN_DIR/pids"); do
  kill "$pid" 2>/dev/null
done
rm -f "$RUN_DIR/pids"
