/*
 * Wraps a command with a name, a tag, display text and an image that fall back to defaults, plus
 * visibility and enabled flags that notify listeners only when they change. The constructor
 * registers the new object with the command through TW9x, so a command is needed up front.
 * Shortcut, KWd4, Fire and hWds all pass through to that command. RWdv builds a batch of these
 * wrappers from parallel arrays of names and commands.
 */
using System;
using System.Collections.Generic;

namespace jxTc
{
    public class fxTB
    {
        private readonly string name;
        private string tag;
        private readonly MelsaVan.Commands.Command info;
        private readonly string defaultText;
        private readonly ox7b.IImage defaultImage;
        private string text;
        private ox7b.IImage image;
        private bool visible;
        private rVz.qVm visibleChangedHandlers;
        private bool enabled;
        private rVz.qVm enabledChangedHandlers;

        public fxTB(string
                name, MelsaVan.Commands.Command
                info, string
                defaultText = null, ox7b.IImage
                defaultImage = null, string
                text = null, ox7b.IImage
                image = null)
        {
            VxDz.txDm.oWct5B();
            // Both flags start true, so a first set to true raises no event.
            visible = (enabled = true);
            this.name = name;
            this.info = info;
            // info is dereferenced here, so a null command throws NullReferenceException.
            info.TW9x(this);
            this.defaultText = defaultText;
            this.defaultImage = defaultImage;
            TWdP(text);
            YWd1(image);
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string RWdW()
        {
            return tag;
        }

        public void OWdB(string value)
        {
            tag = value;
        }

        public MelsaVan.Commands.Command Info
        {
            get
            {
                return info;
            }
        }

        public Quaratia.Constants.AxKeys Shortcut
        {
            get
            {
                // Converts the command's shortcut with aW9e; KWd4 does the same with the command's
                // RW9W result.
                return Info.Shortcut.aW9e();
            }
        }

        public Quaratia.Constants.AxKeys KWd4()
        {
            return Info.RW9W().aW9e();
        }

        public string EWdR()
        {
            return defaultText;
        }

        public ox7b.IImage rWda()
        {
            return defaultImage;
        }

        public string qWdg()
        {
            // Text falls back to the default whenever IsEmpty reports it empty, so setting an
            // empty string shows the default text again.
            if (global::MelsaVan.StringExtensions.IsEmpty(text))
            {
                return EWdR();
            }
            return text;
        }

        public void TWdP(string value)
        {
            text = value;
        }

        public ox7b.IImage zWd3()
        {
            // Only a null image falls back to the default image.
            return image ?? rWda();
        }

        public void YWd1(ox7b.IImage value)
        {
            image = value;
        }

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    // The handler list is read into a local before the null check, so the same
                    // list is used for both the check and the raise.
                    rVz.qVm handlers = visibleChangedHandlers;
                    if (handlers != null)
                    {
                        handlers.Raise(this, EventArgs.Empty);
                    }
                }
            }
        }

        public void kWdZ(EventHandler handler)
        {
            // The handler list is created on the first subscription; removing a handler before any
            // subscription does nothing.
            if (visibleChangedHandlers == null)
            {
                visibleChangedHandlers = new rVz.qVm();
            }
            visibleChangedHandlers.Add(handler, true);
        }

        public void sWdC(EventHandler handler)
        {
            rVz.qVm handlers = visibleChangedHandlers;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public bool gWdE()
        {
            return enabled;
        }

        public void eWdI(bool value)
        {
            if (enabled != value)
            {
                enabled = value;
                rVz.qVm handlers = enabledChangedHandlers;
                if (handlers != null)
                {
                    handlers.Raise(this, EventArgs.Empty);
                }
            }
        }

        public void oWdD(EventHandler handler)
        {
            if (enabledChangedHandlers == null)
            {
                enabledChangedHandlers = new rVz.qVm();
            }
            enabledChangedHandlers.Add(handler, true);
        }

        public void PWd7(EventHandler handler)
        {
            rVz.qVm handlers = enabledChangedHandlers;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public static IEnumerable<fxTB> RWdv(object names, object infos)
        {
            object[] nameArray = (object[])names;
            object[] infoArray = (object[])infos;
            // The length comes from names: with 2 names and 3 commands, 2 items are built and the
            // third command is unused; fewer commands than names throws IndexOutOfRangeException.
            fxTB[] items = new fxTB[nameArray.Length];
            for (int i = 0; i < nameArray.Length; i++)
            {
                // Each item gets no default or current text or image, so qWdg and zWd3 return null
                // until those are set.
                items[i] = new fxTB((string)nameArray[i], (MelsaVan.Commands.Command)infoArray[i], null, null, null, null);
            }
            return items;
        }

        public void Fire()
        {
            Info.Fire();
        }

        public void hWds(EventHandler handler)
        {
            Info.uW9Q(handler);
        }

        public override string ToString()
        {
            // Formats Name and the enabled flag with a format string obtained from bJku.
            return string.Format(wxDc.FxDB.bJku(259996), (object)Name, (object)gWdE());
        }
    }
}
