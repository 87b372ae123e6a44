/*
 * Keeps the admin flag and password in static fields seeded from sessionStorage, so they last
 * across reloads in the tab. CacheSession writes them back, and Logout clears them, caches the
 * cleared values and reloads the page. RetrieveSession posts the password and hands the server's
 * admin answer to its callback as a new SessionData, leaving Session unchanged.
 */
using System;
using System.Runtime.InteropServices.JavaScript;
using jQueryApi;

namespace SudoNsb
{
    public class SessionData
    {
        public bool admin;
    }

    public static partial class BrowserUser
    {
        /// <summary>
        /// Only the exact text "True", as written by bool.ToString, counts as admin; a missing key
        /// yields null from sessionStorage and so gives false.
        /// </summary>
        public static SessionData Session = new SessionData { admin = GetItem("admin") == "True" };
        public static string AdminPassword = GetItem("AdminPassword");

        public static void RetrieveSession(Action<object> fn) =>
            jQuery.Post("/files/pnx/App/session.php", "password=" + (AdminPassword ?? "").EncodeUriComponent(),
                data => fn(new SessionData { admin = (bool)((Dictionary)data)["admin"] }));

        public static void CacheSession()
        {
            SetItem("admin", Session.admin.ToString());
            SetItem("AdminPassword", AdminPassword ?? "");
        }

        public static void Logout(jQueryEvent e)
        {
            Session.admin = false;
            AdminPassword = null;
            CacheSession();
            Reload();
        }

        [JSImport("globalThis.sessionStorage.getItem")]
        private static partial string GetItem(string key);

        [JSImport("globalThis.sessionStorage.setItem")]
        private static partial void SetItem(string key, string value);

        [JSImport("globalThis.location.reload")]
        private static partial void Reload();
    }
}
