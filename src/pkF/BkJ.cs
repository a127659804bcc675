namespace pkF
{
    /// <summary>
    /// One list of a generated Word document: its numbering id (the w:numId that its paragraphs
    /// refer to) and whether it is bulleted or numbered. Ids come from one counter for the whole
    /// program: the document writer sets it (xTNl) to the first id free in the numbering part, and
    /// each new list takes the next one. Readable twins: NumberingList (DocxGeneratorContext,
    /// BookmarkDocument) and NumberingItem (Quaratia.QuaratiaNetExtensions.Numbering).
    /// </summary>
    public class BkJ
    {
        /// <summary>
        /// Shared by every writer, so it must be set before a document is written; 1 is the first id
        /// of a document without a numbering part (see Dko.NumberingPart.NextNumId).
        /// </summary>
        private static int nextId = 1;

        private readonly int id;
        private readonly bool bulleted;
        private readonly bool numbered;

        private BkJ(bool bulleted, bool numbered)
        {
            this.id = nextId++;
            this.bulleted = bulleted;
            this.numbered = numbered;
        }

        /// <summary>Sets the id that the next list takes (readable: NumberingList.SetStartId).</summary>
        public static void xTNl(int value)
        {
            nextId = value;
        }

        /// <summary>A new bulleted list with the next id (readable: NumberingList.CreateBulleted).</summary>
        public static BkJ VTNE()
        {
            return new BkJ(true, false);
        }

        /// <summary>A new numbered list with the next id (readable: NumberingList.CreateNumbered).</summary>
        public static BkJ yTNI()
        {
            return new BkJ(false, true);
        }

        /// <summary>The list's numbering id (readable: NumberingList.GetId).</summary>
        public int eTNC()
        {
            return id;
        }

        /// <summary>Whether the list is bulleted (readable: Bulleted).</summary>
        public bool UTND()
        {
            return bulleted;
        }

        public bool Numbered
        {
            get { return numbered; }
        }
    }
}
