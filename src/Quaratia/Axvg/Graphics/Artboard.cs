/*
 * Scene item holding a rectangle, a background fill and shape, and a nested Scene.
 */
namespace Quaratia.Axvg.Graphics
{
    public class Artboard : SceneItem
    {

        public Rect Rect { get; set; }

        public Fill BackgroundFill { get; set; }

        public Shape BackgroundShape { get; set; }

        public Scene Scene { get; set; }
    }
}
