#!/usr/bin/env python3
"""Stand-in for the product's download site (http://www.wellafen.example), for the update check.

Serves on 127.0.0.1 as an HTTP proxy would be asked: the program's proxy settings (UseProxy,
ProxyServer=127.0.0.1, ProxyPort=<port>) point at it, and every request is answered here,
whatever host it names.
  .../downloads                 page linking RennoVik.v0.9.0.0.zip and RennoVik.v<VERSION>.zip
  .../RennoVik.vA.B.C.D.zip     zip holding RennoVik.vA.B.C.D.exe, the installer stand-in
                                (installer.cs beside this file, built with mcs), which records
                                that it ran in "<its path>.ran"
Usage: python3 server.py [PORT [VERSION [SECONDS]]]  (PORT 0 = a free port below 32768, as
ProxyPort is a short; VERSION 9.0.0.0; stops after SECONDS, default: never). Prints the port on
its first line.
"""
import http.server, io, os, random, re, subprocess, sys, tempfile, threading, zipfile

HERE = os.path.dirname(os.path.abspath(__file__))
port = int(sys.argv[1]) if len(sys.argv) > 1 else 0
version = sys.argv[2] if len(sys.argv) > 2 else "9.0.0.0"


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        path = self.path.split("?")[0]
        m = re.search(r"(RennoVik\.v[\d.]+\d)\.zip$", path)
        if path.endswith("/downloads"):
            body = ("<html><body><h1>Downloads</h1>"
                    '<a href="/downloads/RennoVik.v0.9.0.0.zip">RennoVik 0.9.0.0</a><br>'
                    '<a href="/downloads/RennoVik.v%s.zip">RennoVik %s</a></body></html>' % (version, version)).encode()
            self.reply("text/html; charset=utf-8", body)
        elif m:
            buf = io.BytesIO()
            with tempfile.TemporaryDirectory() as tmp, zipfile.ZipFile(buf, "w", zipfile.ZIP_DEFLATED) as z:
                exe = os.path.join(tmp, "installer.exe")
                subprocess.run(["mcs", "-nologo", "-out:" + exe, os.path.join(HERE, "installer.cs")], check=True)
                z.write(exe, m.group(1) + ".exe")
            self.reply("application/zip", buf.getvalue())
        else:
            self.send_error(404)

    def reply(self, content_type, body):
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


while True:
    try:
        server = http.server.ThreadingHTTPServer(("127.0.0.1", port or random.randrange(20000, 32768)), Handler)
        break
    except OSError:
        if port:
            raise
print(server.server_address[1], flush=True)
if len(sys.argv) > 3:
    threading.Timer(float(sys.argv[3]), server.shutdown).start()
server.serve_forever()
