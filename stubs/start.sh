#!/usr/bin/env bash
# Starts the stand-ins of stubs/ on this machine; installs nothing (.ci/run and the README's
# install line do). The TSCLib stand-in (stubs/TSCLib) is built as stubs/TSCLib/bin/libTSCLib.so,
# which the program finds through LD_LIBRARY_PATH. MariaDB is started if it is not running; the SQL Server stand-in
# (stubs/SqlServer) is built and started in the background on 127.0.0.1:1433 with fresh
# databases made from the program's Database/Schema.sql and the sample data.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
root=$(dirname "$here")

if ! mariadb-admin ping >/dev/null 2>&1; then
    service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
    for i in $(seq 120); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 0.5; done
fi
mariadb -e "create user if not exists 'standin'@'localhost' identified by 'standin';
            grant all privileges on *.* to 'standin'@'localhost';"

mkdir -p "$here/TSCLib/bin"
gcc -shared -fPIC -o "$here/TSCLib/bin/libTSCLib.so" "$here/TSCLib/tsclib.c"

pkill -f SqlServerStandIn.dll && sleep 1 || true
out="$here/SqlServer/bin/out"
dotnet build -nologo -v q -o "$out" "$here/SqlServer/SqlServerStandIn.csproj"
nohup dotnet "$out/SqlServerStandIn.dll" 1433 "Server=127.0.0.1;User ID=standin;Password=standin" \
    "$root/MaterialBarcodeData/Database/Schema.sql" "$here/SqlServer/SampleData.sql" \
    > "$here/SqlServer/bin/standin.log" 2>&1 &
for i in $(seq 150); do
    if grep -q listening "$here/SqlServer/bin/standin.log" 2>/dev/null; then exit 0; fi
    sleep 0.2
done
echo "the SQL Server stand-in did not start:" >&2
cat "$here/SqlServer/bin/standin.log" >&2
exit 1
