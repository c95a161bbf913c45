#!/bin/bash
# Setup for the pxemain stand-in (as root): a self-signed certificate for 127.0.0.1 that this machine trusts
# (update-ca-certificates, then Mono's cert-sync), kept as /etc/pxemain/pxemain.pfx for the stand-in, and Mono's
# registry value HKLM\SOFTWARE\VELTEVIK\TorveRio\Install\WebServiceAddress that points the plug-in client at it.
# Usage: setup.sh [port]   (the stand-in's port; 8732 as in App.config)
set -e
port=${1:-8732}
mkdir -p /etc/pxemain
cd /etc/pxemain
if [ ! -f pxemain.pfx ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=127.0.0.1" -addext "subjectAltName=IP:127.0.0.1" \
    -keyout key.pem -out cert.pem
  # Mono reads PKCS#12 files made with the older algorithms only.
  openssl pkcs12 -export -in cert.pem -inkey key.pem -out pxemain.pfx -passout pass:pxemain \
    -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1
  cp cert.pem /usr/local/share/ca-certificates/pxemain.crt
  update-ca-certificates
fi
cert-sync /etc/ssl/certs/ca-certificates.crt
key=/etc/mono/registry/LocalMachine/software/veltevik/torverio/install
mkdir -p $key
printf '<values>\n<value name="WebServiceAddress"\ntype="string">https://127.0.0.1:%s/PxeServices/</value>\n</values>\n' "$port" > $key/values.xml
