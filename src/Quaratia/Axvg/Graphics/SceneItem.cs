/*
 * Carries the identity and resizing settings common to scene items, each as a plain stored value
 * with no checks; Id and Name are separate strings, and nothing here keeps them unique or
 * non-null.
 */
namespace Quaratia.Axvg.Graphics
{
  public class SceneItem
  {
    private SceneItemType _itemType;
    private string _id;
    private string _name;
    private ResizingConstraints _resizingConstraints;
    private bool _isNameDynamic;

    public SceneItemType ItemType
    {
      get
      {
        return _itemType;
      }
      set
      {
        _itemType = value;
      }
    }

    public string Id
    {
      get
      {
        return _id;
      }
      set
      {
        _id = value;
      }
    }

    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        _name = value;
      }
    }

    /// <summary>
    /// Returns the stored object itself, so editing its flags changes this item's constraints.
    /// </summary>
    public ResizingConstraints ResizingConstraints
    {
      get
      {
        return _resizingConstraints;
      }
      set
      {
        _resizingConstraints = value;
      }
    }

    public bool IsNameDynamic
    {
      get
      {
        return _isNameDynamic;
      }
      set
      {
        _isNameDynamic = value;
      }
    }
  }
}
