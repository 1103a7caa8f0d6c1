#!/bin/sh
# The CGI script that a web server runs for the job CGI0010000: the interpreter as a time job on the example
# settings; the request comes in the CGI environment (and for a POST on standard input), the page goes out.
cd "$(dirname "$0")/../.." && exec mono ii/bin/Debug/net48/ii.exe T examples/I/BIN/LOCALHOST_II.I examples/I/BIN/CGI0010000.TXT
