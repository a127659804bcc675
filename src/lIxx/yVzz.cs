/*
 * Replaces every value and property name written to the underlying writer with a short generated
 * id, and records which value each id stands for. Both constructors open a "types" array, and each
 * write call looks up or creates an id in typeIds before writing it. Equal values reuse the same
 * id. Finish closes that array and then appends a "useTypes" section that pairs each id with its
 * original value. Ids come from a running counter and skip every entry in reservedIds.
 */
using lIxx;
using System;
using System.Collections.Generic;
using System.IO;

#nullable disable
namespace lIxx
{
    public class yVzz : UVpG.nVp3
    {
        /// <summary>
        /// Strings GetTypeId must never hand out. The list is built once and shared by all
        /// instances. Because "null" is in it, no generated id can equal the literal that MLDb
        /// writes.
        /// </summary>
        private static readonly zVPW.PVPe<string> reservedIds;
        private bool finished;
        /// <summary>
        /// Last number tried by GetTypeId. It starts at 0, so the first attempt uses 1. It also
        /// advances for candidates rejected as reserved.
        /// </summary>
        private int idCounter;
        /// <summary>
        /// Maps each written value or name to its id, and is enumerated by WriteUseTypes. Keys
        /// compare as boxed objects, so int 5 and long 5 are separate entries with separate ids.
        /// </summary>
        private readonly Dictionary<object, string> typeIds;
        private readonly Dictionary<Guid, string> guidIds;

        static yVzz()
        {
            dLvA.DLvO.MTTr();
            zVPW.PVPe<string> ids = new zVPW.PVPe<string>();
            ids.Add(lLQ0.ELQe.ULf1(227904));
            ids.Add(lLQ0.ELQe.ULf1(227924));
            ids.Add(lLQ0.ELQe.ULf1(227936));
            ids.Add(lLQ0.ELQe.ULf1(227960));
            ids.Add(lLQ0.ELQe.ULf1(227974));
            ids.Add(lLQ0.ELQe.ULf1(227992));
            ids.Add(lLQ0.ELQe.ULf1(228004));
            ids.Add(lLQ0.ELQe.ULf1(228014));
            ids.Add(lLQ0.ELQe.ULf1(228030));
            ids.Add(lLQ0.ELQe.ULf1(228044));
            ids.Add(lLQ0.ELQe.ULf1(228060));
            ids.Add(lLQ0.ELQe.ULf1(228082));
            ids.Add(lLQ0.ELQe.ULf1(228110));
            ids.Add(lLQ0.ELQe.ULf1(228122));
            ids.Add(lLQ0.ELQe.ULf1(228140));
            ids.Add(lLQ0.ELQe.ULf1(228150));
            ids.Add(lLQ0.ELQe.ULf1(228162));
            ids.Add(lLQ0.ELQe.ULf1(61196));
            ids.Add(lLQ0.ELQe.ULf1(228174));
            ids.Add(lLQ0.ELQe.ULf1(228186));
            ids.Add(lLQ0.ELQe.ULf1(228200));
            ids.Add(lLQ0.ELQe.ULf1(228214));
            ids.Add(lLQ0.ELQe.ULf1(228228));
            ids.Add(lLQ0.ELQe.ULf1(228244));
            ids.Add(lLQ0.ELQe.ULf1(228260));
            ids.Add(lLQ0.ELQe.ULf1(228272));
            ids.Add(lLQ0.ELQe.ULf1(228290));
            ids.Add(lLQ0.ELQe.ULf1(228300));
            ids.Add(lLQ0.ELQe.ULf1(228322));
            ids.Add(lLQ0.ELQe.ULf1(228336));
            ids.Add("null");
            ids.Add(lLQ0.ELQe.ULf1(1678));
            ids.Add(lLQ0.ELQe.ULf1(228350));
            ids.Add(lLQ0.ELQe.ULf1(228364));
            ids.Add(lLQ0.ELQe.ULf1(220468));
            ids.Add(lLQ0.ELQe.ULf1(228374));
            ids.Add(lLQ0.ELQe.ULf1(228384));
            ids.Add(lLQ0.ELQe.ULf1(228404));
            ids.Add(lLQ0.ELQe.ULf1(228424));
            ids.Add(lLQ0.ELQe.ULf1(228442));
            ids.Add(lLQ0.ELQe.ULf1(228458));
            ids.Add(lLQ0.ELQe.ULf1(228478));
            ids.Add(lLQ0.ELQe.ULf1(228490));
            ids.Add(lLQ0.ELQe.ULf1(228512));
            ids.Add(lLQ0.ELQe.ULf1(228522));
            ids.Add(lLQ0.ELQe.ULf1(228540));
            ids.Add(lLQ0.ELQe.ULf1(228548));
            ids.Add(lLQ0.ELQe.ULf1(228564));
            ids.Add(lLQ0.ELQe.ULf1(228576));
            ids.Add(lLQ0.ELQe.ULf1(228592));
            ids.Add(lLQ0.ELQe.ULf1(228616));
            ids.Add(lLQ0.ELQe.ULf1(228632));
            ids.Add(lLQ0.ELQe.ULf1(228652));
            ids.Add(lLQ0.ELQe.ULf1(228660));
            ids.Add(lLQ0.ELQe.ULf1(228676));
            ids.Add(lLQ0.ELQe.ULf1(228690));
            ids.Add(lLQ0.ELQe.ULf1(228704));
            ids.Add(lLQ0.ELQe.ULf1(156946));
            ids.Add(lLQ0.ELQe.ULf1(228720));
            ids.Add(lLQ0.ELQe.ULf1(228736));
            reservedIds = ids;
        }

