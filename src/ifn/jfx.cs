using System.IO;

namespace ifn
{
    /// <summary>
    /// The text output a JSON writer of build B writes through: plain writes of strings,
    /// characters and formatted text to a TextWriter it owns.
    /// </summary>
    public class jfx
    {
        private readonly TextWriter output;

        public jfx(TextWriter output)
        {
            Lraj.eraw.uYtZJ6();
            this.output = output;
        }

        public void K2Ru(string value)
        {
            output.Write(value);
        }

        public void Q2RE(char value)
        {
            output.Write(value);
        }

        public void q2RR(string format, params object[] args)
        {
            if (args.Length == 0)
                output.Write(format);
            else
                output.Write(format, args);
        }

        /// <summary>
        /// Flushes and closes the TextWriter (and the stream under it).
        /// </summary>
        public void Close()
        {
            output.Close();
        }
    }
}
