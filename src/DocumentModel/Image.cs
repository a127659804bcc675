/*
 * Inline image with a width, a height, a source kind, and data whose allowed type depends on that
 * source.
 */
using System;

namespace DocumentModel
{
    public class Image : Inline
    {
        private object data;
        public object GetData()
        {
            return data;
        }
        /// <summary>
        /// Set Source first. A File source accepts a string and an Object source accepts an xAkT;
        /// any other combination throws, and so does null.
        /// </summary>
        public void SetData(object value)
        {
            if (Source == Quaratia.Generators.FormattedDocument.ImageSource.File && value is string)
            {
                data = value;
                return;
            }
            if (Source != Quaratia.Generators.FormattedDocument.ImageSource.Object || !(value is EAkj.xAkT))
            {
                throw new Exception("暂时不支持");
            }
            data = value;
        }

        /// <summary>
        /// Defaults to the enum's zero value until assigned.
        /// </summary>
        private Quaratia.Generators.FormattedDocument.ImageSource source;
        public Quaratia.Generators.FormattedDocument.ImageSource Source
        {
            get
            {
                return source;
            }
            set
            {
                source = value;
            }
        }
        /// <summary>
        /// Height and Width are plain integers with no validation, and both default to 0.
        /// </summary>
        private int height;
        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }
        private int width;
        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
    }
}
