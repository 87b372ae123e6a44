/*
 * Shows popup divs that serve as Await steps: the OK button runs OkFn, removes the div and calls
 * Done to resume the chain, while Cancel only removes the div, so the chain stops there.
 */
using System;
using System.Html;
using jQueryApi;

namespace SudoNsb
{
    public class Pop : Await
    {
        public string Msg;
        public Action<jQueryEvent> OkFn;
        public string FocusTo;

        public static void OkCancelAw(Await aw, Action<Pop> fn)
        {
            // The cast requires the Await running the chain to be a Pop; otherwise it throws.
            var po = (Pop)aw;
            fn(po);
            var div = po.Show(aw);
            jQuery.FromHtml("<button>Cancel</button>").AppendTo(div).Click(e => div.Remove());
            jQuery.Select(po.FocusTo).Focus();
        }

        public static void OkAw(Await aw, object msg) => new Pop { Msg = (string)msg }.Show(aw);

        public static void CloseAll() => jQuery.Select("div.Pop").Remove();

        jQueryObject Show(Await aw)
        {
            var div = jQuery.FromHtml("<div class='Pop'/>").AppendTo(Document.Body).Append(Msg);
            jQuery.FromHtml("<button>OK</button>").AppendTo(div).Click(e =>
            {
                OkFn?.Invoke(e);
                div.Remove();
                aw.Done();
            });
            return div;
        }
    }
}
