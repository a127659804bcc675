using System;

namespace By9s
{
    /// <summary>
    /// Build A's arguments of a tree model's node events (a node added, removed or moved): the
    /// node concerned. Build B holds the same class as HI6.
    /// </summary>
    public class Ty9F : EventArgs
    {
        public Ty9F(byyy.NyyI node)
        {
            Node = node;
        }

        public byyy.NyyI Node { get; }
    }
}
