namespace TextRanges {
    /// <summary> 
    /// Represents a range of text in an attributed string. 
    /// </summary> 
    public class TextRange {
        /// <summary>
        /// Both fields are readonly, so a range never changes once it has been created.
        /// </summary>
        private readonly int start; 
        private readonly int length;

        /// <summary> 
        /// The index of the first value in the range. 
        /// </summary> 
        public int Start { get { return start; } } 

        /// <summary> 
        /// The length of the range. 
        /// </summary> 
        public int Length { get { return length; } } 
        
        /// <summary> 
        /// Create a new range. 
        /// </summary> 
        private TextRange(int start, int length) { 
            this.start = start;
            this.length = length;
        }

        /// <summary>
        /// Copies only the start and length out of the given range, so later changes to that range
        /// do not affect this one. Throws InvalidCastException when the argument is not a
        /// PortableText.IRange.
        /// </summary>
        public static TextRange FromRange(object range) {return new TextRange(((PortableText.IRange)range).Start, ((PortableText.IRange)range).Length);}
    }
}
