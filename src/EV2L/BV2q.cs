using System.IO;

namespace EV2L
{
    /// <summary>
    /// The text output that build A's JSON writers (UVpG.nVp3 and its subclasses) write to: a
    /// thin wrapper of a TextWriter.
    /// </summary>
    public class BV2q
    {
        private readonly TextWriter writer;

        public BV2q(TextWriter writer)
        {
            this.writer = writer;
        }

        public void zV2F(char value)
        {
            writer.Write(value);
        }

        public void wV2s(char value)
        {
            writer.Write(value);
        }

        public void FV2H(string text)
        {
            writer.Write(text);
        }

        /// <summary>Writes format filled with args; with no args the text is written as it is.</summary>
        public void AV2j(string format, params object[] args)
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
