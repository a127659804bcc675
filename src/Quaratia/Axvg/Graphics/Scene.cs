/*
 * Holds the scene's items in one array, null until assigned and shared by reference.
 */
namespace Quaratia.Axvg.Graphics
{
  public class Scene
  {
    private SceneItem[] _items;

    public SceneItem[] Items
    {
      get
      {
        return _items;
      }
      set
      {
        _items = value;
      }
    }
  }
}
