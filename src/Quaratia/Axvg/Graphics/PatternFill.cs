/*
 * Carries the settings of a pattern fill as four stored values that the setters assign directly,
 * with no validation or coupling between them.
 */
namespace Quaratia.Axvg.Graphics
{
  public class PatternFill : Fill
  {
    private PatternFillType _fillType;
    /// <summary>
    /// Stays null until assigned, and the class itself never reads it.
    /// </summary>
    private string _image;
    private bool _isHash;
    private Alignment _alignment;

    public PatternFillType PatternFillType
    {
      get
      {
        return _fillType;
      }
      set
      {
        _fillType = value;
      }
    }

    public string Image
    {
      get{
        return _image;
      }
      set{
        _image = value;
      }
    }

    public bool IsHash
    {
      get{
        return _isHash;
      }
      set{
        _isHash = value;
      }
    }

    public Alignment Alignment
    {
      get
      {
        return _alignment;
      }
      set
      {
        _alignment = value;
      }
    }
  }
}
