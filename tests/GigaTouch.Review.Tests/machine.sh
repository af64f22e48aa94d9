#!/bin/bash
# The SSH side of a machine for the review transfer tests: Debian's OpenSSH server (package
# openssh-server) on 127.0.0.1, with a local test account whose sessions are chrooted into
# RUN_DIR/root. That root holds the machine's folders (/app/app, /mnt/mmcblk0p1), /dev/null, the
# account's passwd and group lines, and the commands the program runs there (sh, mkdir, rm, ls,
# find, grep and scp, copied with their libraries). Run as root (the chroot and the account need it).
#   machine.sh start RUN_DIR PORT USER PASSWORD   RUN_DIR must not lie under a folder others may
#                                                   write to (sshd refuses such a chroot): /run/...
#   machine.sh stop RUN_DIR USER
set -e
CMD=$1; RUN_DIR=$2

if [ "$CMD" = stop ]; then
  USER_NAME=$3
  [ -f "$RUN_DIR/sshd.pid" ] && kill "$(cat "$RUN_DIR/sshd.pid")" 2>/dev/null || true
  userdel -f "$USER_NAME" 2>/dev/null || true
  rm -rf "$RUN_DIR"
  exit 0
fi

PORT=$3; USER_NAME=$4; PASSWORD=$5
ROOT="$RUN_DIR/root"
mkdir -p "$ROOT"
chmod 755 "$RUN_DIR" "$ROOT"

# the commands the program runs on the machine, with their libraries
mkdir -p "$ROOT/usr/bin" "$ROOT/tmp"
ln -sfn usr/bin "$ROOT/bin"
for cmd in sh mkdir rm ls find grep scp; do
  src=$(command -v "$cmd")
  cp -L "$src" "$ROOT/usr/bin/$cmd"
  for lib in $(ldd "$src" | grep -oE '/[^ ]+'); do
    [ -e "$ROOT$lib" ] || cp -L --parents "$lib" "$ROOT"
  done
done
chmod 1777 "$ROOT/tmp"
mkdir -p "$ROOT/dev"
[ -e "$ROOT/dev/null" ] || mknod -m 666 "$ROOT/dev/null" c 1 3

# the account the program logs in with, owning the machine's folders
if ! id "$USER_NAME" >/dev/null 2>&1; then
  useradd -M -N -d / -s /bin/sh "$USER_NAME"
fi
echo "$USER_NAME:$PASSWORD" | chpasswd
mkdir -p "$ROOT/app/app" "$ROOT/mnt/mmcblk0p1"
chown -R "$USER_NAME" "$ROOT/app" "$ROOT/mnt/mmcblk0p1"
mkdir -p "$ROOT/etc"
getent passwd "$USER_NAME" > "$ROOT/etc/passwd"
getent group "$(id -g "$USER_NAME")" > "$ROOT/etc/group"

ssh-keygen -q -t ed25519 -N "" -f "$RUN_DIR/host_key"
cat > "$RUN_DIR/sshd_config" <<CONF
ListenAddress 127.0.0.1
Port $PORT
HostKey $RUN_DIR/host_key
PidFile $RUN_DIR/sshd.pid
UsePAM no
PasswordAuthentication yes
KbdInteractiveAuthentication no
PermitRootLogin no
AllowUsers $USER_NAME
ChrootDirectory $ROOT
StrictModes no
X11Forwarding no
PrintMotd no
Subsystem sftp internal-sftp
CONF
mkdir -p /run/sshd
/usr/sbin/sshd -f "$RUN_DIR/sshd_config" -E "$RUN_DIR/sshd.log"

for i in $(seq 1 40); do
  if [ -f "$RUN_DIR/sshd.pid" ] && (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; then
    echo "machine ready on 127.0.0.1:$PORT"
    exit 0
  fi
  sleep 0.25
done
echo "sshd did not start; see $RUN_DIR/sshd.log" >&2
exit 1
