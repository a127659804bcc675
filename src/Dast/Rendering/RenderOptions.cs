/*
 * Holds rendering settings; the source-taking constructor sets Scale to 1, while the parameterless
 * one leaves it 0.
 */
namespace Dast.Rendering
{
    public class RenderOptions
    {
        public xAkU.PAk1 Source;
        public bool FirstFlag;
        public double Scale;
        public global::Geometry.Rect? Bounds;
        public bool SecondFlag;

        public RenderOptions() {}

        public RenderOptions(xAkU.PAk1 source)
        {
            Source = source;
            FirstFlag = false;
            Scale = 1;
            Bounds = default;
            SecondFlag = false;
        }
    }
}
