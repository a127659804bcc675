namespace jr6Z
{
    /// <summary>
    /// One affix rule: Condition holds a 256-entry mask table indexed by character code, where bit
    /// i allows that character at position i of the first Lr6D() characters; kr6a() is the text
    /// stripped and Ar6S() the text put in its place. Both texts start empty rather than null.
    /// </summary>
    public class Vr6X
    {
        private readonly int[] condition;

        private int length;

        private string strip;

        private string append;

        public int[] Condition => condition;

        public int Lr6D()
        {
            return length;
        }

        public void Kr6C(int value)
        {
            length = value;
        }

        public string kr6a()
        {
            return strip;
        }

        public string Ar6S()
        {
            return append;
        }

        public Vr6X()
        {
            condition = new int[256];
            strip = "";
            append = "";
        }
    }
}
