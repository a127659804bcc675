using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Constants;

namespace Quaratia.DocumentModel.Objects
{
  /// <summary>TextRectObject's member on build A's HTML output generator; nothing calls it.</summary>
  public abstract partial class TextRectObject
  {
    internal virtual bool IsAllowed(bool a, OutputGeneration.HtmlOutputGenerator b)
    {
      return true;
    }
  }
}
