#!/usr/bin/env bash
# A printer for this machine: a CUPS queue named PDF (Debian's cups and printer-driver-cups-pdf)
# made the default, which writes each job as a PDF file into the user's ~/PDF.
pgrep -x cupsd >/dev/null || cupsd
for i in 1 2 3 4 5; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
lpoptions -d PDF >/dev/null
