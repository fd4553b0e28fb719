#!/bin/bash
# Prepares the stand-ins on a machine with mono, openssl and the .NET SDK (idempotent):
# - stubs/out/server.{crt,key,pfx}: the stand-ins' TLS server certificate (CN/SAN 127.0.0.1 and
#   localhost); the stand-in STS also signs its SAML assertions with its key. Trusted by Mono for
#   the current HOME (cert-sync --user, which makes this HOME's user-level trust list exactly this
#   one certificate), since the library rejects any chain error. The SAN holds 127.0.0.1 also as a
#   DNS name: Mono's name check doesn't match IP entries.
# - stubs/out/user.{crt,key,pfx,b64}: the stand-in user's certificate (subject as in
#   data/user.xml), added with its private key to CurrentUser\My of the current HOME (certmgr);
#   user.b64 is its DER in base64, the form Login takes.
# - stubs/out/other.{crt,key,pfx,b64}: a second certificate with no user entry and not in the store
#   (for "wrong certificate" tests).
# - builds stubs/StandIns (mono stubs/StandIns/bin/Debug/net48/StandIns.exe).
# Keys are remade while a private parameter is short: x86_64 Mono's BTLS store refuses some such keys.
# Nothing here is committed (stubs/.gitignore). Re-run it for every HOME that runs the library.
set -euo pipefail
cd "$(dirname "$0")"
OUT=out
PASSWORD=standin   # test material only; StandIns/Program.cs uses the same for server.pfx
mkdir -p "$OUT"

# pfx NAME: a PKCS#12 file Mono can read (OpenSSL 3's default algorithms it can't).
pfx() {
    openssl pkcs12 -export -in "$OUT/$1.crt" -inkey "$OUT/$1.key" -out "$OUT/$1.pfx" -passout "pass:$PASSWORD" \
        -name "$1" -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1
    openssl x509 -in "$OUT/$1.crt" -outform DER | base64 -w0 > "$OUT/$1.b64"
}

# full KEY: whether each private parameter of the RSA key (openssl's text form) has its full length.
full() {
    openssl rsa -in "$1" -text -noout | awk '
        /^Private-Key/ { n = substr($2, 2) / 8 }
        /^[a-zA-Z]/ { name = $1; start = 1; next }
        { gsub(/[ :]/, ""); if (start && substr($0, 1, 2) == "00") $0 = substr($0, 3); start = 0; len[name] += length($0) / 2 }
        END { exit !(len["privateExponent:"] == n && len["prime1:"] == n / 2 && len["prime2:"] == n / 2 &&
                     len["exponent1:"] == n / 2 && len["exponent2:"] == n / 2 && len["coefficient:"] == n / 2) }'
}

# cert NAME SUBJECT EXTENSIONS...: a self-signed certificate with a full-length key, made once.
cert() {
    local name=$1 subject=$2; shift 2
    if [ ! -s "$OUT/$name.pfx" ] || ! full "$OUT/$name.key"; then
        local ext=()
        for e in "$@"; do ext+=(-addext "$e"); done
        while true; do
            openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 -subj "$subject" \
                -keyout "$OUT/$name.key" -out "$OUT/$name.crt" "${ext[@]}" 2>/dev/null
            full "$OUT/$name.key" && break
        done
        pfx "$name"
        echo "made $OUT/$name.pfx"
    fi
}

cert server "/CN=127.0.0.1" "subjectAltName=DNS:127.0.0.1,IP:127.0.0.1,DNS:localhost" \
    "basicConstraints=critical,CA:TRUE" "keyUsage=critical,digitalSignature,keyEncipherment,keyCertSign" \
    "extendedKeyUsage=serverAuth"
cert user "/C=SI/O=StandIns/CN=Testni Uporabnik" "basicConstraints=critical,CA:FALSE" \
    "keyUsage=critical,digitalSignature,nonRepudiation" "extendedKeyUsage=clientAuth,emailProtection"
cert other "/C=SI/O=StandIns/CN=Neznani Uporabnik" "basicConstraints=critical,CA:FALSE" \
    "keyUsage=critical,digitalSignature,nonRepudiation" "extendedKeyUsage=clientAuth,emailProtection"

# Trust the server certificate for this HOME's Mono. An earlier stand-in server certificate has the
# same subject, and so the same file name in the BTLS store, which cert-sync then leaves as it is.
rm -rf "$HOME/.config/.mono/new-certs/Trust"
cert-sync --quiet --user "$OUT/server.crt" >/dev/null

# Stand-in user certificates of earlier setups (same subject, other key) leave CurrentUser\My.
for f in "$HOME"/.config/.mono/certs/My/*.cer; do
    if [ -f "$f" ] && openssl x509 -inform DER -in "$f" -noout -subject | grep -q "O = StandIns" &&
        ! cmp -s <(openssl x509 -inform DER -in "$f") "$OUT/user.crt"; then
        rm -f "$f"
    fi
done

# The user's certificate with its key in CurrentUser\My (X509Store.Add from code wouldn't link the key).
serial=$(openssl x509 -in "$OUT/user.crt" -noout -serial | sed 's/.*=//')
listed=$(echo "$serial" | sed 's/../& /g' | tr ' ' '\n' | tac | tr -d '\n')   # certmgr lists it byte-reversed
if ! certmgr -list -c My 2>/dev/null | tr -d ' ' | grep -qix "SerialNumber:$listed"; then
    certmgr -add -c -p "$PASSWORD" My "$OUT/user.pfx" >/dev/null
    echo "added the stand-in user's certificate (serial $serial) to CurrentUser\\My of $HOME"
fi

# Built only when missing or older than its sources, so a later run for another HOME needs no dotnet.
EXE=StandIns/bin/Debug/net48/StandIns.exe
if [ ! -f "$EXE" ] || [ -n "$(find StandIns -name '*.cs*' -newer "$EXE" -not -path '*/obj/*' -not -path '*/bin/*')" ]; then
    dotnet build StandIns/StandIns.csproj -nologo -v q -clp:ErrorsOnly
fi
echo "stand-ins ready: bash stubs/start.sh"
