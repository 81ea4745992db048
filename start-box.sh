#!/bin/bash
# Builds and starts the box ("Pudelko") service in the foreground under mono-service.
# The box folder is \Sysabex\WorkBox\Box\ (Program Files is empty under Mono, and MONO_IOMAP=all
# maps the backslashes): Box.xml and the function assemblies are installed there first.
set -e
cd "$(dirname "$0")"
command -v mono-service >/dev/null || { apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete; }
dotnet build WorkBox.slnx -v q -nologo
BOX=/Sysabex/WorkBox/Box
mkdir -p $BOX
cp 005_WBPudelkoFunctions/bin/Debug/net48/Box.xml 005_WBPudelkoFunctions/bin/Debug/net48/WBPudelkoFunctions.dll \
   005_WBPudelkoFunctions/bin/Debug/net48/Sysabex.WorkBox.Common.dll $BOX/
cd 006_SysabexInternalWorkBoxWBWindowsS/bin/Debug/net48
export MONO_IOMAP=all
exec mono-service --no-daemon -l:/tmp/WBPudelko.lock Sysabex.Internal.WorkBox.WBWindowsService.exe
