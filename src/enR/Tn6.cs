/*
 * Builds a split button from a main button and a drop-down arrow button sharing one grid row, plus
 * a hidden list control (dsZn) placed under the row. A click on the arrow focuses dsZn and calls
 * TsPA on it. The list's opened and closed events toggle the arrow's lsG2 state. Text, items and
 * click or open handlers are forwarded to the inner controls, and each resize re-lays the parts
 * and re-centres the main text.
 */
using System;
using System.Collections.Generic;
using Eff;
using Gfl;
using Qf6;
using global::MelsaVan.Models.Grid;
using MelsaVan.Models.Grid;
using GnV;

namespace enR
{
    public class Tn6 : GnV.JnP
    {
        private readonly wfO mainButton = new wfO();
        private readonly wfO dropDownButton = new ffr();
        protected readonly QfZ dsZn = new QfZ();
        private readonly GridTrackSizeList buttonLayout = new GridTrackSizeList();
        public Tn6()
        {
            // Two columns: the main button takes the remaining width and the arrow a fixed 26
            // pixels.
            buttonLayout.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion, GridTrackSize.Fixed(26, double.MinValue) });
            buttonLayout.cshi(1);
            buttonLayout.nshJ(new GridTrackSize[] { GridTrackSize.OneProportion });
            mainButton.EsQz(Quaratia.Platform.WindowlessControls.CustomDrawType.SplitButtonLeft);
            dropDownButton.EsQz(Quaratia.Platform.WindowlessControls.CustomDrawType.SplitButtonRight);
            dropDownButton.osDP(new System.EventHandler<C20.a2t>(OnDropDownButtonClicked));
            // Starts hidden and zero-sized, so it takes no space until it is shown.
            dsZn.Visible = false;
            dsZn.Size = new global::Quaratia.SizeD(0,0);
            dsZn.ws17(new System.EventHandler<tvx.evs>(OnDropDownOpened));
            dsZn.Os1F(new System.EventHandler(OnDropDownClosed));
            buttonLayout.AddControls(new JnP[]{ mainButton, dropDownButton });
            AddControls(new JnP[] { buttonLayout, dsZn });
        }
        private void OnDropDownClosed(object sender, System.EventArgs args)
        {
            dropDownButton.lsG2(false);
            // Repaints the arrow after closing so it stops drawing its pressed look.
            dropDownButton.Invalidate(false, false);
        }

        private void OnDropDownOpened(object sender, tvx.evs args)
        {
            dropDownButton.lsG2(true);
        }

        private void OnDropDownButtonClicked(object sender, C20.a2t args)
        {
            dsZn.Focus();
            dsZn.TsPA();
        }
        public override string Text
        {
            get
            {
                return mainButton.Text;
            }
            set
            {
                mainButton.Text = value;
                // The text offset depends on the string's width, so it must be recomputed on every
                // change.
                CenterMainButtonText();
            }
        }
        public IEnumerable<string> hsZo()
        {
            return dsZn.ls3X();
        }
        public void hsZ8(IEnumerable<string> items)
        {
            dsZn.Ms3A(items);
        }
        public bool XsZ9()
        {
            return mainButton.IsEffectivelyActive();
        }
        public void YsZH(bool value)
        {
            mainButton.SetActive(value);
        }
        public void JsZV(System.EventHandler<C20.a2t> handler)
        {
            mainButton.osDP(handler);
        }
        public void EsZ2(System.EventHandler<C20.a2t> handler)
        {
            // Handlers are added through osDP but removed straight from Click.
            mainButton.Click -= handler;
        }
        public void AsZ5(System.EventHandler<tvx.evs> handler)
        {
            dsZn.Bs1I(handler);
        }
        public void OsZe(System.EventHandler<tvx.evs> handler)
        {
            dsZn.Is1l(handler);
        }
        protected override void OnResize(Uvp.DvW args)
        {
            base.OnResize(args);
            // Layout runs before centring, while the new Width is already set.
            LayoutParts();
            CenterMainButtonText();
        }
        private void CenterMainButtonText()
        {
            // Measures with a 10000 width limit. Example: control Width 120 and text width 40 give
            // a horizontal offset of (120 − 40) / 2 = 40.
            var textSize = GnV.JnP.AsDf(Text, mainButton.Font, 10000, true);
            var textWidth = textSize.Width;
            mainButton.dsGB(((Width - textWidth) / 2, 0d));
        }
        private void LayoutParts()
        {
            buttonLayout.Size = Size;
            // The list gets the full control width and its top sits at the button row's bottom
            // edge.
            dsZn.VskV(Width);
            dsZn.Y = buttonLayout.Bottom;
        }
    }
}
