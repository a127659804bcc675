/*
 * Gathers a scene with two string-keyed lookup tables; all three start null, and the getters hand
 * out the stored objects themselves, so a caller that adds entries changes this root's tables.
 */
using System.Collections.Generic;

namespace Quaratia.Axvg.Graphics
{
  public class Root
  {
    private Scene _scene;
    private Dictionary<string, SymbolMaster> _masters;
    private Dictionary<string, string> _imageMap;

    public Scene Scene
    {
      get
      {
        return _scene;
      }
      set
      {
        _scene = value;
      }
    }

    public Dictionary<string, SymbolMaster> Masters
    {
      get
      {
        return _masters;
      }
      set
      {
        _masters = value;
      }
    }

    public Dictionary<string, string> ImageMap
    {
      get
      {
        return _imageMap;
      }
      set
      {
        _imageMap = value;
      }
    }
  }
}
