namespace dyTl
{
    /// <summary>
    /// A named item of the spec (Spec.Collections.NamedItemCollection holds them and finds one by
    /// its exact Name). Written from that collection, its only reader; the tree holds no other
    /// member of it.
    /// </summary>
    public class xyTK
    {
        public string Name { get; set; }
    }
}
