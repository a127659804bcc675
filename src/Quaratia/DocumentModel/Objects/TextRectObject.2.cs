using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Constants;

namespace Quaratia.DocumentModel.Objects
{
  /// <summary>
  /// Whether the output writes this object as an image (build C's Ecx.Rcs reads it; build A calls
  /// it ULPs, on its HtmlOutputGenerator).
  /// </summary>
  public abstract partial class TextRectObject
  {
    internal virtual bool NeedsImage(bool a, cBB.QBo b)
    {
      return true;
    }
  }
}
