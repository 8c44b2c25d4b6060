#!/usr/bin/env python3
"""Stand-in for a CONEX-AGAP (axes U and V) or CONEX-AGP (one axis) piezo motion controller.

Speaks the controller's ASCII protocol as the command libraries 003/005 use it
(../../../shared/protocol.md): one command per line on standard input, ended by CR LF, and one reply
line per query on standard output, ended by CR LF; set commands get no reply. start.sh puts it
behind a pseudo-terminal so the applets open it as a serial port.

Usage: conex_standin.py agap|agp

A small state machine: controller states (TS), the left/right limits (SL/SR), positions that move
toward their targets over time, jogging (AGAP), homing (AGP), disable (MM), configuration (PW), the
last command error letter (TE, with its text from TB) and the settings (ZT, queries with "?").
"""

import os
import re
import signal
import sys
import time

# Last-command error letters (TE) and their texts (TB).
ERROR_TEXTS = {
    "@": "No error",
    "A": "Unknown command",
    "B": "Wrong controller address",
    "C": "Parameter missing or out of range",
    "D": "Command not allowed now",
    "G": "Target outside the limits",
    "H": "Not allowed while not referenced",
    "I": "Not allowed in configuration",
    "J": "Not allowed while disabled",
    "L": "Not allowed while homing",
    "M": "Not allowed while moving",
}

# TS error bit set when a jog is stopped by a limit (end of run, C2).
ERROR_END_OF_RUN = 0x0020

# Model data: axis letters ("" = no axis letter), travel, speeds, first state, settings.
MODELS = {
    "agap": {
        "type": "CONEX-AGAP",
        "axes": ["U", "V"],
        "travel": 0.75,
        "speed": 1.0,  # units/s for PA/PR
        "jog_speed": 0.5,  # units/s at JA 100
        "start": 0x32,
        "start_position": 0.0,
        # name -> (per axis, integer, default); KY/KZ take an index digit instead of an axis
        "settings": {
            "DB": (True, False, 0.0001),
            "DD": (True, True, 10),
            "KI": (True, True, 0),
            "KP": (True, False, 0.5),
            "XR": (True, False, 0.001),
            "XU": (True, False, 0.0005),
            "ID": (False, False, "AGAP-MIRROR-MOUNT"),
            "LF": (False, False, 1000.0),
            "SA": (False, True, 1),
            "SU": (False, False, 1.0),
        },
        "indexed": {"KY": "123", "KZ": "0123456789"},
    },
    "agp": {
        "type": "CONEX-AGP",
        "axes": [""],
        "travel": 12.5,
        "speed": 5.0,
        "jog_speed": 0.0,
        "start": 0x0A,
        "start_position": 3.2,
        "settings": {
            "DB": (False, False, 0.0005),
            "HT": (False, True, 1),
            "ID": (False, False, "AGP-LINEAR-STAGE"),
            "IF": (False, False, 1.0),
            "KI": (False, False, 0.5),
            "KP": (False, False, 1.0),
            "LF": (False, False, 1500.0),
            "SA": (False, True, 1),
            "SU": (False, False, 1.0),
        },
        "indexed": {},
    },
}

NOT_REFERENCED = (0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10)
READY = (0x32, 0x33, 0x34, 0x35, 0x36)
DISABLED = (0x3C, 0x3D)
CONFIGURATION = 0x14
HOMING = 0x1E
MOVING = 0x28
JOGGING = 0x46

# Queries that are sent without "?".
BARE_QUERIES = ("TB", "TE", "TH", "TP", "TS", "VE", "ZT")
# Commands that take an axis letter on the AGAP.
AXIS_COMMANDS = ("JA", "PA", "PR", "SL", "SR", "TH", "TP")


def number(value):
    """Formats a number the way the controller does: invariant, no exponent, no trailing zeros."""
    if isinstance(value, int):
        return str(value)
    text = ("%.6f" % value).rstrip("0").rstrip(".")
    return "0" if text in ("-0", "") else text


class CommandError(Exception):
    """A command the controller refuses; the letter is what TE reports next."""

    def __init__(self, letter):
        Exception.__init__(self, letter)
        self.letter = letter


class Axis(object):
    """One axis: position, target, limits and the motion in progress."""

    def __init__(self, model):
        self.position = model["start_position"]
        self.target = self.position
        self.left = -model["travel"]
        self.right = model["travel"]
        self.step = 0.0
        self.jog = 0.0
        self.motion = None  # None, "move", "home" or "jog"
        self.end_of_run = False

    def advance(self, dt, speed, jog_speed):
        if self.motion in ("move", "home"):
            distance = self.target - self.position
            if abs(distance) <= speed * dt:
                self.position = self.target
                self.motion = None
            else:
                self.position += speed * dt if distance > 0 else -speed * dt
        elif self.motion == "jog":
            self.position += self.jog / 100.0 * jog_speed * dt
            if self.position <= self.left or self.position >= self.right:
                self.position = min(max(self.position, self.left), self.right)
                self.end_of_run = True
            self.target = self.position

    def stop(self):
        self.motion = None
        self.jog = 0.0
        self.target = self.position


