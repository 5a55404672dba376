#!/usr/bin/env python3
"""Stand-in for a phone or modem on a serial port (a device that can't be had here).

python3 phone.py PORT [--caller NUMBER]: makes a pseudo-terminal and links PORT (e.g. COM6) to it
in the current directory, because Mono opens a port name as a path. It prints each command it
receives, answers OK, and after AT+CLIP=1, given --caller, reports a call: RING, then
+CLIP: "NUMBER",129 (an empty NUMBER is a withheld one). It removes its link when it ends."""
import argparse
import os
import pty
import re
import signal
import sys
import tty

parser = argparse.ArgumentParser()
parser.add_argument("port")
parser.add_argument("--caller")
args = parser.parse_args()

master, slave = pty.openpty()
tty.setraw(slave)
os.symlink(os.ttyname(slave), args.port)
signal.signal(signal.SIGTERM, lambda signum, frame: sys.exit(0))
try:
    received = b""
    while True:
        received += os.read(master, 1024)
        *lines, received = re.split(rb"[\r\n]", received)
        for command in filter(None, (line.decode().strip() for line in lines)):
            print(f"{args.port} <- {command}", flush=True)
            os.write(master, b"OK\r\n")
            if command == "AT+CLIP=1" and args.caller is not None:
                os.write(master, f'RING\r\n+CLIP: "{args.caller}",129\r\n'.encode())
except KeyboardInterrupt:
    pass
finally:
    os.remove(args.port)
