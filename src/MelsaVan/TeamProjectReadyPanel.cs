/*
 * Builds a fixed completion view with no state. Its children are stacked in the order they are
 * added: title, message, spacer, finished image, centered hint and centered pointer image. The
 * constructor flag only changes the middle part of the message text.
 */
using Quaratia.Localization;
using V0H;
namespace MelsaVan
{
    public class TeamProjectReadyPanel : TeamPanelBase
    {
        public TeamProjectReadyPanel(bool alternate)
        {
            ThreadGuard.EnsureMainThread();
            SetMargin(new Margin(12d, 0d));

            TextLabel titleLabel = new TextLabel("", null, global::Quaratia.Platform.AxStringAlignment.Near, global::Quaratia.Platform.AxStringAlignment.Center, global::Quaratia.Platform.ControlSize.Regular, true);
            titleLabel.SetSize(global::Quaratia.Platform.ControlSize.RegularDoubleTall);
            titleLabel.Text = Localizer.Translate(StringTable.Get(73216));
            titleLabel.Font = titleLabel.Font.Pm5K();

            TextLabel messageLabel = new TextLabel("", null, global::Quaratia.Platform.AxStringAlignment.Near, global::Quaratia.Platform.AxStringAlignment.Center, global::Quaratia.Platform.ControlSize.Regular, true);
            messageLabel.SetSize(global::Quaratia.Platform.ControlSize.RegularDoubleTall);
            // The message is built from three string-table pieces, and the translation is applied
            // to the joined string rather than to each piece. When alternate is true the middle
            // piece comes from entry 167418; otherwise it comes from 167396.
            string prefix = StringTable.Get(167348);
            string middle = alternate ? StringTable.Get(167418) : StringTable.Get(167396);
            messageLabel.Text = Localizer.Translate(string.Concat(prefix, middle, StringTable.Get(167436)));

            Spacer spacer = new Spacer(0d, 16d, 0d, 22d);

            ImageBox finishedImage = new ImageBox();
            finishedImage.SetImage(ImageLoader.Load(Images.finished_filler, "", -1d, true));
            // The image gets a fixed size of 197 by 54 rather than sizing to its content.
            finishedImage.SetFixedSize(new SizeValue(197d, 54d));

            TextLabel hintLabel = new TextLabel("", null, global::Quaratia.Platform.AxStringAlignment.Near, global::Quaratia.Platform.AxStringAlignment.Center, global::Quaratia.Platform.ControlSize.Regular, true);
            hintLabel.SetSize(global::Quaratia.Platform.ControlSize.Regular);
            hintLabel.Text = Localizer.Translate(StringTable.Get(167466));
            hintLabel.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
            // The top margin of 19 separates the hint from the finished image above it.
            hintLabel.Margin = new global::Quaratia.RectD(0d, 19d, 0d, 0d);

            ImageBox pointerImage = new ImageBox();
            pointerImage.SetImage(ImageLoader.Load(Images.info_pointer, "", -1d, true));
            pointerImage.HorizontalAlignment = global::Quaratia.Platform.LayoutAlignment.Center;
            // A top margin of 8 places the pointer just below the hint text.
            pointerImage.SetMargin(new Margin(0d, 8d, 0d, 0d));

            // The order of this array is the order the children are laid out.
            AddChildren(new Component[] { titleLabel, messageLabel, spacer, finishedImage, hintLabel, pointerImage });
        }
    }
}
