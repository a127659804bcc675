/*
 * Wraps a TextRectObject and, during construction, records its shape type when that object is also
 * a VectorShape.
 */
using Ax1 = Quaratia.DocumentModel.Objects.VectorShape;
using Ax2 = Quaratia.DocumentAPI.Widgets.RPShapeType;

namespace sx7
{
    public class DxQ : Sx4.UxL
    {
        public Ax2 RPShapeType
        {
            get
            {
                return this.shapeType;
            }
            private set
            {
                this.shapeType = value;
            }
        }

        private Ax2 shapeType;

        internal DxQ(global::Quaratia.DocumentModel.Objects.TextRectObject textRectObject) : base(textRectObject)
        {
            this.ReadShapeType();
        }

        private void ReadShapeType()
        {
            var vectorShape = this.q0F<global::Quaratia.DocumentModel.Objects.TextRectObject>() as Ax1;
            
            // A TextRectObject that is not a VectorShape leaves RPShapeType at its default value.
            if (vectorShape == null)
            {
                return;
            }

            this.RPShapeType = (Ax2)vectorShape.Shape;
        }
    }
}
