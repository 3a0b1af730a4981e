#!/usr/bin/env python3
"""Stand-in for SQL Server (none can be had here), for this project's start and tests.

Usage: sqlserver.py SCHEMA.sql PORT
Runs SCHEMA.sql (batches split by `go` lines), then listens on 127.0.0.1:PORT and speaks just the TDS 7.4
that Mono's SqlClient uses for the DAL's calls: PRELOGIN (no encryption), LOGIN7, SQLBatch, and RPC to
sp_executesql or to a stored procedure by name. Every statement goes to one in-memory sqlite3 database
shared by all connections; `create procedure` is kept here and its body, one statement a line, runs with
the call's parameters. Text is exchanged in Chinese_PRC_CI_AS (code page 936).
"""
import datetime
import re
import socket
import sqlite3
import struct
import sys
import threading

db = sqlite3.connect(':memory:', check_same_thread=False, isolation_level=None,
                     detect_types=sqlite3.PARSE_DECLTYPES)
db.create_function('getdate', 0, lambda: datetime.datetime.now().isoformat(' '))
sqlite3.register_converter('datetime', lambda b: datetime.datetime.fromisoformat(b.decode()))
lock = threading.Lock()
procs = {}
COLLATION = struct.pack('<IB', 0x00D00804, 0)  # LCID 0x0804, case-insensitive, kana and width insensitive
EPOCH = datetime.datetime(1900, 1, 1)
SP_EXECUTESQL = 10


def token(kind, body):
    return bytes([kind]) + struct.pack('<H', len(body)) + body


def done(status, curcmd, count):
    return struct.pack('<BHHQ', 0xFD, status, curcmd, count)


def bvarchar(text):
    return bytes([len(text)]) + text.encode('utf-16-le')


def column(value):
    """TYPE_INFO and a ROW value encoder for a column whose first non-null value is value."""
    if isinstance(value, int):
        return b'\x26\x04', lambda v: b'\x00' if v is None else b'\x04' + struct.pack('<i', v)
    if isinstance(value, datetime.datetime):
        def encode(v):
            if v is None:
                return b'\x00'
            d = v - EPOCH
            return b'\x08' + struct.pack('<iI', d.days, round((d.seconds + d.microseconds / 1e6) * 300))
        return b'\x6f\x08', encode

    def text(v):
        if v is None:
            return b'\xff\xff'
        raw = str(v).encode('utf-16-le')
        return struct.pack('<H', len(raw)) + raw
    return b'\xe7\x40\x1f' + COLLATION, text


def run(sql, params):
    """Runs one T-SQL batch of one statement (or a create procedure) and returns its tokens."""
    proc = re.match(r'\s*create\s+proc(?:edure)?\s+(\w+).*?\bas\b(.*)', sql, re.I | re.S)
    if proc:
        procs[proc.group(1).lower()] = [s for s in proc.group(2).splitlines() if s.strip()]
        return b''
    sql = re.sub(r'\bint\s+identity\s+primary\s+key\b', 'integer primary key autoincrement', sql, flags=re.I)
    with lock:
        cur = db.execute(sql, params)
        rows = cur.fetchall()
    if not cur.description:
        return done(0x11 if cur.rowcount >= 0 else 1, 0, max(cur.rowcount, 0))
    columns = [column(next((r[i] for r in rows if r[i] is not None), '')) for i in range(len(cur.description))]
    out = b'\x81' + struct.pack('<H', len(columns))
    for (typeinfo, _), d in zip(columns, cur.description):
        out += struct.pack('<IH', 0, 1) + typeinfo + bvarchar(d[0])
    for r in rows:
        out += b'\xd1' + b''.join(encode(v) for (_, encode), v in zip(columns, r))
    return out + done(0x11, 0xC1, len(rows))


def param(data, p):
    """Reads one RPC parameter value of type INTN, BIGVARCHAR, NVARCHAR, TEXT or NTEXT at p."""
    kind = data[p]
    if kind == 0x26:
        size = data[p + 2]
        return p + 3 + size, int.from_bytes(data[p + 3:p + 3 + size], 'little', signed=True) if size else None
    if kind in (0xA7, 0xE7):
        p += 10
        size, = struct.unpack_from('<H', data, p - 2)
        null = size == 0xFFFF
    elif kind in (0x23, 0x63):
        p += 14
        size, = struct.unpack_from('<i', data, p - 4)
        null = size == -1
    else:
        raise ValueError('parameter type 0x%02x is not served' % kind)
    if null:
        return p, None
    return p + size, data[p:p + size].decode('utf-16-le' if kind in (0xE7, 0x63) else 'gbk')


def rpc(data):
    p = 2
    size, = struct.unpack_from('<H', data, 0)
    if size == 0xFFFF:
        name, = struct.unpack_from('<H', data, 2)
        p = 4
    else:
        name = data[2:2 + 2 * size].decode('utf-16-le').lower()
        p += 2 * size
    p += 2
    values = []
    while p < len(data):
        size = data[p]
        key = data[p + 1:p + 1 + 2 * size].decode('utf-16-le')
        p, value = param(data, p + 2 + 2 * size)
        values.append((key.lstrip('@'), value))
    if name == SP_EXECUTESQL:
        return [values[0][1]], dict(values[2:])
    return procs[name], dict(values)


def reply(kind, data):
    if kind == 0x12:  # PRELOGIN: VERSION, ENCRYPTION = NOT_SUP
        return b'\x00\x00\x0b\x00\x06\x01\x00\x11\x00\x01\xff\x10\x00\x00\x00\x00\x00\x02'
    if kind == 0x10:  # LOGIN7
        return (token(0xE3, b'\x07\x05' + COLLATION + b'\x00')
                + token(0xAD, b'\x01\x74\x00\x00\x04' + bvarchar('sqlserver.py') + b'\x01\x00\x00\x00')
                + done(0, 0, 0))
    if kind == 0x06:  # attention
        return done(0x20, 0, 0)
    headers, = struct.unpack_from('<I', data, 0)
    out = b''
    try:
        if kind == 0x01:
            statements, params = [data[headers:].decode('utf-16-le')], {}
        else:
            statements, params = rpc(data[headers:])
        for sql in statements:
            out += run(sql, params)
        return out + done(0, 0, 0)
    except Exception as e:
        text = str(e).encode('utf-16-le')
        body = struct.pack('<iBBH', 50000, 1, 16, len(text) // 2) + text + b'\x00\x00' + struct.pack('<i', 0)
        return out + token(0xAA, body) + done(2, 0, 0)


def serve(conn):
    stream = conn.makefile('rb')
    with conn:
        while True:
            kind, data = None, b''
            while True:
                header = stream.read(8)
                if len(header) < 8:
                    return
                kind, status, length = struct.unpack_from('>BBH', header)
                data += stream.read(length - 8)
                if status & 1:
                    break
            tokens = reply(kind, data)
            packets = b''
            for number, at in enumerate(range(0, max(len(tokens), 1), 4088)):
                chunk = tokens[at:at + 4088]
                last = at + 4088 >= len(tokens)
                packets += struct.pack('>BBHHBB', 4, last, len(chunk) + 8, 0, (number + 1) % 256, 0) + chunk
            conn.sendall(packets)


def main():
    with open(sys.argv[1], encoding='utf-8') as schema:
        for batch in re.split(r'(?im)^\s*go\s*$', schema.read()):
            if batch.strip():
                run(batch, {})
    server = socket.create_server(('127.0.0.1', int(sys.argv[2])))
    while True:
        conn, _ = server.accept()
        threading.Thread(target=serve, args=(conn,), daemon=True).start()


if __name__ == '__main__':
    main()
