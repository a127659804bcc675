/*
 * Records six independent yes-or-no constraints that all start false; each setter stores its own
 * flag alone, so the class never rejects or adjusts any combination of them.
 */
namespace Quaratia.Axvg.Graphics
{
  public class ResizingConstraints
  {
    /// <summary>
    /// The height and width flags sit beside the four edge flags, and the class never reads any of
    /// them itself, so their meaning rests with the code that sets and reads them.
    /// </summary>
    private bool _hasFixedHeight;
    private bool _hasFixedWidth;
    private bool _hasFixedBottom;
    private bool _hasFixedTop;
    private bool _hasFixedRight;
    private bool _hasFixedLeft;

    public bool HasFixedHeight
    {
      get
      {
        return _hasFixedHeight;
      }
      set
      {
        _hasFixedHeight = value;
      }
    }

    public bool HasFixedWidth
    {
      get
      {
        return _hasFixedWidth;
      }
      set
      {
        _hasFixedWidth = value;
      }
    }

    public bool HasFixedBottom
    {
      get
      {
        return _hasFixedBottom;
      }
      set
      {
        _hasFixedBottom = value;
      }
    }

    public bool HasFixedTop
    {
      get
      {
        return _hasFixedTop;
      }
      set
      {
        _hasFixedTop = value;
      }
    }

    public bool HasFixedRight
    {
      get
      {
        return _hasFixedRight;
      }
      set
      {
        _hasFixedRight = value;
      }
    }

    public bool HasFixedLeft
    {
      get
      {
        return _hasFixedLeft;
      }
      set
      {
        _hasFixedLeft = value;
      }
    }
  }
}
