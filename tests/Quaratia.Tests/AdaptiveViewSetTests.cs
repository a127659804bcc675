using System;
using System.Linq;
using dln;
using olb;
using Xunit;

namespace Quaratia.Tests
{
    // Adaptive views (a page's view set, olb.ElV): the set lists its views from the default one, each view followed
    // by the views based on it, narrower first; a view whose base is gone is based on the default view again.
    // Views are found by name or id, the default view first.
    public class AdaptiveViewSetTests
    {
        private static ulx View(ElV set, string name, double width, double height, ulx baseView)
        {
            var view = new ulx(null, set) { Name = name, Width = width, Height = height };
            view.BaseViewId = baseView.Id;
            return view;
        }

        [Fact]
        public void ViewsFollowTheirBasesNarrowerFirstAndLostBasesFallBackToTheDefault()
        {
            var set = new ElV(null, Guid.NewGuid());
            ulx baseline = ulx.CreateBaseline();
            baseline.Name = "Base";
            set.DefaultAdaptiveView = baseline;
            ulx phone = View(set, "Phone", 320, 480, baseline);
            ulx tablet = View(set, "Tablet", 768, 1024, baseline);
            ulx landscape = View(set, "Phone landscape", 480, 320, phone);
            ulx watch = View(set, "Watch", 200, 200, baseline);
            watch.BaseViewId = Guid.NewGuid();

            set.AdaptiveViews = new[] { tablet, landscape, watch, phone };

            Assert.Equal(new[] { "Watch", "Phone", "Phone landscape", "Tablet" }, set.AdaptiveViews.Select(view => view.Name));
            Assert.Equal(new[] { "Base", "Watch", "Phone", "Phone landscape", "Tablet" }, set.Select(view => view.Name));
            Assert.Equal(Guid.Empty, watch.BaseViewId);
            Assert.Same(landscape, Assert.Single(set.SYbq(phone)));

            Assert.Same(baseline, set.kYbn("Base"));
            Assert.Same(tablet, set.kYbn("Tablet"));
            Assert.Same(baseline, set.YYbc(Guid.Empty, "Tablet"));
            Assert.Same(landscape, set.YYbc(landscape.Id, "Tablet"));
            Assert.Same(phone, set.YYbc(Guid.NewGuid(), "Phone"));
        }
    }
}
