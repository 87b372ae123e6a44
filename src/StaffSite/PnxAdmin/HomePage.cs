/*
 * Builds the site administration panel inside a given element, but only after the browser session
 * has admin rights. The constructor stores the element, adds the page CSS and starts ProtectAdmin,
 * which runs the login step and then renders the buttons and binds their handlers. Republish
 * stores the page and confirms; AdminCopy and LoveCopy post the admin password to the build script
 * and report its "ot" output; ShowLogs covers the page with a table of local error logs.
 */
using System;
using System.Collections.Generic;
using System.Html;
using System.Linq;
using System.Runtime.CompilerServices;
using jQueryApi;
using SudoNsb;
using PnxCommon;
using PnxRetro;

using PnxAdmin;

namespace Project
{
    public class HomePage
    {
        #region css

        /// <summary>
        /// Styles for the full-page log overlay built by ShowLogs and for its table.
        /// </summary>
        const string Css = @"
div.ShowLogs {
    position: absolute;
    top: 0;
    left: 0;
    right: 0;
    bottom: 0;
    margin: 0;
    color: black;
    background: white;
    line-height: 14pt;
    font-size: 12pt;
    z-index: 999999999;
}
div.ShowLogs button {
    position: fixed;
    top: 1px;
    right: 5px;
}
table.LogTable {
    border-collapse: collapse;
}
table.LogTable th, table.LogTable td {
    vertical-align: top;
    font-size: 9pt;
    font-family: courier new;
    white-space: no-wrap;
    border: 1px solid rgba(0,0,0,.15);
    margin: 0;
}
";
        #endregion
        #region html

        /// <summary>
        /// AdminPopRepublish and LoveCopy carry the disabled attribute, so the browser does not
        /// fire their click handlers.
        /// </summary>
        const string Html = @"
<h3>Site Administration</h3>
<dl>
<dt><button id='AdminPopRepublish' disabled>Republish Home Page</button></dt>
<dt><button id='AdminLogout'>Log out</button></dt> 
<dt><button id='AdminCopy'>Copy PnxRetro files</dt>
<dt><button id='LoveCopy' disabled>Copy Main to Love</dt>
<dt><button id='ShowLogs'>Show logs</button></dt>
</dl>
<xmp id='CopyOut'></xmp>
";
        #endregion

        readonly jQueryObject _div;

        public HomePage( jQueryObject div )
        {
            _div = div;

            // The key is the type's full name, so building several HomePage instances adds this
            // CSS once.
            MyCss.AddStyleOnce(typeof(HomePage).FullName, Css);
            ProtectAdmin();
        }

        #region Login

        void ProtectAdmin()
        {
            new Await().
                AddAw(Login.LoginAw).
                AddDx(aw =>
            {
                // A session that is still not admin aborts this chain and calls ProtectAdmin
                // again, so the password prompt repeats and nothing is rendered.
                if (!BrowserUser.Session.admin) { aw.Abort(); ProtectAdmin(); return; }

                _div.Html(Html);

                // Handlers are bound only after the markup above is inserted, because the
                // selectors need the buttons to exist.
                jQuery.Select("#AdminPopRepublish").Click(Republish);
                jQuery.Select("#AdminCopy").Click(AdminCopy);
                jQuery.Select("#AdminLogout").Click(Logout);
                jQuery.Select("#LoveCopy").Click(LoveCopy);
                jQuery.Select("#ShowLogs").Click(ShowLogs);
            }).Commit();
        }
        #endregion
        #region Actions

        public static void Republish(jQueryEvent e)
        {
            Pop.CloseAll();
            // Pop.OkAw is queued after the store step and the result check, so the confirmation
            // appears only once those steps have run.
            new Await().AddAw(RewritePage.StoreDocAw).AddAw(Await.RequireResultAw, true).
                AddAw(Pop.OkAw, "Home page published").Commit();
        }

        public static void Logout(jQueryEvent e)
        {
            Pop.CloseAll();

            BrowserUser.Logout(e);
        }

        public static void AdminCopy(jQueryEvent e)
        {
            Surface.Spinner(true);
            // A null admin password is sent as an empty value. It is URI-encoded because it goes
            // into a form-encoded body.
            jQuery.Post("/files/pnx/App/site.build.php?cmd=copyToChildren", "password=" + (BrowserUser.AdminPassword ?? "").EncodeUriComponent(), data =>
            {
                Surface.Spinner(false);
                
                var dyn = (Dictionary)data;
                Inform.Debug((string)dyn["ot"]);

                // The output goes into an xmp element, so any markup in it is shown as plain text.
                jQuery.Select("#CopyOut").Append((string)dyn["ot"]);
            });
        }

        public static void LoveCopy(jQueryEvent e)
        {
            Surface.Spinner(true);
            jQuery.Post("/files/pnx/App/site.build.php?cmd=copyToLove", "password=" + (BrowserUser.AdminPassword ?? "").EncodeUriComponent(), data =>
            {
                Surface.Spinner(false);

                var dyn = (Dictionary)data;
                // Unlike AdminCopy, this output goes only to the debug log and is not shown on the
                // page.
                Inform.Debug((string)dyn["ot"]);

            });
        }
        #endregion
        #region Logs

        public static void ShowLogs(jQueryEvent e)
        {
            // The overlay is attached to the body with a very high z-index, and the done button
            // removes it.
            var div = jQuery.FromHtml("<div class='ShowLogs'/>").AppendTo(Document.Body);
            jQuery.FromHtml("<button>done</button>").AppendTo(div).Click( evt => div.Remove());

            new Await().
                AddAw(LocalExceptions.GetErrorLogsAw).
                AddDx(aw =>
            {
                var list = (List<Dictionary>)aw.Result;
                // Reversing the list puts the last stored entry in the first row.
                list.Reverse();

                // The "i" and "b" fields are left out of the table.
                Tables.AsTable(list, new TableOptions { skip = new List<string>(new string[] { "i", "b" }) }).AppendTo(div).AddClass("LogTable");
            }).Commit();
        }
        #endregion
    }
}
