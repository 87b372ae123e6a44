// Stands in for Script#'s System and System.Html import libraries.
using System.Runtime.InteropServices.JavaScript;

namespace System
{
    public static partial class Script
    {
        /// <summary>
        /// Runs the text through eval and yields only a boolean; Script# inlines the expression and
        /// keeps its value.
        /// </summary>
        public static object Literal(string script) => Eval("!!(" + script + ")");

        [JSImport("globalThis.eval")]
        private static partial bool Eval(string script);
    }

    public partial class Dictionary
    {
        JSObject _o;

        public static explicit operator Dictionary(JSObject o) => new Dictionary { _o = o };

        public object this[string key] => Get(_o, key);
        public string[] Keys => KeysOf(_o);

        [JSImport("globalThis.Reflect.get")]
        [return: JSMarshalAs<JSType.Any>]
        private static partial object Get(JSObject o, string key);

        [JSImport("globalThis.Object.keys")]
        private static partial string[] KeysOf(JSObject o);
    }

    public static class StringExtensions
    {
        public static string EncodeUriComponent(this string s) => Uri.EscapeDataString(s);
    }
}

namespace System.Html
{
    public static class Document
    {
        public static JSObject Body => JSHost.GlobalThis.GetPropertyAsJSObject("document").GetPropertyAsJSObject("body");
    }
}
