#!/usr/bin/env python3
"""Stand-in for the image-hosting site that the widget logs in and uploads to.

POST /login  (form: email, password)            -> 200 session hash | 403
POST /upload (multipart: hash, album, file...)  -> 200 one line per stored file | 403 | 400
Files land in STORE/<email>/<album number>/<file name>; albums are numbered 1, 2, ...
"""
import argparse, email.parser, email.policy, os, secrets, urllib.parse
from http.server import HTTPServer, BaseHTTPRequestHandler

args = argparse.ArgumentParser()
args.add_argument("--port", type=int, default=8080)
args.add_argument("--store", default="store")
args.add_argument("--user", action="append", default=[], help="EMAIL:PASSWORD")
args = args.parse_args()
users = dict(u.split(":", 1) for u in args.user)
sessions = {}  # hash -> email


def albums(user):
    folder = os.path.join(args.store, user)
    return sorted(int(n) for n in os.listdir(folder)) if os.path.isdir(folder) else []


class Handler(BaseHTTPRequestHandler):
    def answer(self, code, text=""):
        body = text.encode()
        self.send_response(code)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        data = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if self.path == "/login":
            form = urllib.parse.parse_qs(data.decode())
            user, password = form.get("email", [""])[0], form.get("password", [""])[0]
            if not password or users.get(user) != password:
                return self.answer(403)
            session = secrets.token_hex(16)
            sessions[session] = user
            return self.answer(200, session)
        if self.path != "/upload":
            return self.answer(404)
        message = email.parser.BytesParser(policy=email.policy.HTTP).parsebytes(
            b"Content-Type: " + self.headers.get("Content-Type", "").encode() + b"\r\n\r\n" + data)
        fields, files = {}, []
        for part in message.iter_parts() if message.is_multipart() else []:
            if part.get_param("name", header="content-disposition") == "file":
                files.append((os.path.basename(part.get_filename() or ""), part.get_payload(decode=True)))
            else:
                fields[part.get_param("name", header="content-disposition")] = part.get_content().strip()
        user = sessions.get(fields.get("hash"))
        if user is None:
            return self.answer(403)
        if not files:
            return self.answer(400)
        numbers = albums(user)
        number = numbers[-1] if fields.get("album") == "last" and numbers else (numbers[-1] + 1 if numbers else 1)
        folder = os.path.join(args.store, user, str(number))
        os.makedirs(folder, exist_ok=True)
        for name, content in files:
            with open(os.path.join(folder, name), "wb") as f:
                f.write(content)
        self.answer(200, "".join("%s/%d/%s\n" % (user, number, name) for name, _ in files))

    def log_message(self, format, *values):
        print("%s %s" % (self.requestline, values[1] if len(values) > 1 else ""), flush=True)


HTTPServer(("127.0.0.1", args.port), Handler).serve_forever()
