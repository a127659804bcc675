/*
 * Inline image node whose Value type is tied to Source: a File source takes a string, and an
 * Object source takes a BrbP.Jrb4. Because the Value setter checks the current Source, Source must
 * be set first. Height and Width are plain stored integers.
 */
using System;
using Quaratia.Generators.FormattedDocument;

namespace DocumentModel
{
    public class ImageElement : InlineElement
    {
        /// <summary>
        /// Typed as object because its runtime type varies with Source.
        /// </summary>
        private object value;
        
        private ImageSource source;
        
        private int height;
        
        private int width;
        
        public object Value
        {
            get
            {
                return value;
            }
            
            // Any other pairing throws, including null, which fails both is tests; changing Source
            // later does not recheck a value that is already stored.
            set
            {
                if (Source == ImageSource.File && value is string)
                {
                    this.value = value;
                    return;
                }
                
                if (Source == ImageSource.Object && value is BrbP.Jrb4)
                {
                    this.value = value;
                    return;
                }
                
                throw new Exception("Unable to map Text type to assignment type!");
            }
        }
        
        public ImageSource Source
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
        
        public ImageElement()
        {
        }
    }
}
