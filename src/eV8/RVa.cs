using System.IO;

namespace eV8
{
    /// <summary>
    /// The text output that build C's JSON writers (Quaratia.Writer.PrimitiveWriter and tVy.TVb)
    /// write to: a thin wrapper of a TextWriter (build A's EV2L.BV2q).
    /// </summary>
    public class RVa
    {
        private readonly TextWriter writer;

        public RVa(TextWriter writer)
        {
            this.writer = writer;
        }

        public void CTxg(char value)
        {
            writer.Write(value);
        }

        public void TTx3(string text)
        {
            writer.Write(text);
        }

        /// <summary>Writes format filled with args; with no args the text is written as it is.</summary>
        public void sTxK(string format, params object[] args)
        {
            if (args.Length == 0)
                writer.Write(format);
            else
                writer.Write(format, args);
        }

        public void Close()
        {
            writer.Close();
        }
    }
}
