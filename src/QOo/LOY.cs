using System;
using System.Collections.Generic;

using JnP = GnV.JnP;
using SxQx = global::Quaratia.RectD;

namespace QOo
{
    /// <summary>
    /// Build C's list of rows in a scrolling host: the non-generic form of
    /// <see cref="MelsaVan.DotNet.Forms.Controls.LinesPanel{TLine}"/> for any control, under the
    /// obfuscated member names its callers use. Every member forwards to the panel or its inner
    /// list box.
    /// </summary>
    public class LOY : MelsaVan.DotNet.Forms.Controls.LinesPanel<JnP>
    {
        public LOY()
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>The inner list box that holds the rows.</summary>
        public HOe.OOS<JnP> Ps4z
        {
            get
            {
                return InternalListBox;
            }
        }

        /// <summary>The windowless host the rows are drawn and scrolled in.</summary>
        public tn0.Vnt esqO()
        {
            return ListHost;
        }

        #region Items
        public int FsuY()
        {
            return GetItemCount();
        }

        public void Hsqt(JnP item)
        {
            AddItem(item);
        }

        public void Rsqh(IEnumerable<JnP> items)
        {
            AddItems(items);
        }

        public void Nsur()
        {
            Clear();
        }

        public void Dsu6(bool deferRedraw, bool updateBoundsLazily)
        {
            UpdateItems(deferRedraw, updateBoundsLazily);
        }

        /// <summary>Suspends layout until the matching <see cref="usuX"/>.</summary>
        public void zsup()
        {
            BeginUpdate();
        }

        public void usuX()
        {
            EndUpdate();
        }

        public void Csqs()
        {
            MoveUp();
        }

        public void nsqm()
        {
            MoveDown();
        }
        #endregion

        #region Selection
        public int xsqg()
        {
            return SelectedIndex;
        }

        public void MsqP(int index)
        {
            SelectedIndex = index;
        }

        public JnP JsqK()
        {
            return SelectedItem;
        }

        public void RsqQ(JnP item)
        {
            SelectedItem = item;
        }

        /// <summary>True when the panel or its inner list has the focus.</summary>
        public bool dsq2()
        {
            return IsFocused;
        }

        /// <summary>Starts editing the selected row, with the given text or its own.</summary>
        public void Dsqw(string text)
        {
            EditSelectedItem(text);
        }

        internal void Xsuz(GOm.vOw editor, Cvq.gv7 e)
        {
            HandleEditorKeyDown(editor, e);
        }

        /// <summary>Adds a handler called when a row is committed (clicked or confirmed by key).</summary>
        public void Ls4V(EventHandler<k2n.VariableEventArgs<JnP>> handler)
        {
            InternalListBox.HsJ2(handler);
        }
        #endregion

        #region Layout and behaviour
        public SxQx Rsql()
        {
            return ListPadding;
        }

        public void GsqD(SxQx value)
        {
            ListPadding = value;
        }

        public void AsqZ(SxQx value)
        {
            ItemPadding = value;
        }

        public void PsqS(bool value)
        {
            HotTracking = value;
        }

        public void Ssqp(bool value)
        {
            ScrollEnabled = value;
        }

        public void Ys4w(bool value)
        {
            ShowBorder = value;
        }

        public void isqa(bool value)
        {
            EnableMenu = value;
        }

        public void Xs4M(bool value)
        {
            AllowDrag = value;
        }

        public bool cs4u()
        {
            return InlineEditEnabled;
        }

        public void Qs4q(bool value)
        {
            InlineEditEnabled = value;
        }

        public bool qs4O()
        {
            return ParentAllowsInlineEdit;
        }

        public void Xs4R(bool value)
        {
            ParentAllowsInlineEdit = value;
        }

        public bool Ds4a()
        {
            return MultiSelect;
        }

        public void ms4i(bool value)
        {
            MultiSelect = value;
        }

        public bool ys4P()
        {
            return Vertical;
        }

        public void as4k(bool value)
        {
            Vertical = value;
        }

        /// <summary>Whether the selection is cleared once a row has been committed.</summary>
        public bool Os41()
        {
            return InternalListBox.ssBU();
        }

        public void es4K(bool value)
        {
            InternalListBox.isBY(value);
        }
        #endregion
    }
}
