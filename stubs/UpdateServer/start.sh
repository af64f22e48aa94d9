#!/bin/bash
# Stand-in for the maker's update server: starts it on 127.0.0.1 only.
#   start.sh RUN_DIR HTTP_PORT FTP_PORT BIN_DIR
# RUN_DIR/ftp is the repository folder and FTP root (packages/, databases/ are created if
# missing); BIN_DIR holds the built UpdateServer.exe and its DLLs.
# HTTP (UpdateServer.exe: Mono's ASP.NET runtime behind HttpListener) serves
#   http://127.0.0.1:HTTP_PORT/UPDATE/WebServiceUrl.txt   redirectionary file (first line = service URL)
#   http://127.0.0.1:HTTP_PORT/UPDATE/WS_Update.asmx      SOAP service (WriteReport_B, WriteLog, GetDatabaseUpgrade_A)
#   POST http://127.0.0.1:HTTP_PORT/api/upgrade/checkappversion
# FTP (vsftpd, Debian package vsftpd) on 127.0.0.1:FTP_PORT with the local account
# $FTP_USER / $FTP_PASSWORD, created if missing. Records: RUN_DIR/reports.txt, logs.txt, requests.txt.
# The process ids go to RUN_DIR/pids for stop.sh.
set -e
RUN_DIR=$(realpath -m "$1"); HTTP_PORT=$2; FTP_PORT=$3; BIN_DIR=$(realpath "$4")
FTP_USER=${FTP_USER:-aupdftp}
FTP_PASSWORD=${FTP_PASSWORD:-aupdftp-local}
HERE=$(dirname "$(realpath "$0")")

mkdir -p "$RUN_DIR/site/bin" "$RUN_DIR/site/UPDATE" "$RUN_DIR/ftp/packages" "$RUN_DIR/ftp/databases"
cp "$BIN_DIR"/*.dll "$BIN_DIR/UpdateServer.exe" "$RUN_DIR/site/bin/"
cp "$HERE/site/UPDATE/WS_Update.asmx" "$RUN_DIR/site/UPDATE/"
sed -e "s|@DATA_FOLDER@|$RUN_DIR/ftp|" -e "s|@FTP_PORT@|$FTP_PORT|" "$HERE/site/web.config.template" > "$RUN_DIR/site/web.config"
echo "http://127.0.0.1:$HTTP_PORT/UPDATE/WS_Update.asmx" > "$RUN_DIR/site/UPDATE/WebServiceUrl.txt"

# local FTP account owning the repository folder
if ! id "$FTP_USER" >/dev/null 2>&1; then
  # a test run beside this one may make it meanwhile
  useradd -M -d "$RUN_DIR/ftp" -s /bin/bash "$FTP_USER" || id "$FTP_USER" >/dev/null
fi
# vsftpd enters the home at login: an account left from an earlier run points at that run's folder.
# usermod refuses while a run beside this one is logged in; the readiness check below tells then.
usermod -d "$RUN_DIR/ftp" "$FTP_USER" || true
echo "$FTP_USER:$FTP_PASSWORD" | chpasswd
chown -R "$FTP_USER" "$RUN_DIR/ftp"
touch "$RUN_DIR/reports.txt" "$RUN_DIR/logs.txt" "$RUN_DIR/requests.txt"

mkdir -p /var/run/vsftpd/empty
# transfers at 1 MB/s: a download lasts long enough for its progress window (shown after 1.5 s) to be cancelled
cat > "$RUN_DIR/vsftpd.conf" <<CONF
listen=YES
listen_ipv6=NO
listen_address=127.0.0.1
listen_port=$FTP_PORT
background=NO
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_max_rate=1048576
local_umask=022
local_root=$RUN_DIR/ftp
pam_service_name=vsftpd
seccomp_sandbox=NO
isolate=NO
isolate_network=NO
pasv_enable=YES
pasv_address=127.0.0.1
ssl_enable=NO
secure_chroot_dir=/var/run/vsftpd/empty
xferlog_enable=YES
vsftpd_log_file=$RUN_DIR/vsftpd.log
CONF
vsftpd "$RUN_DIR/vsftpd.conf" > "$RUN_DIR/vsftpd.out" 2>&1 &
echo $! > "$RUN_DIR/pids"
mono "$RUN_DIR/site/bin/UpdateServer.exe" "$RUN_DIR/site" "$HTTP_PORT" > "$RUN_DIR/http.log" 2>&1 &
echo $! >> "$RUN_DIR/pids"

# wait (bounded) until both answer
for i in $(seq 1 60); do
  if curl -sf "http://127.0.0.1:$HTTP_PORT/UPDATE/WebServiceUrl.txt" >/dev/null 2>&1 \
     && curl -sf --user "$FTP_USER:$FTP_PASSWORD" "ftp://127.0.0.1:$FTP_PORT/" >/dev/null 2>&1; then
    echo "update server stand-in ready: http://127.0.0.1:$HTTP_PORT ftp://127.0.0.1:$FTP_PORT"
    exit 0
  fi
  sleep 0.5
done
echo "update server stand-in did not start; see $RUN_DIR/http.log $RUN_DIR/vsftpd.out" >&2
exit 1
