// Stands in for the site's PHP back end: serves the pages, answers each .php call in JSON, copies no sites.
const http = require('http'), fs = require('fs');
const { ADMIN_PASSWORD, PUBLISHED, PORT = 8080 } = process.env;
const dirs = ['src/wwwroot', 'src/bin/Release/net10.0/wwwroot', 'node_modules/jquery/dist', 'node_modules/jquery-ui/dist'];

http.createServer(async (req, res) => {
  const url = new URL(req.url, 'http://localhost'), cmd = url.searchParams.get('cmd');
  if (url.pathname.endsWith('.php')) {
    let body = '';
    for await (const chunk of req) body += chunk;
    const form = new URLSearchParams(body), admin = form.get('password') === ADMIN_PASSWORD;
    if (admin && cmd == 'storeDoc') fs.writeFileSync(PUBLISHED, form.get('doc'));
    return res.writeHead(200, { 'Content-Type': 'application/json' }).end(JSON.stringify({ admin, ok: admin, ot: `${cmd}: ${admin ? 'done' : 'refused'}\n` }));
  }
  const file = dirs.map(d => `${__dirname}/../${d}${url.pathname.replace(/\/$/, '/index.html')}`)
    .find(f => fs.statSync(f, { throwIfNoEntry: false })?.isFile());
  if (!file) return res.writeHead(404).end();
  if (file.endsWith('.js')) res.setHeader('Content-Type', 'text/javascript');
  fs.createReadStream(file).pipe(res);
}).listen(PORT, '127.0.0.1');
