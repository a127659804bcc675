namespace gHU
{
    /// <summary>
    /// An action without arguments (build B).
    /// </summary>
    public delegate void FHJ();
}