class Controller(object):
    """The controller's state machine, fed one command line at a time."""

    def __init__(self, name):
        self.model = MODELS[name]
        self.axes = dict((letter, Axis(self.model)) for letter in self.model["axes"])
        self.state = self.model["start"]
        self.error = "@"
        self.settings = {}
        for key, (per_axis, _, default) in self.model["settings"].items():
            for letter in (self.model["axes"] if per_axis else [""]):
                self.settings[key + letter] = default
        for key, indexes in self.model["indexed"].items():
            for index in indexes:
                self.settings[key + index] = 0.0
        self.last = time.monotonic()

    # -- time -------------------------------------------------------------------------------

    def tick(self):
        now = time.monotonic()
        dt, self.last = now - self.last, now
        for axis in self.axes.values():
            axis.advance(dt, self.model["speed"], self.model["jog_speed"])
        busy = any(axis.motion for axis in self.axes.values())
        if self.state == MOVING and not busy:
            self.state = 0x33
        elif self.state == HOMING and not busy:
            self.state = 0x32

    def stop_all(self):
        for axis in self.axes.values():
            axis.stop()

    # -- commands ---------------------------------------------------------------------------

    def handle(self, line):
        """Returns the reply line, or None for a set command or a refused one."""
        self.tick()
        match = re.match(r"^(\d*)([A-Z]{2})(.*)$", line.strip().upper())
        if match is None:
            self.error = "A"
            return None
        address, code, rest = match.groups()
        if address not in ("", "1"):
            return None  # another controller's address
        query = rest.endswith("?") or code in BARE_QUERIES
        echo = address + code + (rest[:-1] if rest.endswith("?") else rest)
        try:
            if code == "ZT":
                return self.dump()
            if query:
                return echo + self.query(code, rest.rstrip("?"))
            self.execute(code, rest)
        except CommandError as error:
            self.error = error.letter
        return None

    def axis_of(self, code, rest):
        """Splits the axis letter (AGAP) off the argument."""
        letters = self.model["axes"]
        if letters == [""]:
            return self.axes[""], rest
        if code in AXIS_COMMANDS:
            if rest[:1] in letters and rest[:1] != "":
                return self.axes[rest[0]], rest[1:]
            raise CommandError("C")
        return None, rest

    def query(self, code, rest):
        if code == "TS":
            bits = ERROR_END_OF_RUN if any(a.end_of_run for a in self.axes.values()) else 0
            return "%04X%02X" % (bits, self.state)
        if code == "VE":
            return " %s 1.0.0" % self.model["type"]
        if code == "TE":
            letter, self.error = self.error, "@"
            return letter
        if code == "TB":
            letter = rest if rest else self.error
            if letter not in ERROR_TEXTS:
                raise CommandError("C")
            return ("" if rest else letter) + " " + ERROR_TEXTS[letter]
        if code == "MM":
            return "0" if self.state in DISABLED else "1"
        if code == "PW":
            return "1" if self.state == CONFIGURATION else "0"
        axis, rest = self.axis_of(code, rest)
        if code in ("TP", "TH", "PA", "SL", "SR", "PR", "JA") and rest == "" and axis is not None:
            value = {"TP": axis.position, "TH": axis.target, "PA": axis.target, "SL": axis.left,
                     "SR": axis.right, "PR": axis.step, "JA": axis.jog}[code]
            if code == "JA" and self.model["jog_speed"] == 0:
                raise CommandError("A")
            return number(value)
        if code + rest in self.settings:
            value = self.settings[code + rest]
            return value if isinstance(value, str) else number(value)
        raise CommandError("A")

    def dump(self):
        """ZT: every setting as the command that sets it, on one line."""
        tokens = []
        for key in sorted(self.settings):
            value = self.settings[key]
            tokens.append("1" + key + (value if isinstance(value, str) else number(value)))
        for letter in sorted(self.axes):
            axis = self.axes[letter]
            tokens.append("1SL%s%s" % (letter, number(axis.left)))
            tokens.append("1SR%s%s" % (letter, number(axis.right)))
        return " ".join(tokens)

    def execute(self, code, rest):
        if code == "RS":
            self.stop_all()
            if rest != "##":
                self.state = self.model["start"]
            return
        if code == "ST":
            self.stop(rest)
            return
        if code == "OR" and self.model["jog_speed"] == 0:
            self.home()
            return
        if code in ("PW", "MM"):
            flag = self.parse(rest, integer=True)
            if flag not in (0, 1):
                raise CommandError("C")
            (self.configuration if code == "PW" else self.enable)(flag)
            return
        if code in AXIS_COMMANDS and code not in ("TH", "TP"):
            axis, rest = self.axis_of(code, rest)
            value = self.parse(rest)
            if code == "SL" or code == "SR":
                self.limit(axis, code, value)
            elif code == "JA" and self.model["jog_speed"] != 0:
                self.jog(axis, value)
            elif code in ("PA", "PR"):
                self.move(axis, code, value)
            else:
                raise CommandError("A")
            return
        self.setting(code, rest)

    def parse(self, text, integer=False):
        try:
            value = float(text)
        except ValueError:
            raise CommandError("C")
        if integer:
            if value != int(value):
                raise CommandError("C")
            return int(value)
        return value

    def allow_motion(self):
        if self.state == CONFIGURATION:
            raise CommandError("I")
        if self.state in DISABLED:
            raise CommandError("J")
        if self.state in NOT_REFERENCED:
            raise CommandError("H")
        if self.state == HOMING:
            raise CommandError("L")
        if self.state == JOGGING:
            raise CommandError("M")

    def move(self, axis, code, value):
        self.allow_motion()
        start = axis.target if axis.motion == "move" else axis.position
        target = value if code == "PA" else start + value
        if target < axis.left or target > axis.right:
            raise CommandError("G")
        if code == "PR":
            axis.step = value
        axis.target = target
        axis.motion = "move"
        axis.end_of_run = False
        self.state = MOVING

    def jog(self, axis, value):
        if value < -100 or value > 100:
            raise CommandError("C")
        if value == 0:
            axis.stop()
            if self.state == JOGGING and not any(a.motion for a in self.axes.values()):
                self.state = 0x35
            return
        if self.state == MOVING:
            raise CommandError("M")
        if self.state != JOGGING:
            self.allow_motion()
        axis.jog = value
        axis.motion = "jog"
        axis.end_of_run = False
        self.state = JOGGING

    def home(self):
        if self.state not in NOT_REFERENCED:
            raise CommandError("D")
        axis = self.axes[""]
        axis.target = 0.0
        axis.motion = "home"
        self.state = HOMING

    def stop(self, rest):
        if rest:
            raise CommandError("C")
        before = self.state
        self.stop_all()
        if before == MOVING:
            self.state = 0x33
        elif before == JOGGING:
            self.state = 0x35
        elif before == HOMING:
            self.state = 0x0B

    def enable(self, flag):
        if flag == 0:
            if self.state in DISABLED:
                return
            if self.state in (MOVING, JOGGING):
                self.stop_all()
                self.state = 0x3D
            elif self.state in READY:
                self.state = 0x3C
            else:
                raise CommandError("D")
        elif self.state in DISABLED:
            self.state = 0x34

    def configuration(self, flag):
        if flag == 1:
            if self.state in READY or self.state in NOT_REFERENCED:
                self.state = CONFIGURATION
            elif self.state != CONFIGURATION:
                raise CommandError("D")
        elif self.state == CONFIGURATION:
            self.state = self.model["start"]

    def limit(self, axis, code, value):
        if (code == "SL" and not -self.model["travel"] <= value <= 0) or \
           (code == "SR" and not 0 <= value <= self.model["travel"]):
            raise CommandError("C")
        if code == "SL":
            axis.left = value
        else:
            axis.right = value

    def setting(self, code, rest):
        for key in self.settings:
            if key.startswith(code) and rest.startswith(key[2:]):
                break
        else:
            raise CommandError("A")
        if self.state != CONFIGURATION:
            raise CommandError("D")
        text = rest[len(key) - 2:]
        if isinstance(self.settings[key], str):
            self.settings[key] = text
        else:
            integer = self.model["settings"][code][1] if code in self.model["settings"] else False
            self.settings[key] = self.parse(text, integer)


def main():
    if len(sys.argv) != 2 or sys.argv[1] not in MODELS:
        sys.stderr.write("usage: conex_standin.py agap|agp\n")
        return 2
    signal.signal(signal.SIGTERM, lambda signum, frame: os._exit(0))
    controller = Controller(sys.argv[1])
    pending = b""
    while True:
        data = os.read(0, 4096)
        if not data:
            return 0
        lines = re.split(b"[\r\n]", pending + data)
        pending = lines.pop()
        for line in lines:
            if not line.strip():
                continue
            reply = controller.handle(line.decode("ascii", "replace"))
            if reply is not None:
                os.write(1, (reply + "\r\n").encode("ascii", "replace"))


if __name__ == "__main__":
    sys.exit(main())
