/*
 * Provides the Await steps that give the browser session admin rights. LoginAw finishes at once
 * when the session is already admin. Otherwise it asks for a password in a popup, then runs
 * AdminLoginAw, which fetches the session from the server, keeps or drops the admin flag, caches
 * the session and signals completion.
 */
using System;
using System.Html;
using jQueryApi;
using SudoNsb;

namespace PnxAdmin
{
    public static class Login 
    {
        #region public

        public static void LoginAw(Await awp)
        {
            if (BrowserUser.Session.admin) { awp.Done();  return; }

            var pop = new Pop();
            // The popup waits until jQuery UI is loaded.
            pop.WaitDx(delegate() { return (bool)Script.Literal("jQuery.ui && jQuery.ui.version"); });           
            pop.AddAw(Pop.OkCancelAw, po =>
            {
                po.Msg = "password <input id='BrowserUserPw' type='password'>";
                if (BrowserUser.Session.admin) po.Msg = "<h3 style='text-align:center'>you are currently admin</h3>" + po.Msg;

                // The trimmed password is saved only when OK is pressed.
                po.OkFn = e => { BrowserUser.AdminPassword = jQuery.Select("#BrowserUserPw").GetValue().Trim(); };
                po.FocusTo = "#BrowserUserPw";
            }).AddAw(AdminLoginAw).Commit(awp);
        }

        public static void AdminLoginAw(Await awp)
        {
            BrowserUser.RetrieveSession(data =>
            {
                var session = (SessionData)data;
                if (session.admin) BrowserUser.Session.admin = true;
                else
                {
                    // A failed login clears the saved password, so a later attempt does not send
                    // the rejected one again.
                    BrowserUser.AdminPassword = null;
                    BrowserUser.Session.admin = false;
                }

                BrowserUser.CacheSession();
                awp.Done();
            });
        }

        #endregion
    }
}
