#!/usr/bin/env python3
# Stand-in for the maker's web site (home page, online help, current-version file, latest software, coefficient files) on this machine.
"""Serves the folder site/ (or --root) on 127.0.0.1:--port, with directory listings;
public/QCOM/pkg/QCOM.zip, when the folder holds none, is zipped on request from the
QCOM.exe and QCOM.pdb of the build (--build, by default bin/Debug/net48 of the repo).
Point the program at it with QCOM_WEB_SERVER=http://127.0.0.1:PORT."""
import argparse, functools, http.server, io, os, zipfile

here = os.path.dirname(os.path.abspath(__file__))
arguments = argparse.ArgumentParser(description=__doc__)
arguments.add_argument('--port', type=int, default=8080)
arguments.add_argument('--root', default=os.path.join(here, 'site'))
arguments.add_argument('--build', default=os.path.join(here, '..', '..', 'bin', 'Debug', 'net48'))
options = arguments.parse_args()


class Site(http.server.SimpleHTTPRequestHandler):
    extensions_map = dict(http.server.SimpleHTTPRequestHandler.extensions_map, **{'.php': 'text/html'})

    def send_head(self):
        if self.path.endswith('/pkg/QCOM.zip') and not os.path.exists(self.translate_path(self.path)):
            return self.latest_software()
        return super().send_head()

    def latest_software(self):
        files = [os.path.join(options.build, name) for name in ('QCOM.exe', 'QCOM.pdb')]
        if not all(map(os.path.exists, files)):
            self.send_error(404, 'No QCOM build in ' + options.build)
            return None
        content = io.BytesIO()
        with zipfile.ZipFile(content, 'w', zipfile.ZIP_DEFLATED) as package:
            for path in files:
                package.write(path, os.path.basename(path))
        self.send_response(200)
        self.send_header('Content-Type', 'application/zip')
        self.send_header('Content-Length', str(content.getbuffer().nbytes))
        self.end_headers()
        content.seek(0)
        return content


server = http.server.ThreadingHTTPServer(('127.0.0.1', options.port), functools.partial(Site, directory=options.root))
print('Serving %s on http://127.0.0.1:%d' % (options.root, options.port), flush=True)
server.serve_forever()
