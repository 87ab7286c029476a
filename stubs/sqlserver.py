#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, which cannot be had here.

Speaks just enough TDS 7.4 on 127.0.0.1:1433 for Mono's System.Data.SqlClient: pre-login without
encryption, any login, and commands with parameters (RPC sp_executesql). Each statement runs on
SQLite, in a file made afresh at start from src/App_Data/JobPortal.sql and stubs/candidates.sql."""
import datetime, os, socketserver, sqlite3, struct

HERE = os.path.dirname(os.path.abspath(__file__))
DB = "/tmp/jobportal.db"
PORT = 1433
BASE = datetime.datetime(1900, 1, 1)
COLLATION = b"\x09\x04\xd0\x00\x34"  # SQL_Latin1_General_CP1_CI_AS, code page 1252
TYPE_INFO = {int: b"\x26\x04", datetime.datetime: b"\x6f\x08", str: b"\xe7\x40\x1f" + COLLATION}

sqlite3.register_adapter(datetime.datetime, lambda d: d.isoformat(" "))
sqlite3.register_converter("datetime", lambda b: datetime.datetime.fromisoformat(b.decode()))


def b_varchar(text):
    return bytes([len(text)]) + text.encode("utf-16-le")


def done(token, status, count):
    return struct.pack("<BHHQ", token, status, 0, count)


def prelogin():
    options = [(0, bytes([15, 0, 0, 0, 0, 0])), (1, b"\x02"), (2, b"\0"), (3, bytes(4)), (4, b"\0")]
    head, body = b"", b""
    for token, value in options:  # version, encryption NOT_SUP, instance, thread id, MARS
        head += struct.pack(">BHH", token, 5 * len(options) + 1 + len(body), len(value))
        body += value
    return head + b"\xff" + body


def login_ack():
    collation = b"\xe3\x08\x00\x07\x05" + COLLATION + b"\x00"
    ack = b"\x01\x74\x00\x00\x04" + b_varchar("SQLite") + bytes([15, 0, 0, 0])
    return collation + b"\xad" + struct.pack("<H", len(ack)) + ack + done(0xFD, 0, 0)


def read_value(data, pos):
    kind = data[pos]
    if kind in (0xA7, 0xE7):  # BIGVARCHAR, NVARCHAR: max length, collation, then the value's length
        n, = struct.unpack_from("<H", data, pos + 8)
        if n == 0xFFFF:
            return None, pos + 10
        return data[pos + 10:pos + 10 + n].decode("cp1252" if kind == 0xA7 else "utf-16-le"), pos + 10 + n
    n = data[pos + 2]  # INTN, DATETIMN: type length, then value length
    raw, pos = data[pos + 3:pos + 3 + n], pos + 3 + n
    if not n:
        return None, pos
    if kind == 0x26:
        return int.from_bytes(raw, "little", signed=True), pos
    if kind == 0x6F:
        days, ticks = struct.unpack("<iI", raw)
        return BASE + datetime.timedelta(days=days, milliseconds=ticks * 10 / 3), pos
    raise ValueError("parameter type 0x%02x is not taken" % kind)


def read_rpc(data):
    pos, = struct.unpack_from("<I", data)  # skip ALL_HEADERS
    name_length, = struct.unpack_from("<H", data, pos)
    pos += 2 + (2 if name_length == 0xFFFF else 2 * name_length) + 2  # proc id or name, option flags
    values = []
    while pos < len(data):
        n = data[pos]
        name = data[pos + 1:pos + 1 + 2 * n].decode("utf-16-le")
        value, pos = read_value(data, pos + 2 + 2 * n)  # after the name and the status flags
        values.append((name, value))
    return values[0][1], {name.lstrip("@"): value for name, value in values[2:]}


def encode(value, kind):
    if kind is int:
        return b"\x00" if value is None else b"\x04" + struct.pack("<i", value)
    if kind is datetime.datetime:
        if value is None:
            return b"\x00"
        delta = value - BASE
        return b"\x08" + struct.pack("<iI", delta.days, round((delta.seconds + delta.microseconds / 1e6) * 300))
    if value is None:
        return b"\xff\xff"
    text = str(value).encode("utf-16-le")
    return struct.pack("<H", len(text)) + text


def error(message):
    body = struct.pack("<iBBH", 50000, 1, 16, len(message)) + message.encode("utf-16-le")
    body += b_varchar("sqlite") + b_varchar("") + struct.pack("<i", 1)
    return b"\xaa" + struct.pack("<H", len(body)) + body


def execute(db, sql, params):
    try:
        cursor = db.execute(sql, params)
        rows = cursor.fetchall()
    except sqlite3.Error as e:
        return error(str(e)) + done(0xFE, 0x02, 0)
    if not cursor.description:
        return done(0xFE, 0x10, cursor.rowcount)
    kinds = [next((type(row[i]) for row in rows if row[i] is not None), str) for i in range(len(cursor.description))]
    out = b"\x81" + struct.pack("<H", len(kinds))
    for column, kind in zip(cursor.description, kinds):
        out += struct.pack("<IH", 0, 1) + TYPE_INFO[kind] + b_varchar(column[0])
    for row in rows:
        out += b"\xd1" + b"".join(encode(value, kind) for value, kind in zip(row, kinds))
    return out + done(0xFE, 0x10, len(rows))


class Connection(socketserver.StreamRequestHandler):
    def receive(self):
        data = b""
        while True:
            head = self.rfile.read(8)
            if len(head) < 8:
                return None, None
            kind, status, length = struct.unpack(">BBH", head[:4])
            data += self.rfile.read(length - 8)
            if status & 1:
                return kind, data

    def send(self, payload):
        for number, start in enumerate(range(0, len(payload), 4088)):
            chunk = payload[start:start + 4088]
            last = start + 4088 >= len(payload)
            self.wfile.write(struct.pack(">BBHHBB", 4, last, len(chunk) + 8, 0, (number + 1) % 256, 0) + chunk)
        self.wfile.flush()

    def handle(self):
        db = sqlite3.connect(DB, isolation_level=None, detect_types=sqlite3.PARSE_DECLTYPES)
        try:
            while True:
                kind, data = self.receive()
                if kind is None:
                    break
                if kind == 0x12:
                    self.send(prelogin())
                elif kind == 0x10:
                    self.send(login_ack())
                elif kind == 0x03:
                    self.send(execute(db, *read_rpc(data)))
        finally:
            db.close()


if __name__ == "__main__":
    if os.path.exists(DB):
        os.remove(DB)
    with sqlite3.connect(DB) as db:
        for script in (os.path.join(HERE, "..", "src", "App_Data", "JobPortal.sql"), os.path.join(HERE, "candidates.sql")):
            with open(script) as f:
                db.executescript(f.read())
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer(("127.0.0.1", PORT), Connection)
    server.daemon_threads = True
    server.serve_forever()
