/*
 * Supplies a typeface, a typeface for rendering, a flag for generating one, and untyped values by
 * PName.
 */
using xxAk;
using Quaratia.Constants;

namespace txxe
{
    public interface IMaster
    {
        bool MustGenerateTypeface { get;  }
        dxAN Typeface { get;  }
        dxAN TypefaceForRender { get;  }
        object ValueAsObject(PName name);
    }
}
