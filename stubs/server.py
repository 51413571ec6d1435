#!/usr/bin/env python3
"""Stand-in for the management server, which is also the product's licence server.

It serves 127.0.0.1 at the port given as its argument. HEAD answers 200 (the connection check).
As a licence server it always refuses, in the replies ZalveNix reads: licensechk "false",
regmailpwchk "not_trial" for a trial (no key) and "false" for a key, register 402 Payment Required,
checkexpiration "nodata".
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs


class Handler(BaseHTTPRequestHandler):
    def do_HEAD(self):
        self.send_response(200)
        self.end_headers()

    def do_POST(self):
        form = parse_qs(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode())
        if self.path == "/agent/licensechk":
            self.reply(200, "false")
        elif self.path == "/agent/regmailpwchk":
            self.reply(200, "false" if form.get("license_key") else "not_trial")
        elif self.path == "/agent/register":
            self.reply(402, "")
        elif self.path == "/agent/checkexpiration":
            self.reply(200, "nodata")
        else:
            self.reply(404, "")

    def reply(self, code, text):
        body = ('<?xml version="1.0" encoding="UTF-8"?><result>%s</result>' % text).encode()
        self.send_response(code)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
