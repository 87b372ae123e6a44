/*
 * Shows the locally stored error logs inside a given element. The constructor stores the element,
 * adds the table CSS and fetches the logs through an Await chain. Either a heading and a table in
 * reverse of stored order, or a heading saying the logs are empty, is then appended.
 */
using System;
using System.Collections.Generic;
using System.Html;
using System.Linq;

using jQueryApi;
using SudoNsb;

namespace PnxAdmin
{
    public class LogPage
    {
        #region css

        const string Css = @"
table.LogTable { border: 1px solid #DDD; border-collapse: collapse; }
table.LogTable tr { border: 1px solid #DDD; }
table.LogTable td { border: 1px solid #DDD; padding: 0 4px; }
";
        #endregion

        readonly jQueryObject _div;

        public LogPage(jQueryObject div)
        {
            _div = div;

            MyCss.AddStyleOnce(typeof(LogPage).FullName, Css);
            ShowLocalLogs();
        }

        void ShowLocalLogs()
        {
            new Await().AddAw(LocalExceptions.GetErrorLogsAw).
                AddDx(aw =>
                {
                    var list = (List<Dictionary>)aw.Result;
                    // An empty list gets only a heading, with no empty table.
                    if (list.Count > 0)
                    {
                        jQuery.FromHtml("<h3>local error logs</h3>").AppendTo(_div);
                        list.Reverse();

                        // The "i" and "b" fields are left out, as on the home page log overlay.
                        Tables.AsTable(list, new TableOptions { skip = new List<string>(new string[] { "i", "b" }) }).AppendTo(_div).AddClass("LogTable");
                    }
                    else
                    {
                        jQuery.FromHtml("<h3>local error logs empty</h3>").AppendTo(_div);
                    }         
                }).Commit();
        }
    }
}
