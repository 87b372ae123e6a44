import { dotnet } from './_framework/dotnet.js';

globalThis.errorLogs = () => JSON.parse(localStorage.errorLogs || '[]');
addEventListener('error', e => {
  const logs = errorLogs();
  logs.push({ i: logs.length, time: new Date().toISOString(), msg: e.message, b: navigator.userAgent });
  localStorage.errorLogs = JSON.stringify(logs);
});
globalThis.call = (o, m, a) => a == null ? o[m]() : o[m](a);

await (await dotnet.create()).runMain();
