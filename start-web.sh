#!/bin/bash
# Builds the solution, lays out the web site (webhost/layout.txt) and starts the web host in the
# background: fastcgi-mono-server4 behind nginx on 127.0.0.1:$WORKBOX_PORT (default 8080).
# `start-web.sh stop` stops both. Settings: WORKBOX_PORT, WORKBOX_SITE (the site folder, default
# /tmp/workbox-site; pid files, logs and the socket go to $WORKBOX_SITE.run), WORKBOX_CONTENT (the
# stand-in's content file; default a fresh copy of stubs/SharePoint/SampleContent.xml in App_Data/).
set -e
cd "$(dirname "$0")"
REPO=$PWD
PORT=${WORKBOX_PORT:-8080}
SITE=${WORKBOX_SITE:-/tmp/workbox-site}
RUN=$SITE.run

stop() {
  [ -f $RUN/nginx.pid ] && kill "$(cat $RUN/nginx.pid)" 2>/dev/null || true
  [ -f $RUN/fastcgi.pid ] && kill "$(cat $RUN/fastcgi.pid)" 2>/dev/null || true
  rm -f $RUN/nginx.pid $RUN/fastcgi.pid
}
if [ "$1" = stop ]; then stop; exit 0; fi

if ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null || ! command -v mono >/dev/null; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light
fi
dotnet build WorkBox.slnx -v q -nologo
stop

# the site: bin/, _layouts/, _vti_bin/ from the listed parts, the smoke service, web.config
rm -rf $SITE $RUN
mkdir -p $SITE/bin $SITE/_layouts $SITE/_vti_bin $SITE/App_Data $RUN
grep -v '^\s*\(#\|$\)' webhost/layout.txt | while read -r part; do
  [ -d "$part" ] || { echo "start-web.sh: $part is not there, skipped"; continue; }
  for dll in "$part"/bin/Debug/net48/*.dll; do [ -f "$dll" ] && cp "$dll" $SITE/bin/; done
  [ -d "$part/Layouts" ] && cp -r "$part/Layouts/." $SITE/_layouts/
  [ -d "$part/_vti_bin" ] && cp -r "$part/_vti_bin/." $SITE/_vti_bin/
  true
done
cp webhost/check/Check.asmx $SITE/_layouts/
CONTENT=${WORKBOX_CONTENT:-$SITE/App_Data/SampleContent.xml}
[ -n "$WORKBOX_CONTENT" ] || [ ! -f stubs/SharePoint/SampleContent.xml ] || cp stubs/SharePoint/SampleContent.xml "$CONTENT"
sed "s|@CONTENT_FILE@|$CONTENT|" webhost/web.config > $SITE/web.config
sed "s|@PORT@|$PORT|g; s|@RUN@|$RUN|g; s|@SITE@|$SITE|g" webhost/nginx.conf > $RUN/nginx.conf

# MONO_IOMAP=all as for the box service: Windows-style paths and file names in any case
MONO_IOMAP=all nohup fastcgi-mono-server4 --applications=/:$SITE --socket=unix:$RUN/fastcgi.sock \
  --logfile=$RUN/fastcgi.log --loglevels=Standard > $RUN/fastcgi.out 2>&1 &
echo $! > $RUN/fastcgi.pid
for i in $(seq 1 50); do [ -S $RUN/fastcgi.sock ] && break; sleep 0.2; done
[ -S $RUN/fastcgi.sock ] || { cat $RUN/fastcgi.out; echo "start-web.sh: fastcgi-mono-server4 did not start"; stop; exit 1; }
chmod 666 $RUN/fastcgi.sock   # nginx's workers may run as another user
nginx -c $RUN/nginx.conf -e $RUN/nginx-error.log || { echo "start-web.sh: nginx did not start"; stop; exit 1; }
echo "web host: http://127.0.0.1:$PORT/ (site $SITE, logs in $RUN; stop: $0 stop)"
