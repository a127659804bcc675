/*
 * Event arguments that carry a column number and its AygU header, both set once in the constructor
 * and read-only after.
 */
using iygO;

namespace ngRu
{
    public class ggRS : System.EventArgs
    {
        readonly int column;
        readonly AygU columnHeader;

        public int Column
        {
            get { return column; }
        }

        public AygU GetColumnHeader() => columnHeader;

        public ggRS(int a, AygU b)
            : base()
        {
            column = a;
            columnHeader = b;
        }
    }
}
