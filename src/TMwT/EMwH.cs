/*
 * Adds, finds and describes child items of an owner nMBf. Edits are allowed only when the owner is
 * a UMBD. Every creating method builds a new item on the owner's aMBk and passes it through TMwj,
 * which can select the item first and then hands it to oMBJ. Readers fetch existing children by
 * key with OMBS or tMBu and cast them to the expected type. A missing child gives null, or a
 * fallback value where the method supplies one.
 */
using System.Collections.Generic;
using aME0;
using aMEX;
using dM34;
using dMEp;
using fMiK;
using GMBC;
using iMBM;
using IMGH;
using lLQ0;
using pMw9;
using RMEk;
using uMBv;
using uMTr;
using WMGv;
using XMYN;

namespace TMwT
{
    public class EMwH
    {
        private readonly nMBf owner;
        private readonly bool isReadOnly;

        /// <summary>
        /// The read-only flag is fixed here from the owner's runtime type, and it decides whether
        /// TMwj throws.
        /// </summary>
        internal EMwH(nMBf nMBf)
        {
            owner = nMBf;
            if (nMBf is UMBD)
            {
                isReadOnly = false;
                return;
            }
            isReadOnly = true;
        }

        /// <summary>
        /// When select is true, the item is wrapped in an oMBA and passed to hMBg on the object
        /// from AMBz. This happens before oMBJ receives the item.
        /// </summary>
        public void TMwj(xMYg wid, bool select)
        {
            UMBD editable = AsEditable();
            if (isReadOnly)
            {
                throw new jMTx(ELQe.ULf1(532498));
            }
            if (select)
            {
                editable.AMBz().hMBg(new oMBA(wid));
            }
            editable.oMBJ(wid);
        }

        /// <summary>
        /// Shorthand that always selects the item.
        /// </summary>
        public void MMwb(xMYg wid)
        {
            TMwj(wid, true);
        }

        private UMBD AsEditable()
        {
            return (UMBD)owner;
        }

        /// <summary>
        /// If no child is found, it returns {-1.0, -1.0}. A found child must be a CMG9, or the cast
        /// throws.
        /// </summary>
        public double[] JMwB()
        {
            xMYg found = owner.tMBu(ELQe.ULf1(530092), true);
            if (found != null)
            {
                return ((CMG9)found).lMGj();
            }
            return new double[2]
            {
                -1.0,
                -1.0
            };
        }

        /// <summary>
        /// Builds a new size item, sets it through xMGi and adds it selected. yMw3 passes one value
        /// for both, so 5 becomes (5, 5).
        /// </summary>
        public void rMwY(double width, double height)
        {
            CMG9 size = new CMG9(owner.aMBk);
            size.xMGi(width, height);
            MMwb(size);
        }

        public void yMw3(double a)
        {
            rMwY(a, a);
        }

        /// <summary>
        /// Sets anc on the new fill through lME7. dMwE uses 0.
        /// </summary>
        public bMEa PMwG(int anc)
        {
            bMEa fill = new bMEa(owner.aMBk);
            fill.lME7(anc);
            MMwb(fill);
            return fill;
        }

        public bMEa dMwE()
        {
            return PMwG(0);
        }

        public bMEa sMww(int r, int g, int b, int fromCs, int toCs, int transparency)
        {
            bMEa fill = new bMEa(owner.aMBk);
            fill.tMED(r, g, b, fromCs, toCs, transparency);
            TMwj(fill, true);
            return fill;
        }

        public bMEa iMwt()
        {
            // A null from OMBS casts to null, and EMwd turns that into "".
            return (bMEa)owner.OMBS(ELQe.ULf1(530116));
        }

        public string EMwd()
        {
            bMEa fill = iMwt();
            if (fill != null)
            {
                return fill.VMER();
            }
            return "";
        }

        /// <summary>
        /// The flags pick the class: (false, false) gives CM35 with iM3p(type), (true, true) gives
        /// uMws and (true, false) gives TMEe. (false, true) throws before anything is built.
        /// </summary>
        public XMEW WMwm(string type, string parameters, bool forceReplaceChildren, bool forceSiblingOrder)
        {
            XMEW entry;
            if (forceSiblingOrder && !forceReplaceChildren)
            {
                throw new jMTx(ELQe.ULf1(532574));
            }
            if (!forceReplaceChildren)
            {
                entry = new CM35(owner.aMBk);
                ((CM35)entry).iM3p(type);
            }
            else if (forceSiblingOrder)
            {
                entry = new uMws(owner.aMBk);
            }
            else
            {
                entry = new TMEe(owner.aMBk);
            }
            entry.TMEu(type, parameters);
            TMwj(entry, true);
            return entry;
        }

        public XMEW pMwh(string type, string parameters)
        {
            return WMwm(type, parameters, false, false);
        }

        /// <summary>
        /// Results come from three dMBZ queries, in query order, and every item must cast to XMEW.
        /// </summary>
        public List<XMEW> EMwo(string axType)
        {
            List<XMEW> list = new List<XMEW>();
            foreach (xMYg item in owner.dMBZ(ELQe.ULf1(530904), axType))
            {
                list.Add((XMEW)item);
            }
            foreach (xMYg item2 in owner.dMBZ(ELQe.ULf1(530928), axType))
            {
                list.Add((XMEW)item2);
            }
            foreach (xMYg item3 in owner.dMBZ(ELQe.ULf1(530916), axType))
            {
                list.Add((XMEW)item3);
            }
            return list;
        }

        /// <summary>
        /// Each AMES value is followed by the ELQe.ULf1(2700) string. Trim strips only whitespace
        /// at the ends, and an empty list yields "".
        /// </summary>
        public string sMwQ(string axType)
        {
            List<XMEW> list = EMwo(axType);
            string text;
            if (list.Count == 0)
            {
                text = "";
            }
            else
            {
                text = "";
                foreach (XMEW item in list)
                {
                    text = text + item.AMES() + ELQe.ULf1(2700);
                }
            }
            return text.Trim();
        }

        public yMGf tMwf()
        {
            return (yMGf)owner.OMBS(ELQe.ULf1(528864));
        }

        /// <summary>
        /// Always creates and adds a new style, even if one already exists.
        /// </summary>
        public yMGf WMwv()
        {
            yMGf style = new yMGf(owner.aMBk);
            MMwb(style);
            return style;
        }

        public KME2 BMwn()
        {
            return (KME2)owner.OMBS(ELQe.ULf1(530080));
        }

        /// <summary>
        /// Like WMwv, it adds a new KME2 each time rather than reusing the one BMwn finds.
        /// </summary>
        public KME2 oMwe()
        {
            KME2 item = new KME2(owner.aMBk);
            MMwb(item);
            return item;
        }
    }
}
