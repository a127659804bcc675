using System.IO;
using Quaratia.DocumentModel;
using B12G;
using RepeaterValues;
using cOam;
using DAqb;
using Jymw;
using lLQ0;
using qOZB;
using QOuy;
using wORE;

namespace kyfa
{
    public abstract class Hyfl
    {
        internal static Hyfl nsPA;

        /// <summary>
        /// Builds a record of the value's type code, the result of GetText and one payload entry
        /// chosen by type; an empty value yields an empty record.
        /// </summary>
        public static iOZi vyfk(CellValue data)
        {
            iOZi result = new iOZi();
            if (data.IsEmpty())
            {
                return result;
            }

            result.Add(ELQe.ULf1(95358), (int)data.Type);
            result.Add(ELQe.ULf1(79278), data.GetText());
            DataType type = data.Type;
            switch (type)
            {
                case DataType.Text:
                    result.Add(ELQe.ULf1(35566), data.GetPageId());
                    break;

                case DataType.Image:
                    result.Add(ELQe.ULf1(84232), rAqj.OAqZ(data.GetImage()));
                    break;

                // Only Text, Image and Event add a payload; any other type keeps just the type
                // code and GetText entry.
                case DataType.Event:
                    result.Add(ELQe.ULf1(321570), new InternalObjectReference((RORG)data.GetLiteral()));
                    break;
            }

            return result;
        }

        public static RORG lyfC(object reader, object key, object owner)
        {
            // A null or non-byte-array result makes the lookup miss, so callers get null instead
            // of an exception.
            byte[] bytes = C123.O127().uL2e().wLKc().H1Cf((string)key) as byte[];
            if (bytes == null)
            {
                return null;
            }

            MemoryStream stream = new MemoryStream(bytes, false);
            // The stream is read-only over the stored bytes; the owner's GLnl value is passed only
            // when an owner is given.
            return ((IymE)reader).kyhH(stream, (GOad)owner, true, owner == null ? null : ((GOad)owner).GLnl());
        }

        internal static bool ysPM()
        {
            return nsPA == null;
        }

        internal static Hyfl fsPq()
        {
            return nsPA;
        }
    }
}
