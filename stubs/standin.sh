#!/bin/sh
# Stand-in for the outside programs that the setup runs (the setup program, the service control
# tool, the program being set up) and for the help viewer: it prints its name and arguments and
# exits 0.
echo "$0 $*"
exit 0
