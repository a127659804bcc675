using System;
using Quaratia.Platform;

namespace Quaratia.Platform.UI.Controls
{
    /// <summary>
    /// The text label under the name the readable callers use: the build's label (eCr.MCy), with
    /// its members under readable names.
    /// </summary>
    public class Label : eCr.MCy
    {
        /// <summary>With autosize on, the label grows to fit its text.</summary>
        public Label(string text = "", orKY.DrKi font = null, AxStringAlignment horizontalAlignment = AxStringAlignment.Near, AxStringAlignment verticalAlignment = AxStringAlignment.Center, ControlSize controlSize = ControlSize.Regular, bool autosize = true) : base(text, font, horizontalAlignment, verticalAlignment, controlSize, autosize)
        {
        }

        /// <summary>Raised when the mouse enters or leaves the label.</summary>
        public event EventHandler HoverChanged
        {
            add { jYoy(value); }
            remove { sYoJ(value); }
        }

        public bool IsMouseOver
        {
            get { return FYQh(); }
        }

        public bool IsHovered
        {
            get { return FYQh(); }
        }

        public string ToolTipText
        {
            get { return ToolTip; }
            set { ToolTip = value; }
        }

        public void SetToolTip(string text)
        {
            ToolTip = text;
        }

        /// <summary>Set in an initializer: picks the font of this size.</summary>
        public ControlSize ControlSize
        {
            set { fqBU(value); }
        }

        /// <summary>Set in an initializer: picks the font of this size, as ControlSize.</summary>
        public ControlSize SizeType
        {
            set { fqBU(value); }
        }

        /// <summary>Picks the font of this size, as ControlSize (the name the callers use).</summary>
        public void Alignment(ControlSize value)
        {
            fqBU(value);
        }

        public void SetName(string name)
        {
            Name = name;
        }

        /// <summary>The widest the label grows; -1 for no limit.</summary>
        public double MaxWidth
        {
            get { return mqBL(); }
            set { fqBh(value); }
        }

        public double GetMaxWidth()
        {
            return mqBL();
        }

        public void SetMaxWidth(double value)
        {
            fqBh(value);
        }

        /// <summary>The size the text needs, unwrapped.</summary>
        public xrnm.wrnp GetPreferredSize()
        {
            return KqBK();
        }

        public bool IsShown()
        {
            return GetShown();
        }

        /// <summary>The name of the theme colour the text is drawn in.</summary>
        public string StyleKey
        {
            set { FF7y(value); }
        }

        public void SetStyleKey(string key)
        {
            FF7y(key);
        }

        /// <summary>Shows the text with its links; null attributes take the label's own font and colours.</summary>
        public void SetRichText(string text, frrZ.JrrB defaultTextAttribs, frrZ.JrrB hyperlinkAttribs)
        {
            JqB5(text, defaultTextAttribs, hyperlinkAttribs);
        }

        /// <summary>Sizes the label to its measured text.</summary>
        public void AutoSizeToText()
        {
            DqBi();
        }
    }
}
