#!/bin/bash
# Starts MariaDB, creates the AsureID native database and its user from
# 011_ELBETOAsureID/Database/AsureID.sql, and writes the connection values that
# AppData.DA reads (HKLM\SOFTWARE\ELBETO Global\Asure ID) into Mono's registry,
# pointing at this machine, with the InstallPath the SDK starts AsureID.exe from (this
# checkout's bin/: the SDK adds "\AsureID.exe"). Run as root; safe to run again (nothing is dropped).
set -euo pipefail
cd "$(dirname "$0")/.."
DB_NAME=${ASUREID_DB_NAME:-asureid}
DB_USER=${ASUREID_DB_USER:-asureid}
DB_PASSWORD=${ASUREID_DB_PASSWORD:-asureid}

if ! mysqladmin ping --silent >/dev/null 2>&1; then
  service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
  for _ in $(seq 1 60); do mysqladmin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi

mysql -uroot <<SQL
CREATE DATABASE IF NOT EXISTS \`$DB_NAME\` CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS '$DB_USER'@'localhost' IDENTIFIED BY '$DB_PASSWORD';
CREATE USER IF NOT EXISTS '$DB_USER'@'127.0.0.1' IDENTIFIED BY '$DB_PASSWORD';
GRANT ALL PRIVILEGES ON \`$DB_NAME\`.* TO '$DB_USER'@'localhost';
GRANT ALL PRIVILEGES ON \`$DB_NAME\`.* TO '$DB_USER'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL
mysql -uroot "$DB_NAME" < 011_ELBETOAsureID/Database/AsureID.sql

# Mono keeps HKEY_LOCAL_MACHINE as XML, one folder per key (names in lower case), under
# MONO_REGISTRY_PATH where that is set.
KEY_DIR="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/elbeto global/asure id"
mkdir -p "$KEY_DIR"
cat > "$KEY_DIR/values.xml" <<XML
<values>
<value name="DatabaseType" type="string">MYSQL</value>
<value name="DataSource" type="string">127.0.0.1</value>
<value name="DataSourcePort" type="string">3306</value>
<value name="DatabaseName" type="string">$DB_NAME</value>
<value name="DatabaseUserID" type="string">$DB_USER</value>
<value name="DatabasePassword" type="string">$DB_PASSWORD</value>
<value name="InstallPath" type="string">$PWD/bin/</value>
</values>
XML
# The program data folder (CommonApplicationData is /usr/share on Mono) with the settings file an
# installation starts with; the trial keeps its install date there.
DATA_DIR="/usr/share/ELBETO Global/Asure ID"
mkdir -p "$DATA_DIR"
[ -f "$DATA_DIR/Settings.xml" ] || echo '<Settings />' > "$DATA_DIR/Settings.xml"
# The trial period iDirector reads there beside the install date (AsureID.exe writes the date at its
# first start): the Config table's TrialDays, encoded by the program's own KeyEncoder once bin/ is built.
if [ -f bin/ELBETO.AsureID.Core.dll ] && ! grep -q "<TrialDays>" "$DATA_DIR/Settings.xml"; then
  DAYS=$(mysql -uroot -N -B "$DB_NAME" -e "SELECT ConfigValue FROM Config WHERE ConfigName = 'TrialDays'")
  # csharp encodes it, bash writes it.
  TRIAL=$(csharp -r:bin/ELBETO.AsureID.Core.dll -e "print(ELBETO.AsureID.License.KeyEncoder.Encode(\"$DAYS\"));")
  sed -i -e "s|<Settings */>|<Settings></Settings>|" -e "s|</Settings>|<TrialDays>$TRIAL</TrialDays></Settings>|" "$DATA_DIR/Settings.xml"
fi
# The reader configuration plug-in (the stand-in in stubs/ReaderConfigPlugin, built into bin/), listed
# in the file Reader Configuration reads its installed plug-ins from (this checkout's bin/).
cat > "$DATA_DIR/ReaderConfigPlugins.xml" <<XML
<ReaderConfigPlugins>
<Plugin FullClassName="ReaderConfigPlugins.TextReaderConfigPlugin" FileLocation="$PWD/bin/TextReaderConfigPlugin.dll" PluginName="Text reader configuration" Enabled="True" HiveFileName="ConfigCardProgrammer" />
</ReaderConfigPlugins>
XML
# The custom-data plug-ins (047) and the key store (062) that work orders import and export with,
# built into bin/, with the configs that list them: copied into the program data folders their
# managers read (a new file each time, so a program that has the old one loaded keeps it).
if [ -f bin/ELBETO.UniversalProgrammer.DefaultCustomKeyStorePlugins.dll ]; then
  mkdir -p "$DATA_DIR/Custom Data Plugins" "$DATA_DIR/Custom Key Store Plugins"
  cp --remove-destination bin/CustomDataPluginConfig.xml bin/ELBETO.UniversalProgrammer.DefaultCustomDataPlugins.dll "$DATA_DIR/Custom Data Plugins/"
  cp --remove-destination bin/CustomKeyStorePluginConfig.xml bin/ELBETO.UniversalProgrammer.DefaultCustomKeyStorePlugins.dll "$DATA_DIR/Custom Key Store Plugins/"
fi
echo "database: $DB_NAME on 127.0.0.1:3306 ready"
