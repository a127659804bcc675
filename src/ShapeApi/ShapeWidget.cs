/*
 * A text widget that, when its object is a VectorShape, records the vector's shape as an
 * RPShapeType once, during construction.
 */
using Quaratia.DocumentAPI.Widgets;
using Quaratia.DocumentModel.Objects;

namespace ShapeApi
{
    public class ShapeWidget : TextApi.TextWidget
    {
        private RPShapeType shapeType;

        internal ShapeWidget(TextRectObject textRectObject) : base(textRectObject)
        {
            ReadShapeType();
        }
        
        private void ReadShapeType()
        {
            VectorShape vectorShape = q0F<TextRectObject>() as VectorShape;
            // For any other object the shape type keeps the enum's default value.
            if (vectorShape == null)
                return;
            SetShapeType((RPShapeType) vectorShape.Shape);
        }

        public RPShapeType GetShapeType() => shapeType;

        private void SetShapeType(RPShapeType rpShapeType) => shapeType = rpShapeType;
    }
}
