/*
 * Builds a panel whose constructor numbers each instance from a static counter, records an enabled
 * flag in a list shared by all instances, and adds one centered menu section with two localized
 * item captions and two pages. The constructor subscribes to the context's Changed event, and the
 * handler does nothing.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client;
using Quaratia.Client.Drawing;
using Quaratia.Client.I18n;
using Quaratia.Client.Layout.Standard;
using Quaratia.Platform;
using Quaratia.Platform.Layout;

namespace LabelTest
{
    public class AttributesMenu : Panel
    {
        private static int InstanceCount;
        private static readonly List<bool> Categories;
        private readonly int _currentId;

        public AttributesMenu(PanelContext context)
            : base(context)
        {
            // Post-increment gives the first instance id 0, the second 1, and so on. Because the
            // counter is static, ids run on across every instance of this class in the process.
            this._currentId = InstanceCount++;
            Categories.Add(true);
            string category = "";
            // Collects the index of each true entry followed by a comma, so three instances that
            // are all true give "0,1,2,".
            for (int i = 0; i < Categories.Count; ++i)
            {
                if (!Categories[i])
                {
                    continue;
                }
                category += i.ToString() + ",";
            }

            context.Changed += HandleContextChanged;

            var s = new MenuSection(double.MinValue, true, LayoutAlignment.Center);
            s.SetDefaultRowLayout(ControlSize.Small);
            s.SetItemCaptions(new string[] { I18nManager.Localize("Properties"), I18nManager.Localize("Filter by:") });
            s.Pages = new MenuPage[] { new MenuPage("Workflows", true, false, (IImagePack)null), new MenuPage("Workflows", true, false, (IImagePack)null) };

            var menuSection = s;
            AddChild(menuSection, true);
        }

        private void HandleContextChanged(object sender, EventArgs e)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
