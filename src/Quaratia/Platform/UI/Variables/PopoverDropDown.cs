/*
 * Base for a button that shows a list in a popover. The constructor builds the popover around an
 * empty content wrapper and routes the button's clicks to ShowPopover. Subclasses fill the
 * wrapper, create Model through CreateList, and decide in ShowPopover how the popover is sized and
 * shown.
 */
using ClickEventArgs = global::C20.a2t;
namespace Quaratia.Platform.UI.Variables
{
    /// <summary>
    ///     Button that opens a popover holding a list.
    /// </summary>
    public abstract class PopoverDropDown<TList> where TList : SelectableList
    {
        protected PopoverDropDown(MsTextControl button)
        {
            Button = button;
            // The button's text at construction is kept so subclasses can fall back to it when
            // nothing is selected.
            DefaultText = Button.Text;

            ContentWrapper = new AutosizedDockableContainer<MsGrid>(LayoutAlignment.Fit, LayoutAlignment.Fit, default(MsThickness))
            {
                HorizontalAlignment = LayoutAlignment.Fit,
                VerticalAlignment = LayoutAlignment.Fit
            };

            var popover = new MsPopover(true);
            popover.HasArrow = true;
            popover.Anchor = Button;
            // The popover is shifted down by the button's height relative to its anchor.
            popover.Offset = new MsPoint(0d, Button.Height);
            popover.PopoverContent = ContentWrapper;
            popover.IsLightDismiss = true;
            Popover = popover;

            Button.Click += OnButtonClick;
        }

        protected readonly AutosizedDockableContainer<MsGrid> ContentWrapper;

        public TList Model { get; set; }

        public MsTextControl Button { get; }

        public MsPopover Popover { get; protected set; }

        protected string DefaultText { get; }

        public double? PopoverWidth { get; set; }

        public virtual bool IsAdvanced => false;

        public abstract void ShowPopover();

        protected abstract void CreateList();

        protected void OnButtonClick(object sender, ClickEventArgs e)
        {
            ShowPopover();
        }
    }
}
