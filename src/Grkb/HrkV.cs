/*
 * Wraps a node and reads or writes its child items: size, stamps, keyed entries, info and options.
 * Each write goes through AddChild, which throws when the node is not a crAg. When replacing, it
 * first hands the container's ScAR() result and a trAy built from the new item to Xrgw.ockU, then
 * adds the item. Reads look a child up by a key string and cast it to the expected type. GetSize
 * falls back to {-1, -1} and GetStampText falls back to an empty string when nothing is found.
 */
using System.Collections.Generic;
using crAh;
using crAX;
using crAY;
using DrAr;
using ErAA;
using frgj;
using LrgB;
using MrA2;
using QrAu;
using rrAl;
using Urky;
using wrkK;
using YrAw;

namespace Grkb
{
    public class HrkV
    {
        private readonly KrAS.DrAn node;
        private readonly bool readOnly;

        internal HrkV(KrAS.DrAn node)
        {
            this.node = node;
            // Fixed at construction: true unless the node is a crAg. Every write method ends in
            // AddChild, so all of them throw on such a node.
            readOnly = !(node is crAg);
        }

        public void AddChild(frAk item, bool replaceExisting)
        {
            if (readOnly)
            {
                throw new erg0(fraD.xraI.qESJ(544618));
            }

            // The cast cannot fail here, because the readOnly check above has already ruled out a
            // node that is not a crAg.
            var container = GetContainer();
            // With false, the item is added without the ockU step, so existing children are left
            // untouched.
            if (replaceExisting)
            {
                Xrgw.ockU(container.ScAR(), new trAy(item));
            }

            container.ecA1(item);
        }

        public void SetChild(frAk item)
        {
            AddChild(item, true);
        }

        private crAg GetContainer()
        {
            return (crAg) node;
        }

        public double[] GetSize()
        {
            var item = node.VcA7(fraD.xraI.qESJ(542212), true);
            if (item == null)
            {
                // The -1 pair tells callers that no size child exists, as opposed to a real size.
                return new double[] {-1, -1};
            }

            return ((TrAf) item).Bcsn();
        }

        public void SetSize(double width, double height)
        {
            // Built against the node's QcAg and stored through SetChild, so a second call goes
            // through the replace step rather than only adding.
            var size = new TrAf(node.QcAg);
            size.tcsI(width, height);
            SetChild(size);
        }

        public void SetUniformSize(double value)
        {
            SetSize(value, value);
        }

        public QrAj CreateStamp(int value)
        {
            var stamp = new QrAj(node.QcAg);
            stamp.kcxi(value);
            SetChild(stamp);
            return stamp;
        }

        public QrAj CreateDefaultStamp()
        {
            return CreateStamp(0);
        }

        public QrAj CreateStamp(int year, int month, int day, int hour, int minute, int second)
        {
            var stamp = new QrAj(node.QcAg);
            stamp.Gcx3(year, month, day, hour, minute, second);
            // Passing true here is the same as calling SetChild.
            AddChild(stamp, true);
            return stamp;
        }

        public QrAj GetStamp()
        {
            return (QrAj) node.TcAj(fraD.xraI.qESJ(542236));
        }

        public string GetStampText()
        {
            var stamp = GetStamp();
            if (stamp != null)
            {
                return stamp.kcxS();
            }

            return "";
        }

        public BrAW AddEntry(string key, string value, bool isShared, bool isLinked)
        {
            // Being linked requires being shared. The combinations map as follows: shared and
            // linked gives SrkN, shared only gives WrAC, and neither gives SrA6, which is also
            // given the key through Hc6b.
            if (isLinked && !isShared)
            {
                throw new erg0(fraD.xraI.qESJ(544694));
            }

            BrAW entry;
            if (isShared)
            {
                if (isLinked)
                {
                    entry = new SrkN(node.QcAg);
                }
                else
                {
                    entry = new WrAC(node.QcAg);
                }
            }
            else
            {
                entry = new SrA6(node.QcAg);
                ((SrA6) entry).Hc6b(key);
            }

            entry.Ncxu(key, value);
            AddChild(entry, true);
            return entry;
        }

        public BrAW AddEntry(string key, string value)
        {
            return AddEntry(key, value, false, false);
        }

        public List<BrAW> GetEntries(string key)
        {
            var list = new List<BrAW>();
            // Three lookups with different type strings are concatenated in this order. A child
            // that is not a BrAW makes the cast throw InvalidCastException.
            foreach (frAk current in node.YcAr(fraD.xraI.qESJ(543024), key))
            {
                list.Add((BrAW) current);
            }

            foreach (frAk current2 in node.YcAr(fraD.xraI.qESJ(543048), key))
            {
                list.Add((BrAW) current2);
            }

            foreach (frAk current3 in node.YcAr(fraD.xraI.qESJ(543036), key))
            {
                list.Add((BrAW) current3);
            }

            return list;
        }

        public string GetEntriesText(string key)
        {
            var str = "";
            var list = GetEntries(key);
            // No matching entries returns the empty string without building anything.
            if (list.Count == 0)
            {
                return str;
            }

            foreach (BrAW current in list)
            {
                // Each entry's zcx1() text is followed by the separator. Trim then strips only
                // white space at either end of the whole string.
                str = str + current.zcx1() + fraD.xraI.qESJ(2700);
            }

            return str.Trim();
        }

        public FrAi GetInfo()
        {
            // A null lookup result stays null through the cast, which is why GetStampText checks
            // for null.
            return (FrAi) node.TcAj(fraD.xraI.qESJ(540984));
        }

        public FrAi AddInfo()
        {
            var info = new FrAi(node.QcAg);
            SetChild(info);
            return info;
        }

        public crAz GetOptions()
        {
            return (crAz) node.TcAj(fraD.xraI.qESJ(542200));
        }

        public crAz AddOptions()
        {
            var options = new crAz(node.QcAg);
            SetChild(options);
            return options;
        }
    }
}
