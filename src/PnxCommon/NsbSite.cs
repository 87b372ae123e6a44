/*
 * Runs the given callback once the page's document is ready, through jQuery.
 */
using System;
using jQueryApi;

namespace PnxCommon
{
    public static class NsbSite
    {
        public static void NsbReady(Action fn) => jQuery.OnDocumentReady(fn);
    }
}
