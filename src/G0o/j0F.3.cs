/*
 * Keeps a grid's columns, header row, optional filter row and item rows in step, and builds item
 * rows from strings. Moving a column reorders the header cell, the filter cell, the Columns entry
 * and every row's cell at that index, then renumbers the columns that shifted. A new row gets one
 * label cell per value, sized from its column, and is optionally wrapped in a padded provider cell
 * that carries the mouse handlers. A suspension flag set by qsMi makes xsMg defer the height
 * recompute while rows are added. Mouse handlers raise the registered handler lists first, then
 * change the selection and store the cell text on the item.
 */
using System;
using System.Collections.Generic;

namespace G0o
{
    public abstract partial class j0F<j0Y> : global::MelsaVan.Models.Grid.GridTrackSizeList where j0Y : Gnl.Unr, Q0N.D03
    {
        public void LsMB(int index, int newIndex)
        {
            var headerCell = Gs0U.GetControl(index);
            Gs0U.cC2p(headerCell);
            Gs0U.InsertControl(newIndex, headerCell, true);

            // The filter row is moved only when fC43 holds, matching EsyL, which counts its height
            // only then.
            if (fC43())
            {
                var filterCell = Bs0Y.GetControl(index);
                Bs0Y.cC2p(filterCell);
                Bs0Y.InsertControl(newIndex, filterCell, true);
            }

            var column = Columns[index];
            // After RemoveAt the list is one shorter, so Insert(newIndex) lands the column at its
            // final position. For example, moving 1 to 3 in five columns puts it at index 3.
            Columns.RemoveAt(index);
            Columns.Insert(newIndex, column);

            // Every row's cell moves the same way as its header, so that cell i in a row always
            // belongs to Columns[i].
            for (var i = 0; i < Hsyk().GetItemCount(); ++i)
            {
                var row = (VnM.jni)Wgh.zgc.uT4I<GnV.JnP>(Hsyk(), i);
                var cell = row.GetControl(index);
                row.cC2p(cell);
                row.InsertControl(newIndex, cell, true);
            }

            // When Vsy2 holds, the last header control is taken out and added again at the end, so
            // a column moved to the end cannot end up after it.
            if (Vsy2())
            {
                var lastHeader = Wgh.zgc.Last<GnV.JnP>(Gs0U);
                Gs0U.cC2p(lastHeader);
                Gs0U.AddControl(lastHeader, true);
            }

            // Only the positions between the two indices change. Moving 4 to 1 renumbers columns 1
            // to 4, and the others keep their ColumnIndex.
            var first = Math.Min(index, newIndex);
            var last = Math.Max(index, newIndex);
            for (var i = first; i <= last; ++i)
            {
                Columns[i].ColumnIndex = i;
            }
        }

        /// <summary>
        /// Moves a child of the content the same way, but changes no column state.
        /// </summary>
        public void RsMJ(int index, int newIndex)
        {
            var content = Hsyk().Content;
            var child = content.GetControl(index);
            content.cC2p(child);
            content.InsertControl(newIndex, child, true);
        }

        public VnM.jni MsMu(params string[] strings) =>
            fsMq(strings, false);

        /// <summary>
        /// Appends the row, because the current item count is passed as the insert position.
        /// </summary>
        public VnM.jni fsMq(IEnumerable<string> values, bool useAltFont = false) =>
            csM4(values, Hsyk().GetItemCount(), useAltFont);

        public VnM.jni csM4(IEnumerable<string> values, int position, bool useAltFont = false)
        {
            var row = nsMO(values, useAltFont);
            Hsyk().InsertItem(position, row);
            // The row is inserted before HsyE-dependent work and the height update, so both see
            // it.
            if (FsyE()) HsMH();
            xsMg();
            return row;
        }

        /// <summary>
        /// Value i is paired with Columns[i] by position, so each value needs a column at the same
        /// index. The height from zC4t is computed once, then shared by every cell and by msMa.
        /// </summary>
        private VnM.jni nsMO(IEnumerable<string> values, bool useAltFont = false)
        {
            var strings = Wgh.zgc.vTqL<string>(values);
            var row = new VnM.jni(false, XC4G(), true, (IEnumerable<GnV.JnP>)null);
            var height = zC4t();

            for (var i = 0; i < strings.Length; ++i)
            {
                row.AddControl(msMR(strings[i], height, i, useAltFont), true);
            }

            msMa(height);
            return row;
        }

