/*
 * Base for a page shown by a popup manager. Subclasses supply sizes, and the helpers build three
 * things: an account row (a JAH.XAd tile beside a column of title, name and email labels), a
 * scrolling hover-tracked label list, and a thin horizontal separator. The jCMb size feeds both
 * the row margin and the list padding, and NCM8 sets the tile size, so the width left for row text
 * depends on both. Escape and b7P hide the stored manager.
 */
namespace hAx
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public abstract class QAs : Tto.JnPProvider
    {
        protected readonly nfA.afH I7k;
        protected string j73;
        protected ox7b.IImage t71;
        protected VnM.jni I7K;
        protected VnM.jni J7Q;

        /// <summary>
        /// The popup that shows this page; b7P and Escape hide it (the accounts popup EMj.LMC
        /// passes its manager here).
        /// </summary>
        protected QAs(nfA.afH manager)
        {
            VxDz.txDm.oWct5B();
            I7k = manager;
        }

        [SpecialName]
        protected abstract global::Quaratia.SizeD jCMb();

        [SpecialName]
        protected abstract int mCM3();

        [SpecialName]
        protected abstract global::Quaratia.SizeD TCMm();

        [SpecialName]
        protected abstract global::Quaratia.SizeD NCM8();

        [SpecialName]
        protected virtual int wCMO()
        {
            return 4;
        }

        public VnM.jni r7a(string title, TtF.CommunityLoginForQuaratia entry, int width, ox7b.IImage matcher = null)
        {
            VnM.jni row = new VnM.jni(false, 14.0, true, (IEnumerable<GnV.JnP>)null);
            global::Quaratia.SizeD iconSize = jCMb();
            row.Margin = new global::Quaratia.RectD(iconSize.Width, iconSize.Height);
            row.ksCD(false);

            VnM.jni textColumn = new VnM.jni(true, 2.0, true, (IEnumerable<GnV.JnP>)null);
            if (global::MelsaVan.StringExtensions.IsNotEmpty(title))
            {
                V0H.TextLabel titleLabel = new V0H.TextLabel(title, AppRuntime.AppHost.Assets.yvN3(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                textColumn.AddControl(titleLabel, true);
            }

            // Width left for the labels: the given width minus jCMb().Width twice, the NCM8 tile
            // width, and the 14.0 also passed to the row constructor. For example, 300 - 20 - 32 -
            // 14 = 234.
            double availableWidth = width - jCMb().Width * 2.0 - NCM8().Width - 14.0;

            if (entry != null)
            {
                string name = entry.name;
                if (global::MelsaVan.StringExtensions.IsNotEmpty(name))
                {
                    V0H.TextLabel nameLabel = new V0H.TextLabel(name, AppRuntime.AppHost.Assets.yvN3().Pm5K(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                    if (nameLabel.Width > availableWidth)
                    {
                        nameLabel.ToolTip = name;
                        // Uses the average width per character and drops just enough characters to
                        // cover the overflow. For example, 20 characters measuring 300 against 234
                        // gives 15 per character, ceil(66 / 15) = 5, so 15 remain. The tooltip
                        // keeps the full name.
                        double charWidth = nameLabel.Width / name.Length;
                        int visibleLength = name.Length - (int)global::Shared.Numerics.NumberExtensions.Ceiling((nameLabel.Width - availableWidth) / charWidth);
                        nameLabel.Text = global::MelsaVan.StringExtensions.Truncate(name, visibleLength, false);
                    }

                    textColumn.AddControl(nameLabel, true);
                }

                // The second text line shows the entry's email.
                string description = entry.email;
                if (global::MelsaVan.StringExtensions.IsNotEmpty(description))
                {
                    V0H.TextLabel descriptionLabel = new V0H.TextLabel(description, AppRuntime.AppHost.Assets.yvN3(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                    if (descriptionLabel.Width > availableWidth)
                    {
                        descriptionLabel.ToolTip = description;
                        double charWidth = descriptionLabel.Width / description.Length;
                        // Same estimate, but three more characters are removed to make room for
                        // the appended suffix string. Math.Max keeps Substring from getting a
                        // negative length when the overflow exceeds the whole text.
                        int visibleLength = description.Length - (int)global::Shared.Numerics.NumberExtensions.Ceiling((descriptionLabel.Width - availableWidth) / charWidth) - 3;
                        descriptionLabel.Text = string.Concat(description.Substring(0, Math.Max(0, visibleLength)), wxDc.FxDB.bJku(32214));
                    }

                    textColumn.AddControl(descriptionLabel, true);
                }
            }

            row.AddControls(new GnV.JnP[]
            {
                new JAH.XAd(entry, matcher, NCM8()),
                textColumn,
            });
            return row;
        }

        protected yO2.qOE<V0H.TextLabel> I7i(int height)
        {
            MelsaVan.DotNet.Forms.Controls.LinesPanel<V0H.TextLabel> result = new MelsaVan.DotNet.Forms.Controls.LinesPanel<V0H.TextLabel>(null);
            result.HotTracking = true;
            result.ScrollEnabled = true;
            result.ShowBorder = false;
            result.EnableMenu = false;
            result.AllowDrag = false;
            global::Quaratia.SizeD iconSize = jCMb();
            // The first padding value is jCMb().Width plus wCMO(), e.g. 10 + 4 = 14; the second is
            // the caller's height.
            result.ListPadding = new global::Quaratia.RectD(iconSize.Width + wCMO(), (double)height);
            result.Margin = new global::Quaratia.RectD(0.0, 7.0);
            return result;
        }

        /// <summary>
        /// Returns a new 2.0-high, non-vertical line control with zero margin, styled through Xsw0
        /// from a resource string.
        /// </summary>
        public static g0M.r0i L7g()
        {
            g0M.r0i result = new g0M.r0i(false)
            {
                Height = 2.0,
                Vertical = false,
            };
            result.Xsw0(wxDc.FxDB.bJku(32224));
            result.Margin = new global::Quaratia.RectD(0.0);
            return result;
        }

        protected void b7P()
        {
            I7k.Hide();
        }

        protected internal override void OnKeyStroke(Cvq.gv7 keyEvent)
        {
            // Escape is flagged with RvPa(true) only when it hides a visible popup. Other keys,
            // and Escape on a hidden popup, are left unflagged.
            if (keyEvent.ivPu() == Quaratia.Constants.AxKeys.Escape && I7k.Visible)
            {
                I7k.Hide();
                keyEvent.RvPa(true);
            }
        }
    }
}
