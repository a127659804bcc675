/*
 * Pairs an image with its bounds as two settable properties.
 */
namespace Shapes.Images {
    public class ShapeImage {
        public ox7b.IImage Image { get; set; }

        public gxqi.Qxqy Bounds { get; set; }
    }
}