        /// <summary>
        /// The minimum width comes from the column and the height from the row. When FsyE holds the
        /// label is wrapped and returned before the 10-unit left margin of column 0 is set, so
        /// wrapped cells never get that margin.
        /// </summary>
        protected GnV.JnP msMR(string text, double height, int column, bool useAltFont)
        {
            var header = Columns[column];
            var label = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.Qs8T(false);
            label.Text = text;
            label.MinimumSize = new global::Quaratia.SizeD(header.Width, height);
            label.Font = useAltFont ? Wsye().gm5Q() : Wsye();
            label.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;

            // Columns whose IsChecked holds keep the cell text as an attached value on the label.
            if (header.IsChecked)
                fnN.xn3.TsF3<string>(label, GnV.JnP.ksFi, text);

            if (FsyE())
                return lsMx(label);

            if (column == 0)
                label.Margin = new global::Quaratia.RectD(10d, 0d, 0d, 0d);

            return label;
        }

        /// <summary>
        /// The label's minimum size is reduced by the padding, so label plus padding equals the
        /// column size: width 100 with padding width 8 gives a label of 92. Only these wrapped
        /// cells get the mouse handlers from RsMP.
        /// </summary>
        private Tto.JnPProvider lsMx(V0H.TextLabel label)
        {
            label.MinimumSize = label.MinimumSize - nsvT.Size;

            var cell = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(global::Quaratia.RectD));
            cell.Height = Math.Max(label.Height, label.MinimumHeight);
            cell.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            cell.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            cell.Content = label;
            cell.Visible = label.VisibleFlag;
            cell.Padding = nsvT;

            RsMP(cell);
            return cell;
        }

