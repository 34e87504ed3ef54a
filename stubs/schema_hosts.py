#!/usr/bin/env python3
"""Stand-in for the web hosts of the schemas that net-enabled validation imports (ISAN, Coral,
the XML namespace), which no machine here reaches. An HTTP proxy on 127.0.0.1: a request for
.../NAME.xsd, whatever its host, is answered with the program's own copy
CRRManager/src/Resources/Offline_NAME.xsd, anything else with 404. Point the program at it
with http_proxy=http://127.0.0.1:PORT. Usage: schema_hosts.py [PORT] (default 8089)."""
import http.server, os, sys

SCHEMAS = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "CRRManager", "src", "Resources")


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        name = self.path.split("?")[0].rsplit("/", 1)[-1]
        path = os.path.join(SCHEMAS, "Offline_" + name)
        if not name.endswith(".xsd") or not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "application/xml")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8089
    http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
