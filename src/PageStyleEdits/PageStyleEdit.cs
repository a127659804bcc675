/*
 * Captures a page's own style and its Guid-keyed QyAt style map so that the page can be set back
 * to them. PageStyleState passes each style through PL6Y both when capturing and when applying.
 * EL59 reports whether the page in M1tQ differs from the state held in N1tf, as a PageStyleState.
 */
using System;
using System.Collections.Generic;

namespace PageStyleEdits
{
    public class PageStyleEdit : Y1to.T1th
    {
        public PageStyleEdit(wORE.RORG page) : base(page)
        {
        }

        public override bool EL59()
        {
            return ((PageStyleState)N1tf).DiffersFrom((oyUQ.gyUo)M1tQ);
        }

        public override X1tj.t1tT WLkz(wORE.RORG page)
        {
            return new PageStyleState((oyUQ.gyUo)page);
        }

        public class PageStyleState : j1t3.u1tB<oyUQ.gyUo>
        {
            private readonly OOzw.gOzE pageStyle;

            private readonly Dictionary<Guid, OOzw.gOzE> widgetStyles;

            public PageStyleState(oyUQ.gyUo page) : base(page)
            {
                pageStyle = (OOzw.gOzE)p1tt.MyStyle.PL6Y();
                widgetStyles = new Dictionary<Guid, OOzw.gOzE>();
                foreach (var keyValuePair in p1tt.QyAt)
                {
                    widgetStyles[keyValuePair.Key] = (OOzw.gOzE)keyValuePair.Value.PL6Y();
                }
            }

            public override void Apply()
            {
                p1tt.MyStyle = (OOzw.gOzE)pageStyle.PL6Y();
                // QyAt is cleared before it is refilled, so keys added after the capture are
                // dropped and the map ends up holding exactly the captured keys.
                p1tt.QyAt.Clear();
                foreach (var dictionaryEntry in widgetStyles)
                {
                    p1tt.QyAt[dictionaryEntry.Key] = (OOzw.gOzE)dictionaryEntry.Value.PL6Y();
                }

                p1tt.GyUa(null);
            }

            public bool DiffersFrom(oyUQ.gyUo page)
            {
                if (!page.MyStyle.SO4n(pageStyle))
                {
                    return true;
                }

                // Returns true when the page style fails SO4n against the captured one, or when
                // eVaz.mVap.All finds an entry that fails HasSameStyle.
                return !eVaz.mVap.All(page.QyAt, HasSameStyle);
            }

            private bool HasSameStyle(KeyValuePair<Guid, OOzw.gOzE> entry)
            {
                // The map is indexed by the page's key, so a key on the page that is missing from
                // the capture throws KeyNotFoundException.
                return entry.Value.SO4n(widgetStyles[entry.Key]);
            }
        }
    }
}
