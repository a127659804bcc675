/*
 * Handles pointer selection, keeping rows in view, and painting for a list of tree elements that
 * have parents, sibling order and indents. qHh handles a press on a row. It sends the press to
 * plain selection, to FC28 for a modifier toggle, or to qHM for a range. All three work through
 * AF5, mFN and bC25, and read the current selection from xFQ(). TH0, mHv and EHm turn a row index
 * from m9P into a vertical offset through V9c, then either test it against Host's visible area or
 * send it to Host. OnPaint draws row backgrounds first, then the base content, then an optional
 * marker line.
 */
using System;

namespace fQd
{
    public partial class wQx : Gnl.Unr
    {
        /// <summary>
        /// Finds the element in J2v.zHS() whose id equals f20 and passes it to J2v.AHP when a match
        /// is found; u9z runs either way.
        /// </summary>
        private static void AHt(object sender, object e)
        {
            tQX.ElementBase item = Wgh.zgc.dTqq<tQX.ElementBase>(J2v.zHS(), new HgT.ag8<tQX.ElementBase>(node => node.GetId() == f20));
            if (item != null)
            {
                J2v.AHP(item);
            }
            u9z();
        }

        protected virtual void SelectAll()
        {
            // When kC2P() is false the method returns before Invalidate, so nothing is repainted.
            if (!kC2P())
            {
                return;
            }
            // When tC26 is false, every item in hVH is passed to bC25, with duplicate ids removed
            // by ITqD. Invalidate runs either way, even when that step was skipped.
            if (!tC26())
            {
                bC25(Wgh.zgc.ITqD<System.Guid>(Wgh.zgc.Select<tQX.ElementBase, System.Guid>(hVH, new YgM.igb<tQX.ElementBase, System.Guid>(node => node.GetId()))));
            }
            Invalidate(false, false);
        }

        /// <summary>
        /// Non-left presses and plain left presses both make item the target of AF5 and mFN; only
        /// the left path also calls VCRx and scrolls the row into view through EHm. ignoreModifiers
        /// skips both modifier branches, which forces plain selection.
        /// </summary>
        protected internal void qHh(tQX.ElementBase item, QvZ.Sv4 mouse, bool ignoreModifiers = false)
        {
            u9z();
            nQS.jQM row = q9i(item);
            // Items without a row from q9i are ignored, after u9z has already run.
            if (row == null)
            {
                return;
            }
            global::Geometry.Vector2D location = e9N(row, mouse.Location);
            if (mouse.HvP5() != Quaratia.Platform.AxMouseButtons.Left)
            {
                // Non-left presses mark the event through evkM(true) and pass the row-local point
                // to KCRy instead of VCRx, without scrolling.
                mouse.evkM(true);
                AF5(item.GetId());
                mFN(item.GetId());
                row.KCRy(location);
                return;
            }
            if (kC2P() && !ignoreModifiers)
            {
                // The first modifier test wins: a press that satisfies eTDt goes to FC28 even if
                // aTbz also holds. The range path also needs an anchor from TFn() or a passing
                // PTqx check on the selection.
                if (DNa.wNu.eTDt(AppRuntime.AppHost.Services.yCtE()))
                {
                    FC28(item);
                    return;
                }
                if (DNa.wNu.aTbz(AppRuntime.AppHost.Services.yCtE()) && (TFn() != null || Wgh.zgc.PTqx<System.Guid>(xFQ())))
                {
                    qHM(item);
                    return;
                }
            }
            AF5(item.GetId());
            mFN(item.GetId());
            row.VCRx(location);
            // Index -1 makes EHm look up the row index itself.
            EHm(item, -1);
        }

