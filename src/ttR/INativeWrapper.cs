namespace ttR
{
    /// <summary>
    /// Exposes the wrapped native object, typed as object so callers must cast.
    /// </summary>
    public interface INativeWrapper
    {
        object NativeObject { get;  }
    }
}
