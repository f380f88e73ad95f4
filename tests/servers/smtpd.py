#!/usr/bin/python3
"""Test SMTP server for the tests (127.0.0.1 only), over python3-aiosmtpd.

Port 10025: plain, STARTTLS offered. Port 10465: implicit TLS.
AUTH LOGIN, PLAIN and CRAM-MD5 (custom mechanism below): any user with the
password "secret"; mail is also accepted without AUTH. Each accepted message is
delivered, per recipient, into /tmp/pm-mail/<local-part>/Maildir/new/, owned by
the mail user (vmail) so that dovecot can read and delete it.
Usage: smtpd.py CERT KEY
"""
import asyncio
import hmac
import os
import pwd
import secrets
import socket
import ssl
import sys
import time
import itertools

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import SMTP, AuthResult, LoginPassword

# The usual AUTH LOGIN prompts (as most servers send them).
SMTP.AuthLoginUsernameChallenge = "Username:"
SMTP.AuthLoginPasswordChallenge = "Password:"

MAIL_ROOT = "/tmp/pm-mail"
PASSWORD = b"secret"
HOST = "127.0.0.1"
_counter = itertools.count()


def _owner():
    pw = pwd.getpwnam("vmail")
    return pw.pw_uid, pw.pw_gid


def _make_dir(path, uid, gid):
    if not os.path.isdir(path):
        os.makedirs(path, exist_ok=True)
        os.chown(path, uid, gid)


def deliver(local, data):
    uid, gid = _owner()
    home = os.path.join(MAIL_ROOT, local)
    maildir = os.path.join(home, "Maildir")
    _make_dir(MAIL_ROOT, 0, 0)
    _make_dir(home, uid, gid)
    _make_dir(maildir, uid, gid)
    for sub in ("cur", "new", "tmp"):
        _make_dir(os.path.join(maildir, sub), uid, gid)
    now = time.time_ns()
    name = "%d.M%06dP%dQ%d.%s" % (now // 1000000000, (now // 1000) % 1000000, os.getpid(),
                                   next(_counter), socket.gethostname())
    tmp = os.path.join(maildir, "tmp", name)
    with open(tmp, "wb") as f:
        f.write(data)
    os.chown(tmp, uid, gid)
    os.rename(tmp, os.path.join(maildir, "new", name))


def authenticator(server, session, envelope, mechanism, auth_data):
    if isinstance(auth_data, LoginPassword) and auth_data.password == PASSWORD:
        return AuthResult(success=True, auth_data=auth_data)
    return AuthResult(success=False, handled=False)


class Handler:
    async def handle_DATA(self, server, session, envelope):
        data = envelope.original_content or envelope.content
        if isinstance(data, str):
            data = data.encode("utf-8", "surrogateescape")
        for rcpt in envelope.rcpt_tos:
            local = rcpt.split("@", 1)[0].strip("<>")
            if not local or "/" in local or local.startswith("."):
                continue
            deliver(local, data)
        return "250 OK delivered"

    async def auth_CRAM__MD5(self, server, args):
        challenge = "<%s.%d@localhost>" % (secrets.token_hex(8), int(time.time()))
        response = await server.challenge_auth(challenge)
        if not isinstance(response, bytes):
            return AuthResult(success=False)
        try:
            user, digest = response.decode("ascii").rsplit(" ", 1)
        except ValueError:
            return AuthResult(success=False)
        expected = hmac.new(PASSWORD, challenge.encode("ascii"), "md5").hexdigest()
        if hmac.compare_digest(expected, digest.lower()):
            return AuthResult(success=True, auth_data=user)
        return AuthResult(success=False)


def main():
    cert, key = sys.argv[1], sys.argv[2]
    starttls = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
    starttls.load_cert_chain(cert, key)
    implicit = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
    implicit.load_cert_chain(cert, key)
    common = dict(authenticator=authenticator, auth_required=False, auth_require_tls=False,
                  server_hostname="localhost")
    plain = Controller(Handler(), hostname=HOST, port=10025, tls_context=starttls, **common)
    tls = Controller(Handler(), hostname=HOST, port=10465, ssl_context=implicit, **common)
    plain.start()
    tls.start()
    sys.stdout.write("smtpd ready\n")
    sys.stdout.flush()
    try:
        while True:
            time.sleep(3600)
    finally:
        plain.stop()
        tls.stop()


if __name__ == "__main__":
    main()
