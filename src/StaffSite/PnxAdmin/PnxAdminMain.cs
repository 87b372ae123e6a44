/*
 * Picks which admin page to build from the elements on the current page. The work runs in the
 * static constructor once the site is ready, and Main is empty. An element with id Home gets a
 * HomePage, otherwise an element with id Logs gets a LogPage, and with neither nothing is built.
 */
using System.Html;
using System.Linq;
using System.Runtime.CompilerServices;
using jQueryApi;
using SudoNsb;
using PnxCommon;
using PnxRetro;
using Project;

namespace PnxAdmin
{
    public static class PnxAdminMain 
    {
        #region fields

        static jQueryObject _mainEl;
        #endregion

        #region Ctor

        static PnxAdminMain()
        {
            Config.Debug = true;

            NsbSite.NsbReady(delegate()
            {

                _mainEl = jQuery.Select("#Home");
                // #Home is checked first, so a page with both elements only gets the HomePage.
                if (_mainEl.Length > 0)
                {
                    new HomePage(_mainEl);
                    return;
                }

                _mainEl = jQuery.Select("#Logs");
                if (_mainEl.Length > 0)
                {
                    new LogPage(_mainEl);
                    return;
                }
            });
        }

        public static void Main() { }
        #endregion
    }
}
