#!/usr/bin/env bash
# Starts the site: builds it if needed, starts the SQL Server stand-in, then Apache with mod_mono in
# the foreground, serving the web root on 127.0.0.1.
# Settings: PORT (8080), SQL_PORT (14330), DATA (./data: databases, Apache's config and logs),
# WEB (the web root, 002_Maticsoft/web), OUTSIDE_PORT (18080: the site's outbound HTTP goes through
# this proxy port on the machine, never to the outside hosts the code names).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8080}
SQL_PORT=${SQL_PORT:-14330}
OUTSIDE_PORT=${OUTSIDE_PORT:-18080}
DATA=$(mkdir -p "${DATA:-$here/data}" && cd "${DATA:-$here/data}" && pwd)
WEB=${WEB:-$here/002_Maticsoft/web}
sqlserver=$here/stubs/SqlServer/bin/Debug/net48/SqlServer.exe
outside=$here/stubs/Outside/bin/Debug/net48/Outside.exe
if [ ! -f "$WEB/bin/Maticsoft.Web.dll" ] || [ ! -f "$sqlserver" ] || [ ! -f "$outside" ]; then
    dotnet build "$here/Maticsoft.sln"
fi

# The SQL Server stand-in
mkdir -p "$DATA/sql" "$DATA/apache"
mono "$sqlserver" "$SQL_PORT" "$DATA/sql" &
sqlpid=$!
trap 'kill $(jobs -p) 2>/dev/null' EXIT
for i in $(seq 50); do (echo > "/dev/tcp/127.0.0.1/$SQL_PORT") 2>/dev/null && break; sleep 0.2; done
kill -0 $sqlpid 2>/dev/null || { echo "The SQL Server stand-in did not start on port $SQL_PORT"; exit 1; }

# The outside servers' stand-in, the site's http_proxy
mono "$outside" "$OUTSIDE_PORT" &

# Apache runs the site as www-data: the folders and files the site writes are its own
mkdir -p "$WEB/upfile" "$WEB/backup" "$WEB/apitemplate"
chown www-data "$WEB" "$WEB/bin" "$WEB/database.config" "$DATA/apache"
chown -R www-data "$WEB/db" "$WEB/config" "$WEB/upfile" "$WEB/backup" "$WEB/apitemplate"

cat > "$DATA/apache/httpd.conf" <<CONF
ServerRoot /etc/apache2
ServerName 127.0.0.1
Listen 127.0.0.1:$PORT
PidFile $DATA/apache/httpd.pid
DefaultRuntimeDir $DATA/apache
LoadModule mpm_prefork_module /usr/lib/apache2/modules/mod_mpm_prefork.so
LoadModule authz_core_module /usr/lib/apache2/modules/mod_authz_core.so
LoadModule mime_module /usr/lib/apache2/modules/mod_mime.so
LoadModule dir_module /usr/lib/apache2/modules/mod_dir.so
LoadModule mono_module /usr/lib/apache2/modules/mod_mono.so
TypesConfig /etc/mime.types
User www-data
Group www-data
ErrorLog $DATA/apache/error.log
DocumentRoot "$WEB"
DirectoryIndex index.aspx
<Directory "$WEB">
    Require all granted
</Directory>
MonoServerPath default /usr/bin/mod-mono-server4
MonoUnixSocket default $DATA/apache/mod_mono
MonoApplications default "/:$WEB"
MonoSetEnv default MONO_IOMAP=all;HOME=$DATA/apache;http_proxy=http://127.0.0.1:$OUTSIDE_PORT;no_proxy=127.0.0.1,localhost
<Location />
    MonoSetServerAlias default
    SetHandler mono
</Location>
CONF
echo "The site: http://127.0.0.1:$PORT/"
apache2 -f "$DATA/apache/httpd.conf" -DFOREGROUND
