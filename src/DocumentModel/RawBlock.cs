/*
 * Block exposing a read-only string through the Data property.
 */
namespace DocumentModel
{
    public class RawBlock : Block
    {
        readonly string data;
        public string Data
        {
            get
            {
                return data;
            }
        }
    }
}
