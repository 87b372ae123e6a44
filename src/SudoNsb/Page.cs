/*
 * Small page helpers: debug messages printed only when Config.Debug is set, style blocks added at
 * most once per key, a spinner div, an HTML table built from a list of dictionaries, and the
 * page's error logs loaded into an Await's Result.
 */
using System;
using System.Collections.Generic;
using System.Html;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices.JavaScript;
using jQueryApi;

namespace SudoNsb
{
    public static class Config
    {
        public static bool Debug;
    }

    public static class Inform
    {
        public static void Debug(string msg)
        {
            if (Config.Debug) Console.WriteLine(msg);
        }
    }

    public static class MyCss
    {
        static readonly HashSet<string> Added = new HashSet<string>();

        public static void AddStyleOnce(string key, string css)
        {
            // HashSet.Add returns false for a key already seen, so a later call with that key adds
            // nothing, even if the css differs.
            if (Added.Add(key)) jQuery.FromHtml("<style>" + css + "</style>").AppendTo("head");
        }
    }

    public static class Surface
    {
        public static void Spinner(bool on)
        {
            // Each call with true appends another spinner; false removes every spinner at once.
            if (on) jQuery.FromHtml("<div class='Spinner'>working</div>").AppendTo(Document.Body);
            else jQuery.Select("div.Spinner").Remove();
        }
    }

    public class TableOptions
    {
        public List<string> skip;
    }

    public static class Tables
    {
        public static jQueryObject AsTable(List<Dictionary> list, TableOptions options)
        {
            // Columns are the union of all rows' keys in first-seen order, minus the skip list;
            // options.skip must not be null, or Except throws.
            var keys = list.SelectMany(d => d.Keys).Distinct().Except(options.skip).ToList();
            var rows = list.Select(d => "<tr><td>" + string.Join("</td><td>", keys.Select(k => WebUtility.HtmlEncode(d[k] + ""))) + "</td></tr>");
            return jQuery.FromHtml("<table><tr><th>" + string.Join("</th><th>", keys.Select(WebUtility.HtmlEncode)) + "</th></tr>" + string.Concat(rows) + "</table>");
        }
    }

    public static partial class LocalExceptions
    {
        public static void GetErrorLogsAw(Await aw)
        {
            aw.Result = ErrorLogs().Select(o => (Dictionary)o).ToList();
            aw.Done();
        }

        [JSImport("globalThis.errorLogs")]
        [return: JSMarshalAs<JSType.Array<JSType.Object>>]
        private static partial JSObject[] ErrorLogs();
    }
}
