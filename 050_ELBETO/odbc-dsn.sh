#!/bin/bash
# Makes the ODBC data source "AsureID" that the import wizard's ODBC page lists: unixODBC reads it
# from /etc/odbc.ini (MariaDB ODBC driver, Debian's odbc-mariadb), and the page reads the DSN names
# from HKLM\Software\ODBC\ODBC.ini, kept by Mono under /etc/mono/registry. It points at the native
# database on this machine (.ci/database.sh). Run as root; safe to run again.
set -euo pipefail
DB_NAME=${ASUREID_DB_NAME:-asureid}
DRIVER=$(odbcinst -q -d | head -1 | tr -d '[]')
cat > /etc/odbc.ini <<INI
[AsureID]
Description=Asure ID native database
Driver=$DRIVER
Server=127.0.0.1
Port=3306
Database=$DB_NAME
INI
KEY_DIR="/etc/mono/registry/LocalMachine/software/odbc/odbc.ini"
mkdir -p "$KEY_DIR/odbc data sources" "$KEY_DIR/asureid"
cat > "$KEY_DIR/odbc data sources/values.xml" <<XML
<values>
<value name="AsureID" type="string">$DRIVER</value>
</values>
XML
cat > "$KEY_DIR/asureid/values.xml" <<XML
<values>
<value name="Driver" type="string">$(odbcinst -q -d -n "$DRIVER" | sed -n 's/^Driver=//p')</value>
</values>
XML
echo "ODBC data source AsureID: $DRIVER, database $DB_NAME on 127.0.0.1:3306"
