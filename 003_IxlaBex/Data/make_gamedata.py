#!/usr/bin/env python3
"""Writes GameData_Client.bytes from its readable form GameData_Client.txt (both in this folder).

The binary is what fcDataLoader.LoadBinary reads, little-endian:
  int32 version, int32 sheet count, then per sheet: str name, int32 column count, then per column:
  str name, int32 type (1 int, 2 string, 3 float, 4 bool, 5 stringTrans), int32 value count and the
  values (int32, str, float32, 1-byte bool, str). str is an int32 character count and UTF-16LE text.

Usage: python3 make_gamedata.py [input.txt [output.bytes]]
"""
import os
import struct
import sys

TYPES = {"int": 1, "string": 2, "float": 3, "bool": 4, "stringTrans": 5}


def pack_str(text):
    data = text.encode("utf-16-le")
    return struct.pack("<i", len(data) // 2) + data


def pack_value(type_id, cell, where):
    if type_id == 1:
        return struct.pack("<i", int(cell))
    if type_id == 3:
        return struct.pack("<f", float(cell))
    if type_id == 4:
        if cell not in ("true", "false"):
            raise ValueError("%s: bool cell must be true or false, not %r" % (where, cell))
        return struct.pack("<?", cell == "true")
    return pack_str(cell)


def read_text(path):
    version = None
    sheets = []  # (name, [(column, type_id)], [rows])
    with open(path, encoding="utf-8") as f:
        for number, line in enumerate(f, 1):
            line = line.rstrip("\r\n")
            if not line.strip() or line.startswith("#"):
                continue
            where = "%s:%d" % (path, number)
            if line.startswith("version\t"):
                version = int(line.split("\t")[1])
            elif line.startswith("[") and line.endswith("]"):
                sheets.append((line[1:-1], None, []))
            elif not sheets:
                raise ValueError("%s: row outside a sheet" % where)
            elif sheets[-1][1] is None:
                columns = []
                for spec in line.split("\t"):
                    name, _, type_name = spec.partition(":")
                    if type_name not in TYPES:
                        raise ValueError("%s: unknown type in %r" % (where, spec))
                    columns.append((name, TYPES[type_name]))
                sheets[-1] = (sheets[-1][0], columns, sheets[-1][2])
            else:
                cells = line.split("\t")
                if len(cells) != len(sheets[-1][1]):
                    raise ValueError("%s: %d cells, sheet %s has %d columns"
                                     % (where, len(cells), sheets[-1][0], len(sheets[-1][1])))
                sheets[-1][2].append((where, cells))
    if version is None:
        raise ValueError("%s: no version line" % path)
    return version, sheets


def write_binary(version, sheets, path):
    out = [struct.pack("<ii", version, len(sheets))]
    for name, columns, rows in sheets:
        out.append(pack_str(name))
        out.append(struct.pack("<i", len(columns)))
        for index, (column, type_id) in enumerate(columns):
            out.append(pack_str(column))
            out.append(struct.pack("<ii", type_id, len(rows)))
            for where, cells in rows:
                out.append(pack_value(type_id, cells[index], where))
    with open(path, "wb") as f:
        f.write(b"".join(out))


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    source = sys.argv[1] if len(sys.argv) > 1 else os.path.join(here, "GameData_Client.txt")
    target = sys.argv[2] if len(sys.argv) > 2 else os.path.join(here, "GameData_Client.bytes")
    version, sheets = read_text(source)
    write_binary(version, sheets, target)
    print("%s: version %d, %d sheets" % (target, version, len(sheets)))


if __name__ == "__main__":
    main()
