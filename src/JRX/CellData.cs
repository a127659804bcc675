using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using System;

namespace JRX
{
    public struct CellData
    {
        /// <summary>
        /// Empty has Type Unknown and a null Value, so GetText returns "" and GetPageId returns
        /// Guid.Empty for it.
        /// </summary>
        public static readonly CellData Empty;

        // Type of the data contained in this piece of data
        private DataType type;

        // The Data
        private object value;

        /// <summary>
        /// Accessor for the Data type
        /// </summary>
        public DataType Type
        {
            get
            {
                return type;
            }

            private set
            {
                type = value;
            }
        }
 
        public string GetTypeName()
        {
            return DataTypeConverterFactory.ToStringDataType(Type);
        }

        /// <summary>
        /// Only text can be empty, and both null and "" count as empty (A's RepeaterValues.CellValue,
        /// C's NJk.BJN).
        /// </summary>
        public bool IsEmpty()
        {
            return Type == DataType.Text && string.IsNullOrEmpty(Value as string);
        }

        // The names below are the ones the B-build callers use; each forwards to the readable member.
        public string B20B() { return GetTypeName(); }

        public string t20a() { return GetText(); }

        public object t20p() { return GetDatum(); }

        public void F20Z(string text) { SetText(text); }

        /// <summary>
        /// Gets the data contained in this piece of Data.
        ///       
        /// null if there is no data
        /// Guid, or a pair of Guid and display text, if the Data is a link to a page
        /// string if the data is text
        /// a pair of image and display text if the data is an image
        /// StringLiteral if the data is a literal
        /// </summary>
        public object Value
        {
            get
            {
                return this.value;
            }

            private set
            {
                this.value = value;
            }
        }

