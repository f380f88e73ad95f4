#!/bin/bash
# Starts the test mail servers on 127.0.0.1 (idempotent: stops earlier instances first).
#   dovecot: POP3 10110 (STLS), POP3S 10995, IMAP 10143 (STARTTLS), IMAPS 10993
#   aiosmtpd: SMTP 10025 (STARTTLS offered), SMTPS 10465
# Any user name with the password "secret"; mail in /tmp/pm-mail/<user>/Maildir (owner vmail).
# Runtime files (certificate, pids, logs) in /tmp/pm-test. Runs as root.
set -e
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
RUN=/tmp/pm-test
MAIL=/tmp/pm-mail

if [ "$(id -u)" != "0" ]; then
    echo "start.sh: run as root" >&2
    exit 1
fi

# --- stop earlier instances (only the ones this script started, by their pid) ---
bash "$HERE/stop.sh"

# --- users ---
getent group vmail >/dev/null || groupadd --system vmail
getent passwd vmail >/dev/null || useradd --system -g vmail -d "$MAIL" -M -s /usr/sbin/nologin vmail
getent group dovecot >/dev/null || groupadd --system dovecot
getent passwd dovecot >/dev/null || useradd --system -g dovecot -d /usr/lib/dovecot -M -s /usr/sbin/nologin dovecot
getent group dovenull >/dev/null || groupadd --system dovenull
getent passwd dovenull >/dev/null || useradd --system -g dovenull -d /nonexistent -M -s /usr/sbin/nologin dovenull

# --- folders ---
mkdir -p "$RUN" "$MAIL"
chmod 0755 "$RUN"
chown vmail:vmail "$MAIL"
chmod 0755 "$MAIL"

# --- self-signed certificate (CN localhost; SAN localhost and 127.0.0.1, the latter also as a
#     DNS name because Mono's host name check does not read IP entries) ---
if [ ! -s "$RUN/cert.pem" ] || [ ! -s "$RUN/key.pem" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 \
        -keyout "$RUN/key.pem" -out "$RUN/cert.pem" \
        -subj "/CN=pm-test localhost" \
        -addext "subjectAltName=DNS:localhost,DNS:127.0.0.1,IP:127.0.0.1" >/dev/null 2>&1
    chmod 0600 "$RUN/key.pem"
    chmod 0644 "$RUN/cert.pem"
fi
# Trust it for Mono programs of this user (the program's default certificate check), in Mono's
# per-user store (hashed directory, one file named by the subject hash; a new certificate
# replaces the old one).
MONO_TRUST="${HOME:-/root}/.config/.mono/new-certs/Trust"
mkdir -p "$MONO_TRUST"
cp "$RUN/cert.pem" "$MONO_TRUST/$(openssl x509 -in "$RUN/cert.pem" -noout -subject_hash).0"

# --- dovecot ---
mkdir -p "$RUN/dovecot-run" "$RUN/dovecot-state"
: > "$RUN/dovecot.log"
dovecot -c "$HERE/dovecot.conf"

# --- SMTP (aiosmtpd) ---
setsid /usr/bin/python3 "$HERE/smtpd.py" "$RUN/cert.pem" "$RUN/key.pem" \
    > "$RUN/smtpd.log" 2>&1 < /dev/null &
echo $! > "$RUN/smtpd.pid"

# --- wait until every port answers ---
for port in 10110 10995 10143 10993 10025 10465; do
    ok=0
    for i in $(seq 1 150); do
        if (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; then ok=1; break; fi
        sleep 0.2
    done
    if [ "$ok" != "1" ]; then
        echo "start.sh: port $port does not answer; see $RUN/dovecot.log and $RUN/smtpd.log" >&2
        exit 1
    fi
done
echo "test mail servers are up on 127.0.0.1 (pop3 10110/10995, imap 10143/10993, smtp 10025/10465)"
