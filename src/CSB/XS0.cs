/*
 * Holds a fixed text string beside the name and x, y position handed to the base type, and returns
 * it from SjTb.
 */
namespace CSB
{
    public class XS0 : RSU.YSJ
    {
        private readonly string text;

        public XS0(string text, string name, int x, int y)
      : base(name, x, y)
        {
            Lraj.eraw.uYtZJ6();
            this.text = text;
        }
        public string SjTb()
        {
            return text;
        }
    }
}
