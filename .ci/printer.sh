#!/bin/bash
# Starts CUPS and adds the AsureID-PDF queue (cups-pdf, which writes each job into ~/PDF) as the
# default printer, as the README's printing setup does, for the tests that print. Run as root;
# safe to run again.
set -euo pipefail
if ! lpstat -r 2>/dev/null | grep -q "is running"; then
  cupsd
  for _ in $(seq 1 30); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 1; done
fi
lpstat -p AsureID-PDF >/dev/null 2>&1 || lpadmin -p AsureID-PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d AsureID-PDF
