#!/usr/bin/env bash
# Starts SqlConverter against the SQL Server stand-in (stubs/SqlServer) and its sample database SYVALOR.
set -e
cd "$(dirname "$0")"
[ -f SqlConverter/bin/Debug/net48/SqlConverter.exe ] && [ -f stubs/SqlServer/bin/Debug/net48/SqlServer.exe ] || dotnet build -v q SqlConverter.slnx
mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe stubs/SqlServer/SYVALOR SYVALOR SYVALOR YOUR_PASSWORD 1433 &
server=$!
trap 'kill $server' EXIT
sleep 1
MONO_IOMAP=all mono SqlConverter/bin/Debug/net48/SqlConverter.exe
