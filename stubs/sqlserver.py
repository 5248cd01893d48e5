#!/usr/bin/env python3
"""Stands in for SQL Server: speaks TDS on 127.0.0.1:PORT and runs each statement on SQLite.
python3 stubs/sqlserver.py PORT FOLDER; database NAME is FOLDER/NAME.db; any login is taken."""
import os, socketserver, sqlite3, struct, sys

COLLATION = b'\x09\x04\xd0\x00\x34'


def text(value):
    return bytes([len(value)]) + value.encode('utf-16-le')


def done(status=0, count=0, command=0):
    return struct.pack('<BHHQ', 0xFD, status, command, count)


def error(number, message, level=16):
    body = struct.pack('<iBBH', number, 1, level, len(message)) + message.encode('utf-16-le')
    body += text('') + text('') + struct.pack('<i', 1)
    return struct.pack('<BH', 0xAA, len(body)) + body + done(0x02)


def results(cursor):
    rows = cursor.fetchall()
    if cursor.description is None:
        return done(0x10, max(cursor.rowcount, 0))
    ints = [all(type(row[i]) is int for row in rows if row[i] is not None) for i in range(len(cursor.description))]
    reply = struct.pack('<BH', 0x81, len(ints))
    for column, integer in zip(cursor.description, ints):
        reply += struct.pack('<IH', 0, 1) + (b'\x26\x08' if integer else b'\xe7\x40\x1f' + COLLATION) + text(column[0])
    for row in rows:
        reply += b'\xd1'
        for value, integer in zip(row, ints):
            if integer:
                reply += b'\x00' if value is None else struct.pack('<Bq', 8, value)
            elif value is None:
                reply += b'\xff\xff'
            else:
                data = str(value).encode('utf-16-le')
                reply += struct.pack('<H', len(data)) + data
    return reply + done(0x10, len(rows), 0xC1)


def executesql(data):
    # sp_executesql: 0xFFFF, procedure id, flags, then the statement, its declarations and the values
    position, names, values = 6, [], []
    while position < len(data):
        length = data[position]
        names.append(data[position + 1:position + 1 + 2 * length].decode('utf-16-le'))
        position += 2 + 2 * length
        if data[position] == 0xE7:
            length = struct.unpack_from('<H', data, position + 8)[0]
            position += 10
            values.append(None if length == 0xFFFF else data[position:position + length].decode('utf-16-le'))
            position += 0 if length == 0xFFFF else length
        elif data[position] == 0x26:
            length = data[position + 2]
            values.append(int.from_bytes(data[position + 3:position + 3 + length], 'little', signed=True) if length else None)
            position += 3 + length
        else:
            raise sqlite3.Error('unsupported parameter type %d' % data[position])
    return values[0], {name.lstrip('@'): value for name, value in zip(names[2:], values[2:])}


class Session(socketserver.BaseRequestHandler):
    def receive(self, size):
        data = b''
        while len(data) < size:
            part = self.request.recv(size - len(data))
            if not part:
                raise EOFError
            data += part
        return data

    def message(self):
        data = b''
        while True:
            kind, status, length = struct.unpack('>BBH', self.receive(8)[:4])
            data += self.receive(length - 8)
            if status & 1:
                return kind, data

    def send(self, data):
        for start in range(0, len(data), 4088):
            part = data[start:start + 4088]
            self.request.sendall(struct.pack('>BBHI', 4, start + 4088 >= len(data), len(part) + 8, 0) + part)

    def handle(self):
        try:
            while True:
                kind, data = self.message()
                if kind == 0x12:
                    self.send(bytes([0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2]))
                elif kind == 0x10:
                    offset, length = struct.unpack_from('<HH', data, 68)
                    name = data[offset:offset + 2 * length].decode('utf-16-le')
                    path = os.path.join(sys.argv[2], name + '.db')
                    if not os.path.exists(path):
                        return self.send(error(4060, 'Cannot open database "%s" requested by the login. The login failed.' % name, 11))
                    database = sqlite3.connect(path)
                    ack = b'\x01' + struct.pack('>I', 0x74000004) + text('SQL Server stand-in') + bytes([15, 0, 0, 0])
                    self.send(b'\xe3\x08\x00\x07\x05' + COLLATION + b'\x00' + struct.pack('<BH', 0xAD, len(ack)) + ack + done())
                elif kind in (0x01, 0x03):
                    data = data[struct.unpack_from('<I', data)[0]:]
                    try:
                        sql, parameters = (data.decode('utf-16-le'), {}) if kind == 0x01 else executesql(data)
                        reply = results(database.execute(sql, parameters))
                        database.commit()
                    except sqlite3.Error as failure:
                        reply = error(50000, str(failure))
                    self.send(reply)
        except EOFError:
            pass


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[1])), Session).serve_forever()
