const { test, before, after } = require('node:test');
const assert = require('node:assert');
const { chromium } = require('playwright-core');

Object.assign(process.env, { PORT: 8417, ADMIN_PASSWORD: 'pw', PUBLISHED: '/tmp/pnxadmin.html' });
require('./stubs/site.js');
const site = 'http://127.0.0.1:8417';
const errors = ['Uncaught Error: <i>second</i>', 'Uncaught Error: first'];
let browser, page;

before(async () => page = await (browser = await chromium.launch({ executablePath: '/usr/bin/chromium', args: ['--no-sandbox'] })).newPage());
after(() => browser.close());

const wait = selector => page.waitForSelector(selector);
const texts = selector => page.$$eval(selector, cells => cells.map(cell => cell.textContent));
const enable = id => page.$eval(id, button => button.disabled = false);

test('login asks again after an empty password', async () => {
  await page.goto(site);
  await page.click('text=OK');
  await page.fill('#BrowserUserPw', 'pw');
  await page.click('text=OK');
  await wait('#AdminCopy');
  assert.ok(!await page.evaluate('localStorage.AdminPassword'));
});

test('copy PnxRetro files shows the output', async () => {
  await page.click('#AdminCopy');
  await wait('#CopyOut:has-text("copyToChildren: done")');
});

test('copy Main to Love logs the output', async () => {
  await enable('#LoveCopy');
  await Promise.all([page.waitForEvent('console', message => message.text() == 'copyToLove: done'), page.click('#LoveCopy')]);
});

test('republish stores the page', async () => {
  await enable('#AdminPopRepublish');
  await page.click('#AdminPopRepublish');
  await wait('text=Home page published');
  assert.match(require('node:fs').readFileSync(process.env.PUBLISHED, 'utf8'), /Site Administration/);
});

test('logs page lists the errors thrown, newest first', async () => {
  await page.goto(site + '/logs.html');
  await wait('text=local error logs empty');
  for (const msg of ['first', '<i>second</i>']) await page.addScriptTag({ content: `throw new Error('${msg}')` });
  await page.reload();
  await wait('table.LogTable');
  assert.deepEqual(await texts('th'), ['time', 'msg']);
  assert.deepEqual(await texts('td:nth-child(2)'), errors);
});

test('show logs lists them until done', async () => {
  await page.goto(site);
  await page.click('#ShowLogs');
  await wait('div.ShowLogs table');
  assert.deepEqual(await texts('div.ShowLogs td:nth-child(2)'), errors);
  await page.click('text=done');
  await page.waitForSelector('div.ShowLogs', { state: 'detached' });
});

test('log out asks for the password again', async () => {
  await page.click('#AdminLogout');
  await wait('#BrowserUserPw');
});
