/*
 * Supplies the fixed answers behind CtQ.ptA: a set of boolean flags, key modifiers and strings,
 * most of them constants. Only JBsO reads live configuration. nCn0 turns a command shortcut into
 * display text by appending one piece for each modifier found in its keys, then the key's own
 * description. The constructor calls VxDz.txDm.oWct5B before anything else.
 */
using SharpDX.Direct2D1;
using Quaratia.RP;
using Quaratia.Constants;
using SharpDX.WIC;
using System.Drawing.Drawing2D;

namespace Bxjc
{
    public class JxjB : CtQ.ptA
    {
        public JxjB()
        {
            VxDz.txDm.oWct5B();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool ECnu() => true;

        /// <summary>
        /// JBsO is the only flag that reads a setting; it is read from Configurations.Active on
        /// each call, so a later change to the active configuration shows up without creating a new
        /// instance.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool JBsO() => Quaratia.Platform.Configuration.Configurations.Active.AllowTeamProjects;

        [System.Runtime.CompilerServices.SpecialName]
        public bool kBsx() => true;

        [System.Runtime.CompilerServices.SpecialName]
        public bool gCnI() => true;

        [System.Runtime.CompilerServices.SpecialName]
        public bool bCn9() => false;

        [System.Runtime.CompilerServices.SpecialName]
        public bool pCnf() => true;

        [System.Runtime.CompilerServices.SpecialName]
        public bool zCnK() => false;

        [System.Runtime.CompilerServices.SpecialName]
        public bool RCno() => true;

        [System.Runtime.CompilerServices.SpecialName]
        public bool CCnj() => true;

        [System.Runtime.CompilerServices.SpecialName]
        public bool NCnL() => false;

        /// <summary>
        /// Both values pass through unchanged: c gets a and d gets b, so Control and Alt come back
        /// as Control and Alt.
        /// </summary>
        public void eCnp(AxKeys a, AxKeys b, out AxKeys c, out AxKeys d)
        {
            d = b;
            c = a;
        }
        /// <summary>
        /// This is a plain equality test, with no subset check, so a combined value matches only
        /// the same combined value.
        /// </summary>
        public bool PCnC(AxKeys a, AxKeys b) => a == b;

        /// <summary>
        /// JCnV, LCnB and FCnw give Control, VCnX gives Alt, and ECn7 and VCnT give ControlAlt.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public AxKeys JCnV() => AxKeys.Control;

        [System.Runtime.CompilerServices.SpecialName]
        public AxKeys VCnX() => AxKeys.Alt;

        [System.Runtime.CompilerServices.SpecialName]
        public AxKeys LCnB() => AxKeys.Control;

        [System.Runtime.CompilerServices.SpecialName]
        public AxKeys ECn7() => AxKeys.ControlAlt;

        [System.Runtime.CompilerServices.SpecialName]
        public AxKeys FCnw() => AxKeys.Control;

        [System.Runtime.CompilerServices.SpecialName]
        public AxKeys VCnT() => AxKeys.ControlAlt;

        /// <summary>
        /// This is read from the current culture at call time, so it can differ between users, for
        /// example a comma under en-US and a semicolon under de-DE.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public string SCnq() => System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;

        /// <summary>
        /// A null shortcut gives an empty string. Otherwise the three checks on DNa.wNu run in a
        /// fixed order, and that order sets the order of the prefixes in the text.
        /// </summary>
        public string nCn0(MelsaVan.Commands.Shortcuts.CommandShortcut a)
        {
            string text = "";
            if (a == null)
            {
                return "";
            }

            AxKeys keys = a.WW9N();
            if (DNa.wNu.eTDt(keys))
            {
                text += wxDc.FxDB.bJku(559088);
            }

            if (DNa.wNu.aTbz(keys))
            {
                text += wxDc.FxDB.bJku(559102);
            }

            if (DNa.wNu.HTDM(keys))
            {
                text += wxDc.FxDB.bJku(559118);
            }

            // The key description always comes last; if no check matched, the result is only that
            // description.
            return text + global::MelsaVan.StringExtensions.Description(DNa.wNu.pTDa(keys));
        }

        /// <summary>
        /// bCnW, qCng and uCnr pass a looked-up string through hVv.VV2.DT1g on every call and cache
        /// nothing.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public string bCnW() => hVv.VV2.DT1g(wxDc.FxDB.bJku(559130));

        [System.Runtime.CompilerServices.SpecialName]
        public string qCng() => hVv.VV2.DT1g(wxDc.FxDB.bJku(559146));

        [System.Runtime.CompilerServices.SpecialName]
        public string uCnr() => hVv.VV2.DT1g(wxDc.FxDB.bJku(559162));

        [System.Runtime.CompilerServices.SpecialName]
        public bool kCnv() => true;

        [System.Runtime.CompilerServices.SpecialName]
        public bool HCnA() => true;
    }
}