        public yVzz(Stream stream)
          : base(stream)
        {
            dLvA.DLvO.MTTr();
            typeIds = new Dictionary<object, string>();
            guidIds = new Dictionary<Guid, string>();
            WriteTypesHeader();
        }

        public yVzz(TextWriter writer)
          : base(writer)
        {
            dLvA.DLvO.MTTr();
            typeIds = new Dictionary<object, string>();
            guidIds = new Dictionary<Guid, string>();
            WriteTypesHeader();
        }

        /// <summary>
        /// Runs in both constructors, so the types array is already open before the first value
        /// arrives.
        /// </summary>
        private void WriteTypesHeader()
        {
            GVzV().FV2H("\"types\":[");
        }

        /// <summary>
        /// Call this once, after the last value. The types section is closed before the table is
        /// written, so ids handed out after this point never appear in useTypes.
        /// </summary>
        public override void Finish()
        {
            finished = true;
            GVzV().AV2j("]}", Array.Empty<object>());
            WriteUseTypes();
            GVzV().FV2H(lLQ0.ELQe.ULf1(227824));
        }

        private void WriteUseTypes()
        {
            // With no ids assigned, the useTypes section is left out entirely.
            if (typeIds.Count == 0)
                return;
            bool first = true;
            GVzV().FV2H(",\"useTypes\":[");
            foreach (KeyValuePair<object, string> entry in typeIds)
            {
                // The separator goes only between entries, never before the first one.
                if (first)
                    first = false;
                else
                    GVzV().FV2H(lLQ0.ELQe.ULf1(3172));
                GVzV().FV2H(entry.Value);
                GVzV().FV2H("],");
                WriteTypeKey(entry.Key);
            }
            GVzV().FV2H("]");
        }

        private void WriteGuid(Guid value)
        {
            string str = FormatGuid(value);
            EVp8(str, true);
        }

        private string FormatGuid(Guid value) => value.ToString("D").ToLower();

        /// <summary>
        /// Guids and uints get their own formats; any other key goes through bVzg.
        /// </summary>
        private void WriteTypeKey(object key)
        {
            if (key is Guid guid)
            {
                WriteGuid(guid);
            }
            else if (key is uint number)
            {
                EV2L.BV2q writer = GVzV();
                string prefix = "\"";
                // x8 pads to eight lowercase hex digits, so 255 is written as 000000ff after the
                // opening quote.
                writer.FV2H(prefix + number.ToString("x8"));
            }
            else
            {
                bVzg(key);
            }
        }

