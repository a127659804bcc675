namespace DocumentModel
{
    /// <summary>
    /// Block node exposing a string through the get-only Data property.
    /// </summary>
    public class RawBlock : BlockElement
    {
        private readonly string data;
        
        public string Data
        {
            get
            {
                return data;
            }
        }
    }
}
