#!/bin/bash
# Stops the test mail servers that start.sh started (by the pids it recorded).
RUN=/tmp/pm-test
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"

if [ -s "$RUN/dovecot-run/master.pid" ]; then
    pid=$(cat "$RUN/dovecot-run/master.pid")
    if kill -0 "$pid" 2>/dev/null; then
        dovecot -c "$HERE/dovecot.conf" stop 2>/dev/null || kill "$pid" 2>/dev/null || true
        for i in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
    fi
    rm -f "$RUN/dovecot-run/master.pid"
fi

if [ -s "$RUN/smtpd.pid" ]; then
    pid=$(cat "$RUN/smtpd.pid")
    if kill -0 "$pid" 2>/dev/null; then
        kill "$pid" 2>/dev/null || true
        for i in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
        kill -9 "$pid" 2>/dev/null || true
    fi
    rm -f "$RUN/smtpd.pid"
fi
exit 0
