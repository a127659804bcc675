/*
 * Drives the page-level section of the property pane through the same ViewBase hooks as the font
 * pane. The edited style comes from the master PageStyleSheet, or from the current page's
 * LocalStyle. A selection exists only while a page with a style chain is available. Both
 * AfterUpdateStyle and CommitUpdate reapply the page style and, when preview is enabled, set the
 * preview style; CancelUpdate clears both previews.
 */
using System.Linq;

namespace Quaratia.DocumentModel.View
{
    /// <summary>
    /// Implements property group for page level style.
    /// </summary>
    public partial class SitePageProperties : ViewBase<PageProps>
    {
        public static PageProps GetInstance(object client, PageProps style = null)
        {
            // The client must implement IPropertyPaneClient; the pane is disposed right after
            // GetPuject returns.
            using (SitePageProperties thingyToReturn = new SitePageProperties((IPropertyPaneClient)client, style))
                return thingyToReturn.GetPuject();
        }

        protected override LinkedStyle<PageProps> GetStyleSheet()
        {
            return Client.GetMasterStyleSheet().PageStyleSheet;
        }

        protected override PageProps GetViewStyle()
        {
            var page = Client.GetPage();
            if (page == null)
                return null;

            return page.LocalStyle;
        }

        protected override void BeforeUpdateStyle()
        {
        }

        protected override void PrepareUpdate()
        {
        }

        protected override void AfterUpdateStyle()
        {
            if (Client.GetPage() == null)
                return;

            Client.GetPage().ReapplyStyle(true, true, false, true);
            if (IsPreviewEnabled())
                Client.GetPage().SetPreviewStyle(GetPreviewStyle());
        }

        protected override void CommitUpdate()
        {
            // Commit reuses AfterUpdateStyle, so it reapplies the page style and refreshes the
            // preview in the same way.
            AfterUpdateStyle();
        }

        protected override void CancelUpdate()
        {
            if (Client.GetPage() != null)
            {
                if (IsPreviewEnabled())
                    Client.GetPage().SetPreviewStyle(null);

                // ClearPreview runs whenever a page exists, whether or not preview is enabled.
                Client.GetPage().ClearPreview();
            }

            base.CancelUpdate();
        }

        private StyleChain<PageProps> PageStyleChain
        {
            get
            {
                if (Client.GetPage() == null)
                    return null;

                return Client.GetPage().PageStyleChain;
            }
        }

        protected override bool HasSelection()
        {
            // False when there is no page, or when the page has no style chain.
            return PageStyleChain != null;
        }

        protected override void UpdateIndeterminateStyle()
        {
            // Relies on PageStyleChain being non-null; the whole chain is flattened into one
            // style.
            PageProps areaStyle = PageStyleChain.Flatten("");
            areaStyle.Overrides = false;

            // Only the first style of the chain is examined here, against two in the font pane.
            foreach (var pageStyle in PageStyleChain.Styles().Limit(1))
            {
                var baseStyle = (PageProps)pageStyle.BaseStyle;

                foreach (var property in areaStyle.Props.Matching(PagePropertyNames.All))
                {
                    property.Overridden |= pageStyle[property.Name].Overridden()
                        || (baseStyle != null && baseStyle[property.Name].Overridden());
                }
            }

            Style.SetProperties(IsOverridesOnly() ? areaStyle.OverriddenProps() : areaStyle.Props, true, false);
        }

    }
}