        /// <summary>
        /// A repeat key returns its stored id without touching the counter. For a new key, the
        /// counter goes from 0 to 1 and is passed to OVuq with 52 and the LowerUpperNumbers
        /// ordering. If that string is reserved, the loop tries 2, and so on.
        /// </summary>
        private string GetTypeId(object key)
        {
            string str;
            if (typeIds.TryGetValue(key, out str))
                return str;
            do
            {
                int next = idCounter + 1;
                idCounter = next;
                str = lVuO.SVuU.OVuq(next, 52u, lVuO.SVuU.Ordering.LowerUpperNumbers);
            }
            while (reservedIds.Contains(str));
            typeIds.Add(key, str);
            return str;
        }

        private void WriteSeparator()
        {
            Quaratia.IO.StateFlags flags = wVpn();
            // Nothing is written when both flag checks pass. Otherwise mVpo handles the kVpB case,
            // and every other case gets a plain comma.
            if (PVpj.JVpT.sVpb(flags) && PVpj.JVpT.oVpY(flags))
                return;
            if (PVpj.JVpT.kVpB(flags))
                mVpo();
            else
                GVzV().zV2F(',');
        }

        private void WriteTypeIdRaw(object key)
        {
            string str = GetTypeId(key);
            GVzV().FV2H(str);
        }

        private void WriteValue(object value)
        {
            WriteSeparator();
            string id = GetTypeId(value);
            GVzV().FV2H(id);
            EVpQ();
        }

        /// <summary>
        /// Names use the same typeIds table as values, so a name and a string value with equal text
        /// share one id.
        /// </summary>
        public override void vLDT(string a, bool b = false)
        {
            WriteSeparator();
            WriteTypeIdRaw(a);
            GVzV().zV2F(',');
            FVpd();
        }

        public override void vLDT(Guid a)
        {
            // The guid becomes its lowercase "D" string before lookup. It therefore matches a
            // string name with that text, but not the Guid key used by tLDj(Guid).
            string name = FormatGuid(a);
            vLDT(name, false);
        }

        public override void tLDj(string a, bool b = false)
        {
            // A null string is written as the literal instead, because Dictionary cannot hold a
            // null key.
            if (a == null)
            {
                MLDb();
                return;
            }
            WriteValue(a);
        }

        public override void tLDj(long a, bool b = false)
        {
            // With b set, the bits are read as unsigned. For example, -1 becomes
            // 18446744073709551615 as a ulong, which is a different key from long -1.
            object obj = b ? (object)(ulong)a : a;
            WriteValue(obj);
        }

        public override void tLDj(int a, bool b = false)
        {
            // With b set, int -1 becomes uint 4294967295, and WriteTypeKey later writes that key
            // as ffffffff.
            object obj = b ? (object)(uint)a : a;
            WriteValue(obj);
        }

        public override void tLDj(double a)
        {
            WriteValue((object)a);
        }

        public override void tLDj(bool a)
        {
            WriteValue((object)a);
        }

        public override void tLDj(DateTime a)
        {
            WriteValue((object)a);
        }

        public override void tLDj(Guid a)
        {
            WriteValue((object)a);
        }

        public override void MLDb()
        {
            WriteSeparator();
            GVzV().FV2H("null");
            EVpQ();
        }

        /// <summary>
        /// Opens an object and pushes a state flagged WritingObject and IsFirst before any member
        /// is written.
        /// </summary>
        public override void cLDi()
        {
            WriteSeparator();
            GVzV().FV2H("{");
            JVpf(Quaratia.IO.StateFlags.WritingObject | Quaratia.IO.StateFlags.IsFirst);
        }

        public override void uLDB()
        {
            GVzV().zV2F(')');
            KVpv();
            EVpQ();
        }

        /// <summary>
        /// Opens an array with a state flagged WritingArray and IsFirst; cLD3 writes the matching
        /// bracket.
        /// </summary>
        public override void xLDY()
        {
            WriteSeparator();
            GVzV().zV2F('[');
            JVpf(Quaratia.IO.StateFlags.WritingArray | Quaratia.IO.StateFlags.IsFirst);
        }

        public override void cLD3()
        {
            GVzV().zV2F(']');
            KVpv();
            EVpQ();
        }
    }
}
