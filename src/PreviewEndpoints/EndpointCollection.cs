using System.Collections.Generic;
using PreviewSites;

namespace PreviewEndpoints
{
    /// <summary>
    /// The site bindings of the preview server, in the order they were added. The host
    /// (PreviewHosting.PreviewServerHost) replaces them whenever its folders change, opens one
    /// Kestrel listener per item, and registers this same instance as a service.
    /// </summary>
    public class EndpointCollection
    {
        private readonly List<SiteBinding> items = new List<SiteBinding>();

        public IReadOnlyList<SiteBinding> Items
        {
            get { return items; }
        }

        public void Add(SiteBinding binding)
        {
            items.Add(binding);
        }

        public void AddRange(IEnumerable<SiteBinding> bindings)
        {
            items.AddRange(bindings);
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool IsEmpty()
        {
            return items.Count == 0;
        }
    }
}