        /// <summary>
        /// With an existing selection, the anchor is reset to xFQ()[0] when nFf() is no longer
        /// selected, and a range across different parents is refused. Three shapes are then
        /// handled: an ancestor chain, a run of siblings, or, for unrelated items, just the two
        /// endpoints.
        /// </summary>
        private void qHM(tQX.ElementBase item)
        {
            if (xFQ().Count > 0)
            {
                if (!xFQ().Contains(nFf()))
                {
                    AF5(xFQ()[0]);
                }
                if (TFn().GetParent() != item.GetParent())
                {
                    return;
                }
            }
            Jr9.brh<System.Guid> ids = new Jr9.brh<System.Guid>();
            tQX.ElementBase first = TFn();
            tQX.ElementBase last = item;
            // oHy is tried both ways and the ends are swapped so first is the ancestor. For
            // example, with anchor C and item A, where C lies under B under A, first becomes A and
            // last becomes C.
            bool nested = oHy(TFn(), item);
            if (!nested)
            {
                nested = oHy(last, first);
                if (nested)
                {
                    tQX.ElementBase swap = first;
                    first = last;
                    last = swap;
                }
            }
            if (nested)
            {
                // Walks up from last and stops at first's parent, so both ends and every level
                // between them are added: C, B, A in the example. When anchor and item are the
                // same element, that single id is added.
                for (tQX.ElementBase current = last; current != first.GetParent(); current = current.GetParent())
                {
                    ids.Add(current.GetId());
                }
            }
            else if ((first.GetParent() == null && last.GetParent() == null)
                || (first.GetParent() != null && Wgh.zgc.zT4Q<tQX.ElementBase>(first.GetParent().GetChildren(), last)))
            {
                // Siblings are ordered by GetIndex so the loop counts upward. It runs lastIndex -
                // index + 1 times rather than stopping at last; indices 2 to 5 add four ids.
                int index = first.GetIndex();
                int lastIndex = last.GetIndex();
                if (lastIndex < index)
                {
                    tQX.ElementBase swap = first;
                    first = last;
                    last = swap;
                    index = first.GetIndex();
                    lastIndex = last.GetIndex();
                }
                tQX.ElementBase current = first;
                for (; index <= lastIndex; index++)
                {
                    ids.Add(current.GetId());
                    // Root elements have no parent to ask for a sibling, so the next root is found
                    // by scanning hVH after current for the next element whose parent is also
                    // null. If none is found, current stays put and its id is added again, which
                    // ITqD later removes.
                    if (current.GetParent() == null)
                    {
                        foreach (tQX.ElementBase next in Wgh.zgc.fTqz<tQX.ElementBase>(hVH, hVH.qyDP(current) + 1))
                        {
                            if (next.GetParent() == current.GetParent())
                            {
                                current = next;
                                break;
                            }
                        }
                    }
                    else
                    {
                        current = current.GetNextSibling();
                    }
                }
            }
            else
            {
                // Ends that are neither nested nor siblings select only the two endpoints, nothing
                // between.
                ids.Add(first.GetId());
                ids.Add(last.GetId());
            }
            // LC2a brackets bC25, and mFN then points at the clicked item rather than the anchor.
            LC2a();
            bC25(Wgh.zgc.ITqD<System.Guid>(ids));
            LC2a();
            mFN(item.GetId());
        }

        /// <summary>
        /// A selected item is removed by LC2c only while others remain, so the last one stays
        /// selected. An unselected item is added only when something is already selected. When
        /// tC26() holds, it must also share a parent with the first selected element, found through
        /// y9g.
        /// </summary>
        protected virtual void FC28(tQX.ElementBase item)
        {
            if (xFQ().Contains(item.GetId()))
            {
                if (xFQ().Count > 1)
                {
                    LC2c(item.GetId());
                }
                return;
            }
            if (xFQ().Count <= 0)
            {
                return;
            }
            if (tC26() && y9g(xFQ()[0]).GetParent() != item.GetParent())
            {
                return;
            }
            qC2F(item.GetId());
            AF5(item.GetId());
            mFN(item.GetId());
        }

