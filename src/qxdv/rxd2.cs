namespace qxdv
{
    /// <summary>
    /// A text value link of the publisher, as build C's publish add-ons see it (its
    /// PublisherTextValueLink). Callers only name it in a base list.
    /// </summary>
    public interface rxd2
    {
    }
}
