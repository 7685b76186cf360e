#!/usr/bin/env python3
"""Stand-in for the AI service's sign-in server, which can't be reached here: an HTTP server on
127.0.0.1:8180 that answers GET /oauth/2.0/token. With grant_type=client_credentials and a
client_id and client_secret it gives a fresh random access_token that lasts 30 days; otherwise a
JSON error body without an access_token."""
import json
import secrets
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit


class Token(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        if url.path != "/oauth/2.0/token":
            status, body = 404, {"error": "not_found"}
        elif query.get("grant_type") != ["client_credentials"]:
            status, body = 400, {"error": "unsupported_grant_type"}
        elif not query.get("client_id") or not query.get("client_secret"):
            status, body = 401, {"error": "invalid_client"}
        else:
            status, body = 200, {"access_token": secrets.token_hex(32), "expires_in": 30 * 24 * 3600}
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


ThreadingHTTPServer(("127.0.0.1", 8180), Token).serve_forever()
