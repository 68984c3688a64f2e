#!/usr/bin/env bash
# Printer stand-in: starts CUPS when it is not running and makes Debian's cups-pdf printer "PDF"
# the default, so printed pages land as PDF files in ~/PDF (as /etc/cups/cups-pdf.conf says).
if ! lpstat -r 2>/dev/null | grep -q "is running"; then
    cupsd
    for i in $(seq 1 20); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.5; done
fi
lpstat -v PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
