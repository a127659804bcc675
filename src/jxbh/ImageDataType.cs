/*
 * Defines the image data type, which prints as "image" and is not numeric.
 */
namespace jxbh
{
    using Fxb0;
    using fxbD;
    using gxbw;

    public class ImageDataType : DataType
    {
        internal ImageDataType() {
        }
		
        protected override bool Numeric => false;
		
        public override string ToString() {
            return "image";
        }

    }
}