        // Build the static instance
        static CellData()
        {
            // Type and Value have private setters, so the default instance is filled in here and
            // then copied into the readonly field.
            CellData values = new CellData();

            values.Type = DataType.Unknown;
            values.Value = null;

            Empty = values;

            // A text cell holding "" is built here and stored in OR9.TRR.f28x when this type is
            // first used.
            OR9.TRR.f28x = new CellData("");
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="text">Text for the data</param>
        public CellData(string text)
            : this()
        {
            this.SetText(text);
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pageId">The page to link to</param>
        public CellData(Guid pageId)
            : this()
        {
            this.SetPageLink(pageId);
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="imageFile">Reference to image</param>
        /// <param name="displayString">Text string to display</param>
        public CellData(Yl3.ImageAsset imageFile, string displayString)
            : this()
        {
            this.SetImage(imageFile, displayString);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stringLiteral">The String LiteralValue</param>
        public CellData(StringLiteral stringLiteral)
            : this()
        {
            this.SetLiteral(stringLiteral);
        }

        /// <summary>
        /// Sets the Value of this piece of Data
        /// </summary>
        /// <param name="data">value of the datum</param>
        public void SetValue(object data)
        {
            // The checks run in a fixed order; an object matching none of them leaves Type and
            // Value as they were, and null matches none of them.
            string txt = data as string;
            if (txt != null)
            {
                SetText(txt);
                return;
            }

            if (data is Guid)
            {
                SetPageLink((Guid)data);
                return;
            }

            StringLiteral literal = data as StringLiteral;
            // The cast to object compares the reference directly, so any equality operator
            // StringLiteral defines is not used.
            if ((object)literal != null)
            {
                SetLiteral(literal);
                return;
            }

            if (data is ValueTypes.ValuePair<Guid, string>)
            {
                var tuple = (ValueTypes.ValuePair<Guid, string>)data;
                SetPageLink(tuple.First, tuple.Second);
                return;
            }

            if (data is ValueTypes.ValuePair<Yl3.ImageAsset, string>)
            {
                var tuple2 = (ValueTypes.ValuePair<Yl3.ImageAsset, string>)data;
                SetImage(tuple2.First, tuple2.Second);
                return;
            }
        }


        /// <summary>
        /// Sets the data to Text Data
        /// </summary>
        /// <param name="text">Text for the Data</param>
        public void SetText(string text)
        {
            Type = DataType.Text;
            Value = text;
        }


        /// <summary>
        /// Sets the data to be a link to a Page
        /// </summary>
        /// <param name="pageId">The page to link to</param>
        public void SetPageLink(Guid pageId)
        {
            Type = DataType.Page;
            Value = pageId;
        }


        /// <summary>
        /// The page id and display text are stored as a pair, so Value is no longer a bare Guid;
        /// GetPageId and GetDatum handle both forms.
        /// </summary>
        public void SetPageLink(Guid pageId, string displayString)
        {
            Type = DataType.Page;
            Value = new ValueTypes.ValuePair<Guid, string>(pageId, displayString);
        }


        /// <summary>
        /// Sets the data to be an Image Data
        /// </summary>
        /// <param name="imageFile">Reference to image</param>
        /// <param name="displayString">Text string to display</param>
        public void SetImage(Yl3.ImageAsset imageFile, string displayString)
        {
            Type = DataType.Image;
            Value = new ValueTypes.ValuePair<Yl3.ImageAsset, string>(imageFile, displayString);
        }


        /// <summary>
        /// Sets the Data to be a String Literal
        /// </summary>
        /// <param name="literal">The string literal to set</param>
        public void SetLiteral(StringLiteral literal)
        {
            // This setter assigns Value before Type, unlike the other setters; since this is a
            // struct with no other code between, the order has no visible effect.
            Value = literal;
            Type = DataType.Literal;
        }

        /// <summary>
        /// Gets the text that this Data represents as a string
        /// </summary>
        /// <returns>The text or the display of the data</returns>
        public string GetText()
        {
            // A page cell stored as a bare Guid has no display text and falls through to the final
            // branch, returning "".
            if (Type == DataType.Page && Value is ValueTypes.ValuePair<Guid, string>)
            {
                ValueTypes.ValuePair<Guid, string> pageData = (ValueTypes.ValuePair<Guid, string>)Value;
                return pageData.Second;
            }
            else if (Type == DataType.Image)
            {
                // This cast assumes an Image cell always holds the pair written by SetImage.
                ValueTypes.ValuePair<Yl3.ImageAsset, string> imageData = (ValueTypes.ValuePair<Yl3.ImageAsset, string>)Value;
                return imageData.Second;
            }
            else if (Type == DataType.Literal)
            {
                return ((StringLiteral)Value).LiteralTextValue;
            }
            else if (Type == DataType.Text)
            {
                return (string)Value;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// This does not check Type; it reads the id from either page form, and returns Guid.Empty
        /// for every other kind of data.
        /// </summary>
        public Guid GetPageId()
        {
            if (Value is ValueTypes.ValuePair<Guid, string>)
            {
                var linkDatum = (ValueTypes.ValuePair<Guid, string>)Value;
                return linkDatum.First;
            }
            else if (Value is Guid)
            {
                return (Guid)Value;
            }
            else
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Gets the image structure if this Data is an image, or the empty image if not.
        /// </summary>
        /// <returns>Image structure providing data about the specified image, or the empty image
        /// if this Data is not an image</returns>
        public Yl3.ImageAsset GetImage()
        {
            // Cells that are not images return Yl3.ImageAsset.YYCz instead of null.
            if (Type == DataType.Image)
            {
                var tuple = (ValueTypes.ValuePair<Yl3.ImageAsset, string>)Value;
                return tuple.First;
            }

            return Yl3.ImageAsset.Default;
        }

        /// <summary>
        /// Gets the StringLiteral if this data is a wrapper around a StringLiteral
        /// </summary>
        /// <returns>The StringLiteral that this data wraps</returns>
        public StringLiteral GetStringLiteral()
        {
            if (Type == DataType.Literal)
            {
                return (StringLiteral)Value;
            }

            return null;
        }

        /// <summary>
        /// Gets the datum that we've got hiding in the Value slots
        /// </summary>
        /// <returns>A string in some cases, a StringLiteral in others</returns>
        public object GetDatum()
        {
            // A page link with display text gives its Guid, so callers see the same kind of object
            // as for a bare page link; an image gives only its display text.
            if (Value is ValueTypes.ValuePair<Guid, string>)
            {
                var tuple = (ValueTypes.ValuePair<Guid, string>)Value;
                return tuple.First;
            }

            if (Type == DataType.Page)
            {
                return Value;
            }

            if (Type == DataType.Image)
            {
                var tuple = (ValueTypes.ValuePair<Yl3.ImageAsset, string>)Value;
                return tuple.Second;
            }

            return Value;
        }
    }
}
