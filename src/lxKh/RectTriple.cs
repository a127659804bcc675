/*
 * Groups three NxDD.OxDe values as fields, copied together by value.
 */
namespace lxKh
{
    public struct RectTriple
    {
        public NxDD.OxDe First;
        public NxDD.OxDe Second;
        public NxDD.OxDe Third;
    }
}