        /// <summary>
        /// A cell is added to ls0A only when cC4O returns one for this height and the current
        /// count.
        /// </summary>
        private void msMa(double height)
        {
            var cell = cC4O(height, ls0A.GetControlCount());
            if (cell != null)
                ls0A.AddControl(cell, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double EsyL() =>
            (Gs0U == null ? 0d : Gs0U.Height) + (!fC43() ? 0d : (Bs0Y == null ? 0d : Bs0Y.Height));

        [System.Runtime.CompilerServices.SpecialName]
        private bool vsTw() => nsvB;

        [System.Runtime.CompilerServices.SpecialName]
        private void FsTt(bool value) => nsvB = value;

        [System.Runtime.CompilerServices.SpecialName]
        private bool EsTM() => hsvJ;

        [System.Runtime.CompilerServices.SpecialName]
        private void vsTy(bool value) => hsvJ = value;

        /// <summary>
        /// Starts a suspension and clears the pending flag. It returns null if a suspension is
        /// already running, so in nested using blocks only the outermost one gets the
        /// DisposableAction built around usyx.
        /// </summary>
        protected Disposables.DisposableAction qsMi()
        {
            if (!vsTw())
            {
                FsTt(true);
                vsTy(false);
                return new Disposables.DisposableAction(new Lg5.Ogg(usyx), null);
            }
            return null;
        }

        /// <summary>
        /// During a suspension the recompute is only marked as pending in hsvJ. Otherwise
        /// MinimumHeight is set right away.
        /// </summary>
        private void xsMg()
        {
            if (vsTw())
                vsTy(true);
            else
                MinimumHeight = As0O();
        }

        private void RsMP(Gnl.Unr element)
        {
            element.MouseDown += new EventHandler<QvZ.Sv4>(PsM3);
            element.MouseHover += new EventHandler<QvZ.Sv4>(NsM1);
            element.osDP(new EventHandler<C20.a2t>(CsMK));
            element.MouseClick += new EventHandler<QvZ.Sv4>(SsMk);
        }

        /// <summary>
        /// Acts only on clicks on j0Y items while active and msyD holds. A click on an item other
        /// than the current one changes the selection inside the lsM9 scope and reports the pair of
        /// the last item index and csTk(). Every accepted click then stores the element's text on
        /// the item.
        /// </summary>
        private void SsMk(object sender, QvZ.Sv4 e)
        {
            if (!IsEffectivelyActive() || !(sender is j0Y item) || !msyD())
                return;
            var element = (GnV.JnP)sender;
            if (!ReferenceEquals(rsTK(), item))
            {
                using (lsM9())
                {
                    JsTQ(element);
                    NsM8(new ValueTypes.ValuePair<int, int>(qsTJ(), csTk()));
                }
            }
            fnN.xn3.TsF3<string>(item, GnV.JnP.ksFi, element.Text);
            nsva = false;
            usyT();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Ss0x(EventHandler<QvZ.Sv4> value) =>
            fsvu.Add(value, true);

        [System.Runtime.CompilerServices.SpecialName]
        public void qs0a(EventHandler<QvZ.Sv4> value) =>
            fsvu.Remove(value);

        [System.Runtime.CompilerServices.SpecialName]
        public void Ks0g(EventHandler<C20.a2t> value) =>
            Jsvq.Add(value, true);

        [System.Runtime.CompilerServices.SpecialName]
        public void xs0P(EventHandler<C20.a2t> value) =>
            Jsvq.Remove(value);

        [System.Runtime.CompilerServices.SpecialName]
        private bool asT0() => Bsv4;

        [System.Runtime.CompilerServices.SpecialName]
        private void FsTv(bool value) => Bsv4 = value;

        [System.Runtime.CompilerServices.SpecialName]
        public bool nsTm() => BsvO;

        [System.Runtime.CompilerServices.SpecialName]
        public void esTW(bool value) => BsvO = value;

        /// <summary>
        /// fsvu handlers are raised before any filtering, so they see every press, even ignored
        /// ones. A press that passes the checks sets the pressed flag that NsM1 reads.
        /// </summary>
        private void PsM3(object O, QvZ.Sv4 L)
        {
            fsvu.Raise(O, L);
            if (L.Mvkh() || L.HvP5() == Quaratia.Platform.AxMouseButtons.Right || (!msyD() && O is j0Y)) return;

            var mb = O as GnV.JnP;
            esTW(true);

            if (Jsy8())
            {
                if (DNa.wNu.aTbz(AppRuntime.AppHost.Services.yCtE()) && rsTK() != null)
                {
                    isTo(mb);
                    return;
                }
            }

            // A press on a different element changes the selection. A press on the current one
            // flips the toggle flag, which CsMK checks.
            if (!ReferenceEquals(mb, rsTK()))
            {
                var Ji = mb is j0Y;

                // A using statement over null opens no scope, so lsM9 wraps the change only for
                // j0Y items.
                using (Ji ? lsM9() : null)
                {
                    FsMC(mb, !DNa.wNu.eTDt(AppRuntime.AppHost.Services.yCtE()));
                    if (Ji)
                        NsM8(new ValueTypes.ValuePair<int, int>(qsTJ(), csTk()));
                    FsTv(true);
                    Hsyk().Focus();
                }
            }
            else
            {
                FsTv(!asT0());
            }
        }

        /// <summary>
        /// A hover goes on to isTo only while the pressed flag is set and the left button is
        /// reported. Any other hover clears the flag, so later hovers do nothing until the next
        /// press.
        /// </summary>
        private void NsM1(object sender, QvZ.Sv4 e)
        {
            if (!nsTm() || e.HvP5() != Quaratia.Platform.AxMouseButtons.Left)
            {
                esTW(false);
                return;
            }
            isTo((GnV.JnP)sender);
        }

        /// <summary>
        /// Jsvq handlers are raised first. A range whose First is -1 from DsMd means there is
        /// nothing to act on, so GsTE is not stored.
        /// </summary>
        private void CsMK(object sender, C20.a2t e)
        {
            Jsvq.Raise(sender, e);
            if (e.gvgZ() || !IsEffectivelyActive() || rsTK() == null || asT0() || Lsvi.Contains(csTk()))
                return;

            var range = DsMd(sender as GnV.JnP);
            if (range.First == -1)
                return;

            fnN.xn3.TsF3<string>(rsTK(), GnV.JnP.ksFi, GsTE());
            nsva = false;
            usyT();
        }

        /// <summary>
        /// Gives the index of the last item, or -1 when there are no items.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected int qsTJ() => Hsyk().GetItemCount() - 1;

        /// <summary>
        /// Header widths are applied only when the header has exactly one control per column. In
        /// rows the last column is skipped when Vsy2 holds.
        /// </summary>
        protected override void iCQb()
        {
            if (Gs0U != null && Gs0U.GetControlCount() == Columns.Count)
            {
                Gs0U.BeginUpdate(true);
                for (var i = 0; i < Columns.Count; ++i)
                {
                    Gs0U.GetControl(i).MinimumWidth = Columns[i].Width;
                }
                Gs0U.EndUpdate();
            }

            foreach (var row in Items)
            {
                row.BeginUpdate(true);
                var index = Columns.Count;
                if (Vsy2())
                {
                    index = index - 1;
                }

                for (var i = 0; i < index; ++i)
                {
                    var offset = 0d;
                    var cell = row.GetControl(i);
                    if (FsyE())
                    {
                        // A wrapped cell is unwrapped to its first child. If that child is a jni
                        // panel, its first child is used, and the panel's second child reduces the
                        // width. For example, column 120, second child 20 and padding 8 give 120 -
                        // 20 - 8 = 92.
                        cell = cell.GetControl(0);
                        var panel = cell as VnM.jni;
                        if (panel != null)
                        {
                            cell = panel.GetControl(0);
                            if (panel.GetControlCount() > 1)
                                offset = -panel.GetControl(1).MinimumWidth;
                        }
                    }

                    cell.MinimumWidth = Columns[i].Width + offset - (FsyE() ? nsvT.Width : 0d);

                    if (!Columns[i].IsChecked)
                        continue;

                    // Cells of checked columns get their label text attached only if nothing is
                    // attached yet, so an existing value is kept.
                    if (fnN.xn3.AsF1<string>(cell, GnV.JnP.ksFi) == null)
                        fnN.xn3.TsF3<string>(cell, GnV.JnP.ksFi, ((V0H.TextLabel)cell).Text);
                }

                row.EndUpdate();
            }

            Invalidate(false, false);
            base.iCQb();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool KsTq() => esvR;

        [System.Runtime.CompilerServices.SpecialName]
        public void PsT4(bool value) => esvR = value;

        [System.Runtime.CompilerServices.SpecialName]
        public bool csTR() => Csvx;

        [System.Runtime.CompilerServices.SpecialName]
        public void CsTx(bool value) => Csvx = value;

        /// <summary>
        /// The label, or the first child reached through PTqx, is drawn with Wsye() during the base
        /// call, and its font is restored afterwards. When isyH holds and the earlier font is
        /// italic, empty text is passed.
        /// </summary>
        public override void zC19(GnV.JnP element, string text)
        {
            pxAF.gxAJ previousFont = null;
            CsTx(false);

            var label = element as V0H.TextLabel;
            if (label == null)
            {
                label = Wgh.zgc.PTqx<GnV.JnP>(element.rs7e()) ? element.GetControl(0) as V0H.TextLabel : null;
                if (label != null)
                    element = label;
            }

            if (label != null)
            {
                previousFont = label.Font;
                label.Font = Wsye();
            }

            if (element is j0Y)
                previousFont = element.Font;

            base.zC19(element, isyH() && previousFont != null && previousFont.Italic ? "" : text);

            if (label != null)
                label.Font = previousFont;

            var lastChild = (GOm.vOw)element.GetControl(element.GetControlCount() - 1);
            // Centres the last child vertically: height 30 and child 17 give Floor(6.5) = 6.
            lastChild.Y = Math.Floor((element.Height - lastChild.Height) / 2d);
        }

        /// <summary>
        /// The base setup runs first. psMG is then registered when FsOb returns a cOG, and on Mac
        /// text input is forwarded through psMQ to ssMv.
        /// </summary>
        protected override void HC1f(GOm.vOw qC1O)
        {
            base.HC1f(qC1O);

            if (qC1O.FsOb() is JOT.cOG cC1A)
            {
                cC1A.YC14(new EventHandler(psMG));
            }

            if (AppRuntime.AppHost.IsMac)
                qC1O.TextInput += new EventHandler<UvM.vvi>(psMQ);
        }

        private void psMQ(object sender, UvM.vvi e)
        {
            ssMv(e);
        }
    }
}