        /// <summary>
        /// True when item equals ancestor or ancestor appears on item's parent chain. The walk
        /// compares the null beyond the root before ending, so a null ancestor matches any item.
        /// </summary>
        private bool oHy(tQX.ElementBase ancestor, tQX.ElementBase item)
        {
            if (ancestor == item)
            {
                return true;
            }
            tQX.ElementBase parent = item;
            while (parent != null)
            {
                parent = parent.GetParent();
                if (parent == ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        public void zHT()
        {
            TH0(GetSelectedItem());
        }

        /// <summary>
        /// While any of EFj(), P2B, c2J or the PTqx check on A24 holds, the id is stored in C2q and
        /// no scroll happens.
        /// </summary>
        protected internal void TH0(tQX.ElementBase item)
        {
            if (item == null)
            {
                return;
            }
            if (EFj() || P2B || c2J || Wgh.zgc.PTqx<tQX.ElementBase>(A24))
            {
                C2q = item.GetId();
                return;
            }
            int index = m9P(item);
            if (index < 0)
            {
                return;
            }
            gxqi.Qxqy view = new gxqi.Qxqy(Host.GCG9(), Host.SCGZ());
            // V9c gives the row offset inside this control; adding AbsoluteLocation.Y puts it in
            // the same space as the host view rectangle.
            double top = V9c(index) + AbsoluteLocation.Y;
            if (!view.Contains(new global::Geometry.Vector2D(Host.GCG9().X, top)))
            {
                // A row whose top is outside the view is scrolled so its top becomes the view's
                // top edge.
                Host.NCGf(new global::Geometry.Vector2D(Host.GCG9().X, top));
                return;
            }
            int height = UC2H(item);
            // A row whose top is visible but whose bottom is not is scrolled so its bottom meets
            // the view's bottom. With view height 300, top 500 and height 20, the new offset is
            // 220, showing 220 to 520. Rows taller than the view keep only their top in view.
            if (view.Height > height && !view.Contains(new global::Geometry.Vector2D(Host.GCG9().X, top + height)))
            {
                Host.NCGf(new global::Geometry.Vector2D(Host.GCG9().X, top - view.Height + height));
            }
        }

        /// <summary>
        /// Only the row's top is checked, so a partly shown row counts as visible; items without a
        /// valid index give false.
        /// </summary>
        protected internal bool mHv(tQX.ElementBase item)
        {
            int index = m9P(item);
            if (index < 0)
            {
                return false;
            }
            gxqi.Qxqy view = new gxqi.Qxqy(Host.GCG9(), Host.SCGZ());
            double top = V9c(index) + AbsoluteLocation.Y;
            return view.Contains(new global::Geometry.Vector2D(Host.GCG9().X, top));
        }

        public override void OnPaint(rvy.pvb args)
        {
            Ix7j.jx7C context = args.uvkq();
            // Row backgrounds are painted before base.OnPaint so row content lands on top of them;
            // cFR() or HC2S() suppress them.
            if (!cFR() && !HC2S())
            {
                sC2z(context);
            }
            foreach (nQS.jQM row in cVd)
            {
                tQX.ElementBase rowItem = row.Aes();
                // Rows whose element passes Lce() get a one-unit line from mWyu() to rWy4(),
                // extended one unit right, except for the last element of hVH.
                if (rowItem.Lce() && m9P(rowItem) != hVH.Count - 1)
                {
                    nxAg.NxAU borderColor = norratra.HtN.avcn().PopupBorderColor;
                    global::Strokes.StrokePen borderBrush = borderColor.lm7n(1d);
                    gxqi.Qxqy bounds = row.Bounds;
                    context.oCyy(borderBrush, bounds.mWyu(), row.Bounds.rWy4() + new global::Geometry.Vector2D(1d, 0d));
                }
            }
            base.OnPaint(args);
            if (!sVD)
            {
                return;
            }
            // The marker needs sVD set and SVC below GH6(); it sits at the top of row SVC + 1.
            if (SVC >= GH6())
            {
                return;
            }
            int markerY = V9c(SVC + 1);
            int markerX = 9;
            if (RVb != -1)
            {
                tQX.ElementBase target = F91(RVb);
                nQS.jQM targetRow = q9i(target);
                if (targetRow != null)
                {
                    int indent = target.Indent;
                    markerY = V9c(SVC + 1);
                    // With a target RVb, the marker is raised by the top margin of row SVC (none
                    // when SVC is -1) and indented to (indent + 2) * 18, so indent 1 gives x 54.
                    int offset = SVC <= -1 ? 0 : F91(SVC).GetTopMargin();
                    markerY = markerY - offset;
                    markerX = (indent + 2) * 18;
                    if (QC2k())
                    {
                        int top = V9c(RVb);
                        // When mC22() holds, the outline starts at (indent + 1) * 15 + 10, which
                        // is 40 for indent 1; otherwise it starts at x 0.
                        int left = mC22() ? (target.Indent + 1) * 15 + 10 : 0;
                        nxAg.NxAU highlightColor = norratra.HtN.avcn().pvE2();
                        global::Strokes.StrokePen highlightBrush = highlightColor.lm7n(1d);
                        context.JCyH(highlightBrush, new gxqi.Qxqy(left, top, targetRow.Width - left, targetRow.Height));
                        highlightBrush.HmNl();
                    }
                }
            }
            // When QC2R() is false, the marker is fixed at x 5 whatever the indent.
            if (!QC2R())
            {
                markerX = 5;
            }
            norratra.HtN.fveg(context, new global::Geometry.Vector2D(markerX, markerY), Width, z2G, true);
        }

        /// <summary>
        /// Returns false here; a subclass returns true to get the target-row outline in OnPaint.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual bool QC2k()
        {
            return false;
        }

        /// <summary>
        /// A row whose element is Current is filled with the lFr() brush, and a row reporting
        /// RsoB() is filled with TFX(). A row can get both, with the hover fill painted second.
        /// </summary>
        protected virtual void sC2z(Ix7j.jx7C context)
        {
            foreach (nQS.jQM row in cVd)
            {
                if (row.Aes().Current)
                {
                    rxAc.PathData selection = new rxAc.PathData(default(System.Nullable<global::Quaratia.RectD>), Quaratia.Platform.BoxModel.BorderBox);
                    selection.VmNu(new global::Quaratia.RectD(0d));
                    selection.AddRectangle((nxqb.IPointQuad)row.Bounds);
                    context.gCy3(lFr(), selection);
                }
                if (row.RsoB())
                {
                    rxAc.PathData hover = new rxAc.PathData(default(System.Nullable<global::Quaratia.RectD>), Quaratia.Platform.BoxModel.BorderBox);
                    hover.VmNu(new global::Quaratia.RectD(0d));
                    hover.AddRectangle((nxqb.IPointQuad)row.Bounds);
                    context.gCy3(TFX(), hover);
                }
            }
        }

        /// <summary>
        /// Resolves the color named by PCRJ() through avcn() into a brush. TFX does the same with
        /// hCRZ(), so overriding those getters, or setting T2s and L2m through zCRN and vCRu,
        /// changes the fills.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private yxAb.GxAR lFr()
        {
            nxAg.NxAU color = norratra.HtN.avcn().CvQn(PCRJ());
            return color.Pm7S();
        }

        [System.Runtime.CompilerServices.SpecialName]
        private yxAb.GxAR TFX()
        {
            nxAg.NxAU color = norratra.HtN.avcn().CvQn(hCRZ());
            return color.Pm7S();
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual string PCRJ()
        {
            return T2s;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void zCRN(string value)
        {
            T2s = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual string hCRZ()
        {
            return L2m;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void vCRu(string value)
        {
            L2m = value;
        }

        /// <summary>
        /// Each EHm call looks up its own row index.
        /// </summary>
        private void qHs(System.Collections.Generic.IEnumerable<tQX.ElementBase> items)
        {
            foreach (tQX.ElementBase item in items)
            {
                EHm(item, -1);
            }
        }

        /// <summary>
        /// Sends Host a rectangle at the row's offset and height, along with this control. A caller
        /// passing its own index must use the numbering V9c expects.
        /// </summary>
        public void EHm(tQX.ElementBase item, int index = -1)
        {
            if (Host == null)
            {
                // The Host check comes before the null-item return. Its message carries whether
                // item and Host are null, plus index and GH6().
                throw new System.NullReferenceException(string.Format(wxDc.FxDB.bJku(32678), item == null, Host == null, index, GH6()));
            }
            if (item == null)
            {
                return;
            }
            nQS.jQM row = q9i(item);
            if (row == null)
            {
                return;
            }
            if (index == -1)
            {
                index = m9P(item);
            }
            double width;
            global::Quaratia.SizeD hostSize = Host.SCGZ();
            // The rectangle is as wide as the wider of the host area and this control; a host of
            // 800 and a control of 600 give 800.
            if (hostSize.Width > Width)
            {
                width = Host.SCGZ().Width;
            }
            else
            {
                width = Width;
            }
            int top = V9c(index);
            double height = row.Height;
            Host.qsFe(new gxqi.Qxqy(0d, top, width, height), this);
        }
    }
}
