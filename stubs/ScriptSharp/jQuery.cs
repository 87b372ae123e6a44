// Stands in for Script#'s jQueryApi import library, calling the page's jQuery.
using System;
using System.Runtime.InteropServices.JavaScript;

namespace jQueryApi
{
    /// <summary>
    /// Empty here; Script#'s jQueryEvent exposes the event's properties and methods such as
    /// PreventDefault.
    /// </summary>
    public class jQueryEvent
    {
    }

    public partial class jQueryObject
    {
        readonly JSObject _o;

        public jQueryObject(JSObject o) => _o = o;

        public int Length => _o.GetPropertyAsInt32("length");
        public jQueryObject AppendTo(object target) => Do("appendTo", target is jQueryObject q ? q._o : target);
        public jQueryObject Append(string html) => Do("append", html);
        public jQueryObject AddClass(string name) => Do("addClass", name);
        public jQueryObject Html(string html) => Do("html", html);
        public string Html() => (string)Call(_o, "html", null);
        public string GetValue() => (string)Call(_o, "val", null);
        public jQueryObject Focus() => Do("focus", null);
        public jQueryObject Remove() => Do("remove", null);
        /// <summary>
        /// The handler always gets a new empty jQueryEvent, not the event data jQuery passes to
        /// click handlers.
        /// </summary>
        public jQueryObject Click(Action<jQueryEvent> fn) => new jQueryObject(On(_o, "click", e => fn(new jQueryEvent())));

        jQueryObject Do(string method, object arg) => new jQueryObject((JSObject)Call(_o, method, arg));

        [JSImport("globalThis.call")]
        [return: JSMarshalAs<JSType.Any>]
        private static partial object Call(JSObject o, string method, [JSMarshalAs<JSType.Any>] object arg);

        [JSImport("globalThis.call")]
        private static partial JSObject On(JSObject o, string method, [JSMarshalAs<JSType.Function<JSType.Object>>] Action<JSObject> fn);
    }

    public static partial class jQuery
    {
        public static jQueryObject Select(string selector) => new jQueryObject(Query(selector));
        public static jQueryObject FromHtml(string html) => new jQueryObject(Query(html));

        [JSImport("globalThis.jQuery")]
        private static partial JSObject Query(string selector);

        [JSImport("globalThis.jQuery")]
        public static partial void OnDocumentReady([JSMarshalAs<JSType.Function>] Action fn);

        [JSImport("globalThis.jQuery.post")]
        public static partial void Post(string url, string data, [JSMarshalAs<JSType.Function<JSType.Object>>] Action<JSObject> fn);
    }
}
