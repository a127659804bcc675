/*
 * Declares an empty RenderingManager class with only a parameterless constructor.
 */
namespace MelsaVan.GlobalWorkspace
{
    public class RenderingManager
    {
        public RenderingManager()
        {
        }
    }
}
