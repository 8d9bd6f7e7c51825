#!/usr/bin/env python3
# Stand-in for the game's notice server, which is not rebuilt here. It answers GET
# /api/gameNotice.php on 127.0.0.1 with the reply kept in notice.json beside this file, also when the
# request line holds an absolute address, so a run with http_proxy pointing here reaches it with no
# change to the game's address. Usage: server.py [port], 8765 by default.
import http.server, os, sys, urllib.parse

REPLY = os.path.join(os.path.dirname(os.path.abspath(__file__)), "notice.json")


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        if urllib.parse.urlsplit(self.path).path != "/api/gameNotice.php":
            self.send_error(404)
            return
        with open(REPLY, "rb") as f:
            body = f.read().strip()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
http.server.HTTPServer(("127.0.0.1", port), Handler).serve_forever()
