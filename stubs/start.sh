#!/usr/bin/env bash
# Starts the stand-in for the school platform's service, used for running and testing ElteDex here.
# Builds it, makes (once) and trusts a self-signed certificate for localhost, starts the server in the
# background and waits until it answers. Run as root; running it again restarts the server.
# Environment: PLATFORM_STUB_PORT (default 8443), PLATFORM_STUB_STATE (default stubs/state.json).
set -euo pipefail
STUBS="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
PORT="${PLATFORM_STUB_PORT:-8443}"
CERT_DIR="$STUBS/.cert"
export PLATFORM_STUB_PORT="$PORT" PLATFORM_STUB_CERT="$CERT_DIR/localhost.pfx"

missing=()
command -v openssl >/dev/null || missing+=(openssl)
command -v curl >/dev/null || missing+=(curl)
if [ ${#missing[@]} -gt 0 ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" ca-certificates >/dev/null
fi

if ! out="$(dotnet build "$STUBS/Platform/Platform.csproj" -c Release -nologo -v q 2>&1)"; then
  echo "$out" >&2; exit 1
fi

if [ ! -f "$CERT_DIR/localhost.pfx" ]; then
  mkdir -p "$CERT_DIR"
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=localhost" \
    -addext "subjectAltName=DNS:localhost,IP:127.0.0.1" -addext "basicConstraints=critical,CA:TRUE" \
    -keyout "$CERT_DIR/localhost.key" -out "$CERT_DIR/localhost.crt" 2>/dev/null
  openssl pkcs12 -export -passout pass: -inkey "$CERT_DIR/localhost.key" -in "$CERT_DIR/localhost.crt" \
    -out "$CERT_DIR/localhost.pfx"
fi

# Trust it on this machine (system store, and Mono's store when cert-sync is there).
TRUSTED=/usr/local/share/ca-certificates/eltedex-platform-stub.crt
if ! cmp -s "$CERT_DIR/localhost.crt" "$TRUSTED"; then
  cp "$CERT_DIR/localhost.crt" "$TRUSTED"
  update-ca-certificates >/dev/null 2>&1
  if command -v cert-sync >/dev/null; then cert-sync /etc/ssl/certs/ca-certificates.crt >/dev/null 2>&1; fi
fi

# Point the program, as `dotnet build src` leaves it, at the stand-in.
mkdir -p "$STUBS/../src/bin/Debug/net48"
cat >"$STUBS/../src/bin/Debug/net48/ElteDex.local.config" <<EOF
<appSettings>
  <add key="responsible_host_url" value="https://localhost:$PORT/get_responsible_host.php" />
</appSettings>
EOF

"$STUBS/stop.sh"
nohup dotnet "$STUBS/Platform/bin/Release/net10.0/Platform.dll" >"$STUBS/platform.log" 2>&1 </dev/null &
echo $! >"$STUBS/platform.pid"

for _ in $(seq 1 60); do
  if curl -fsS -o /dev/null -d login=administrator@testschule.example "https://localhost:$PORT/get_responsible_host.php" 2>/dev/null; then
    echo "platform stand-in running on https://localhost:$PORT (pid $(cat "$STUBS/platform.pid"))"
    exit 0
  fi
  if ! kill -0 "$(cat "$STUBS/platform.pid")" 2>/dev/null; then break; fi
  sleep 1
done
echo "platform stand-in did not answer on https://localhost:$PORT; log:" >&2
tail -n 30 "$STUBS/platform.log" >&2
exit 1
