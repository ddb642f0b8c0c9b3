#!/usr/bin/env python3
"""Stand-in for the JRDB member server (www.jrdb.com/member/), for use on this machine only.

It is not the real server: a plain file server that the program reaches as its HTTP proxy
(http_proxy=http://127.0.0.1:PORT), so the fixed http://www.jrdb.com/member/... addresses in
webConn arrive here with the absolute address in the request line. It asks for Basic
authentication with the ID and password given on its command line and serves, from its data
folder (fixed-width <NAME><yymmdd>.txt files such as KYI240106.txt):
  /member/data/lst/Jrdb.lst              one line JRDB<yymmdd>.lzh per date held, oldest first
  /member/data/<name>/<NAME><yymmdd>.lzh an LZH archive (-lh0-, stored) of <NAME><yymmdd>.txt
  /member/20<yymmdd>/tyokuzen/TYB<yymmdd>.lzh  the same for TYB<yymmdd>.txt (the race-day address)
Usage: python3 stubs/jrdbserver.py --id ID --password PASS [--port 8080] [--data sampledata]
"""
import argparse
import base64
import os
import re
import struct
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit


def crc16(data):
    crc = 0
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def lzh_stored(name, data, mtime):
    """A level-0 LZH archive with one stored (-lh0-) member."""
    t = time.localtime(mtime)
    dostime = ((t.tm_year - 1980) << 25) | (t.tm_mon << 21) | (t.tm_mday << 16) \
        | (t.tm_hour << 11) | (t.tm_min << 5) | (t.tm_sec // 2)
    fname = name.encode("cp932")
    body = b"-lh0-" + struct.pack("<IIIBBB", len(data), len(data), dostime, 0x20, 0, len(fname)) \
        + fname + struct.pack("<H", crc16(data))
    return bytes([len(body), sum(body) & 0xFF]) + body + data + b"\0"


class handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if self.headers.get("Authorization", "") != self.server.auth:
            self.send_response(401)
            self.send_header("WWW-Authenticate", 'Basic realm="member"')
            self.send_header("Content-Length", "0")
            self.end_headers()
            return
        path = urlsplit(self.path).path
        files = os.listdir(self.server.data)
        body = None
        if path == "/member/data/lst/Jrdb.lst":
            dates = sorted({m.group(1) for m in (re.match(r"[A-Za-z]+(\d{6})\.txt$", f) for f in files) if m})
            body = "".join("JRDB%s.lzh\r\n" % d for d in dates).encode()
        else:
            m = re.match(r"/member/data/[^/]+/([A-Za-z]+\d{6})\.lzh$", path) \
                or re.match(r"/member/20\d{6}/tyokuzen/(TYB\d{6})\.lzh$", path)
            txt = {f.upper(): f for f in files}.get(m.group(1).upper() + ".TXT") if m else None
            if txt:
                full = os.path.join(self.server.data, txt)
                with open(full, "rb") as f:
                    body = lzh_stored(m.group(1).upper() + ".txt", f.read(), os.path.getmtime(full))
        if body is None:
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header("Content-Type", "application/octet-stream")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def main():
    ap = argparse.ArgumentParser(description="JRDB member server stand-in")
    ap.add_argument("--id", required=True)
    ap.add_argument("--password", required=True)
    ap.add_argument("--port", type=int, default=8080)
    ap.add_argument("--data", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "sampledata"))
    a = ap.parse_args()
    srv = ThreadingHTTPServer(("127.0.0.1", a.port), handler)
    srv.auth = "Basic " + base64.b64encode(("%s:%s" % (a.id, a.password)).encode()).decode()
    srv.data = a.data
    print("listening on 127.0.0.1:%d" % srv.server_address[1], flush=True)
    srv.serve_forever()


if __name__ == "__main__":
    main()
