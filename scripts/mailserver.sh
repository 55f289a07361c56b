#!/bin/bash
# Local mail server for PlanBridge runs and tests (Debian packages exim4-daemon-light + dovecot-pop3d).
#   SMTP  127.0.0.1:2525  exim4, AUTH PLAIN and LOGIN, no TLS; a login is needed to send
#   POP3  127.0.0.1:1110  dovecot, plain-text login, no TLS
#   Mailbox: user planbridge, password planbridge, address planbridge@localhost (any domain);
#   POP3 serves it, and it holds only mail to planbridge@...
#   Mailbox files (Maildir): /var/mail/planbridge/new (unread), /var/mail/planbridge/cur (read by POP3)
#   Mail to any other address is kept in a Maildir of its own: /var/mail/outbox/<address>/new
#   Config and credentials: /etc/planbridge-mail/; logs: /var/log/exim4/planbridge-mainlog, /var/log/planbridge-dovecot.log
# Run as root: bash scripts/mailserver.sh  (installs what is missing, (re)starts both daemons, waits for the ports).
set -e
CONF=/etc/planbridge-mail MAILDIR=/var/mail/planbridge OUTBOX=/var/mail/outbox
dpkg -s exim4-daemon-light dovecot-pop3d >/dev/null 2>&1 || {
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q --no-install-recommends exim4-daemon-light dovecot-pop3d
}
id planbridge >/dev/null 2>&1 || useradd -M -d $MAILDIR -s /usr/sbin/nologin planbridge
install -d -m 755 $CONF
install -d -o planbridge -g planbridge -m 700 $MAILDIR
install -d -o planbridge -g planbridge -m 755 $OUTBOX
install -d -o Debian-exim -g Debian-exim /run/exim4
echo 'planbridge:planbridge' > $CONF/passwd
cat > $CONF/exim.conf <<END
primary_hostname = localhost
daemon_smtp_ports = 2525
local_interfaces = 127.0.0.1
pid_file_path = /run/exim4/planbridge.pid
log_file_path = /var/log/exim4/planbridge-%slog
host_lookup =
tls_advertise_hosts =
keep_environment =
acl_smtp_rcpt = acl_rcpt
message_size_limit = 100M

begin acl
acl_rcpt:
  accept authenticated = *
  deny   message = authentication required

begin routers
manager:
  driver = accept
  local_parts = planbridge
  transport = mailbox
others:
  driver = accept
  caseful_local_part
  transport = outbox

begin transports
mailbox:
  driver = appendfile
  directory = $MAILDIR
  maildir_format
  create_directory
  envelope_to_add
  return_path_add
  delivery_date_add
  user = planbridge
  mode = 0600
# a pipe, as exim refuses the address (tainted data) in a transport's file name
outbox:
  driver = pipe
  command = /bin/sh $CONF/outbox.sh
  envelope_to_add
  return_path_add
  delivery_date_add
  user = planbridge

begin retry
*  *  F,1h,1m

begin authenticators
plain:
  driver = plaintext
  public_name = PLAIN
  server_prompts = :
  server_condition = \${lookup{\$auth2}lsearch{$CONF/passwd}{\${if eq{\$value}{\$auth3}}}}
  server_set_id = \$auth2
login:
  driver = plaintext
  public_name = LOGIN
  server_prompts = Username:: : Password::
  server_condition = \${lookup{\$auth1}lsearch{$CONF/passwd}{\${if eq{\$value}{\$auth2}}}}
  server_set_id = \$auth1
END
# Maildir delivery of one message (stdin) to $OUTBOX/<address>; exim passes the address in the environment
cat > $CONF/outbox.sh <<'END'
d="/var/mail/outbox/$LOCAL_PART@$DOMAIN" f="$(date +%s).$$.localhost"
umask 022 && mkdir -p "$d/tmp" "$d/new" "$d/cur" && cat > "$d/tmp/$f" && mv "$d/tmp/$f" "$d/new/$f"
END
cat > $CONF/dovecot.conf <<END
protocols = pop3
listen = 127.0.0.1
base_dir = /run/dovecot-planbridge
log_path = /var/log/planbridge-dovecot.log
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain login
mail_location = maildir:$MAILDIR
pop3_uidl_format = %08Xu%08Xv
passdb {
  driver = passwd-file
  args = scheme=PLAIN $CONF/passwd
}
userdb {
  driver = static
  args = uid=planbridge gid=planbridge home=$MAILDIR
}
service pop3-login {
  inet_listener pop3 {
    port = 1110
  }
}
END
grep -qx $CONF/exim.conf /etc/exim4/trusted_configs 2>/dev/null || echo $CONF/exim.conf >> /etc/exim4/trusted_configs

open() { (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null; }
# restart: stop our earlier daemons, wait for their ports to close, start both again
[ -s /run/exim4/planbridge.pid ] && kill "$(cat /run/exim4/planbridge.pid)" 2>/dev/null || true
[ -s /run/dovecot-planbridge/master.pid ] && dovecot -c $CONF/dovecot.conf stop 2>/dev/null || true
for i in $(seq 50); do open 2525 || open 1110 || break; sleep 0.2; done
fail() { echo "mail server did not start; see /var/log/planbridge-dovecot.log, /var/log/exim4/planbridge-paniclog" >&2; exit 1; }
dovecot -c $CONF/dovecot.conf </dev/null >/dev/null 2>>/var/log/planbridge-dovecot.log || fail
exim4 -C $CONF/exim.conf -bd -q1m </dev/null >/dev/null 2>>/var/log/exim4/planbridge-paniclog || fail
for i in $(seq 100); do open 2525 && open 1110 && { echo "mail server up: smtp 127.0.0.1:2525, pop3 127.0.0.1:1110"; exit 0; }; sleep 0.2; done
fail
