/*
 * Posts the inner markup of the html element to the storeDoc command with the admin password
 * (empty if unset), then stores the reply's ok field in Result and resumes the Await.
 */
using System;
using jQueryApi;
using SudoNsb;

namespace PnxRetro
{
    public static class RewritePage
    {
        public static void StoreDocAw(Await aw) =>
            jQuery.Post("/files/pnx/App/site.build.php?cmd=storeDoc",
                "password=" + (BrowserUser.AdminPassword ?? "").EncodeUriComponent() + "&doc=" + jQuery.Select("html").Html().EncodeUriComponent(), data =>
            {
                aw.Result = ((Dictionary)data)["ok"];
                aw.Done();
            });
    }
}
