/*
 * Inline image whose Data must match its Source: a string for file images, an ox7b.IImage for
 * object images, plus plain width and height values.
 */
using System;

namespace Quaratia.Generators.FormattedDocument
{
    public class Image : Inline
    {
        private object data;
        private ImageSource source;
        private int height;
        private int width;

        /// <summary>
        /// A string for file-based images, a rendered object for object images.
        /// </summary>
        public object Data
        {
            get { return data; }
            set
            {
                // The check reads the current Source, so Source must be set before Data; any other
                // combination, including a null value, throws.
                if (Source == ImageSource.File && value is string)
                {
                    data = value;
                    return;
                }
                if (Source == ImageSource.Object && value is ox7b.IImage)
                {
                    data = value;
                    return;
                }
                throw new Exception(hVv.VV2.DT1g(wxDc.FxDB.bJku(269384)));
            }
        }

        public ImageSource Source
        {
            get { return source; }
            set { source = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }
    }
}
