#!/bin/sh
# Stands in for a Windows printer: starts CUPS (Debian cups) unless it runs already and, when it has
# no printer, adds the cups-pdf printer (Debian printer-driver-cups-pdf) named PDF as the default.
# Each job printed to it lands as a PDF in ~/PDF of the user who printed it (cups-pdf takes the
# home folder from the user database, not from $HOME). Run as root; safe to run again.
running() { lpstat -r 2>/dev/null | grep -qx "scheduler is running"; }
running || cupsd || exit 1
n=0
until running; do
    n=$((n + 1)); [ $n -gt 50 ] && { echo "printer.sh: cupsd does not answer" >&2; exit 1; }
    sleep 0.1
done
if ! lpstat -v 2>/dev/null | grep -q .; then
    # lpadmin warns on stderr that PPD drivers are deprecated; show its output only if it fails.
    out=$(lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>&1) ||
        { echo "$out" >&2; exit 1; }
    lpoptions -d PDF >/dev/null || exit 1
fi
