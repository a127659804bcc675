namespace nxK9
{
    /// <summary>
    /// Groups three NxDD.OxDe values as fields, copied together by value.
    /// </summary>
    public struct RectGroup
    {
        public NxDD.OxDe First;
        public NxDD.OxDe Second;
        public NxDD.OxDe Third;
    }
}
