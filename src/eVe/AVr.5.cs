/*
 * Keeps a list of tree rows in step with node expansion, scroll position and painting. Expand and
 * Collapse add or remove the nodes XOUF yields for a node in mPA and flip the node's expanded
 * flag. They can record the change and, when asked, set PPJ and call kfT(false); the bulk methods
 * pass false and call kfT once at the end. ufb and zfN find a node's row through Efn and YfQ and
 * compare it with the host's visible rectangle. OnPaint layers row fills, separator lines, the
 * base drawing and then an insertion indicator.
 */
using System;
using System.Collections.Generic;

namespace eVe {
  public partial class AVr : Ywq.Gwu {
    /// <summary>
    /// Walks up node's parent chain through GetParent; returns true when ancestor is node itself or
    /// any parent on the way, and false once the chain reaches null.
    /// </summary>
    private bool yfX(jVJ.OVo ancestor, jVJ.OVo node) {
      if (ancestor == node) {
        return true;
      }
      jVJ.OVo current = node;
      while (current != null) {
        current = current.GetParent();
        if (current == ancestor) {
          return true;
        }
      }
      return false;
    }

    public void wfB() {
      ufb(fZq());
    }

    protected internal void ufb(jVJ.OVo node) {
      if (node == null) {
        return;
      }
      // While any of these checks holds, only the node's id is stored in YWj and nothing is
      // scrolled.
      if (oZM() || EPt || RPz || FHt.jHD.F2en<jVJ.OVo>(WW7)) {
        YWj = node.GetId();
        return;
      }

      int rowIndex = Efn(node);
      if (rowIndex < 0) {
        return;
      }
      // The visible rectangle is built from the host's origin (yFxh) and size (RFxg); rowTop adds
      // the yYQp offset to the row's y from YfQ.
      DrxM.prxs visibleArea = new DrxM.prxs(Host.yFxh(), Host.RFxg());
      double rowTop = YfQ(rowIndex) + yYQp().Y;
      // If the row's top is outside the view, the host origin moves to rowTop, keeping X, so the
      // row starts at the top edge.
      if (!visibleArea.Contains(new irxv.srxh(Host.yFxh().X, rowTop))) {
        Host.XFxe(new irxv.srxh(Host.yFxh().X, rowTop));
        return;
      }
      int nodeHeight = vFdo(node);
      // The bottom is checked only when the whole row fits; the origin then moves so the row's
      // bottom meets the view's bottom, e.g. view height 200, rowTop 280, nodeHeight 40 gives
      // origin Y 280 - 200 + 40 = 120.
      if (visibleArea.Height > nodeHeight) {
        if (!visibleArea.Contains(new irxv.srxh(Host.yFxh().X, rowTop + nodeHeight))) {
          Host.XFxe(new irxv.srxh(Host.yFxh().X, rowTop - visibleArea.Height + nodeHeight));
        }
      }
    }

    /// <summary>
    /// True only if node has a row and that row's top lies inside the host's visible rectangle; the
    /// bottom edge is not checked.
    /// </summary>
    protected internal bool zfN(jVJ.OVo node) {
      int rowIndex = Efn(node);
      if (rowIndex < 0) {
        return false;
      }
      DrxM.prxs visibleArea = new DrxM.prxs(Host.yFxh(), Host.RFxg());
      double rowTop = YfQ(rowIndex) + yYQp().Y;
      return visibleArea.Contains(new irxv.srxh(Host.yFxh().X, rowTop));
    }

    public override void OnPaint(N7s.v7P context) {
      lrbk.FrbA canvas = context.OqSN();
      // Fills are painted before base.OnPaint so the base drawing lands over them.
      if (!HZO() && !oFr7()) {
        jFdp(canvas);
      }

      foreach (bV0.OwnedItem row in IPd) {
        jVJ.OVo rowNode = row.JM0();
        // Draws a one-pixel PopupBorderColor line for rows whose node passes JHU, except the last
        // node in mPA; the end point is pushed one unit right.
        if (rowNode.JHU() && Efn(rowNode) != mPA.Count - 1) {
          XrKJ.WrKo borderColor = hOX.TOf.Uqam().PopupBorderColor;
          Rendering.Stroke borderBrush = borderColor.cnQc(1d);
          irxv.srxh lineStart = row.xYLk().qc7s();
          canvas.dF52(borderBrush, lineStart, row.xYLk().yc79() + new irxv.srxh(1d, 0d));
        }
      }

      base.OnPaint(context);
      // The indicator is drawn after the base so it sits on top, and only when cP5 is set and kPF
      // is below oTT().
      if (!cP5) {
        return;
      }
      if (kPF >= oTT()) {
        return;
      }

      int indicatorY = YfQ(kPF + 1);
      int indicatorX = 9;
      if (SPS != -1) {
        jVJ.OVo targetNode = JfE(SPS);
        bV0.OwnedItem targetRow = ufq(targetNode);
        if (targetRow != null) {
          int indent = targetNode.Indent;
          int nextTop = YfQ(kPF + 1);
          // With a target SPS, y is raised by the badge count of the node at kPF (0 when kPF is -1
          // or less) and x follows indent: indent 1 gives (1 + 2) * 18 = 54.
          int previousOffset = kPF <= -1 ? 0 : JfE(kPF).GetBadgeCount();
          indicatorY = nextTop - previousOffset;
          indicatorX = (indent + 2) * 18;
          if (oFdc()) {
            int highlightTop = YfQ(SPS);
            // Outline over row SPS; with LFrZ() its left edge is indented, e.g. indent 1 gives 2 *
            // 15 + 10 = 40, otherwise it starts at 0.
            int highlightLeft = LFrZ() ? (targetNode.Indent + 1) * 15 + 10 : 0;
            XrKJ.WrKo highlightColor = hOX.TOf.Uqam().SelectionBorderColor;
            Rendering.Stroke highlightBrush = highlightColor.cnQc(1d);
            canvas.rF5z(highlightBrush, new DrxM.prxs(highlightLeft, highlightTop, targetRow.Width - highlightLeft, targetRow.Height));
            highlightBrush.Dispose();
          }
        }
      }

      // When LFrb() is false, x becomes 5, replacing both values set above.
      if (!LFrb()) {
        indicatorX = 5;
      }
      hOX.TOf.vqMO(canvas, new irxv.srxh(indicatorX, indicatorY), Width, QWu);
    }

    protected virtual bool oFdc() {
      return false;
    }

    /// <summary>
    /// Paints a row's rectangle with bZZ's brush when its node is Current and with YZW's when
    /// row.FYQh() holds; a row meeting both gets the second on top.
    /// </summary>
    protected virtual void jFdp(lrbk.FrbA canvas) {
      foreach (bV0.OwnedItem row in IPd) {
        if (row.JM0().Current) {
          ShapeGeometry.ShapePath currentBox = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
          currentBox.Snas(new NrVy.prKz(0d));
          currentBox.PlainRectangle((zrxP.Erx4)row.xYLk());
          canvas.kFQ9(bZZ(), currentBox);
        }
        if (row.FYQh()) {
          ShapeGeometry.ShapePath markedBox = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
          markedBox.Snas(new NrVy.prKz(0d));
          markedBox.PlainRectangle((zrxP.Erx4)row.xYLk());
          canvas.kFQ9(YZW(), markedBox);
        }
      }
    }

    /// <summary>
    /// Builds the brush from the theme color keyed by yFdu(), which returns hP0 unless overridden;
    /// YZW does the same with fFdg().
    /// </summary>
    private PrKP.xrK4 bZZ() {
      XrKJ.WrKo color = hOX.TOf.Uqam().GetThemeColor(yFdu());
      return color.mnQn();
    }

    private PrKP.xrK4 YZW() {
      XrKJ.WrKo color = hOX.TOf.Uqam().GetThemeColor(fFdg());
      return color.mnQn();
    }

    protected virtual string yFdu() {
      return hP0;
    }

    protected virtual void cFdC(string value) {
      hP0 = value;
    }

    protected virtual string fFdg() {
      return KPC;
    }

    protected virtual void GFdM(string value) {
      KPC = value;
    }

    private void Xf0(IEnumerable<jVJ.OVo> nodes) {
      foreach (jVJ.OVo node in nodes) {
        hfC(node, -1);
      }
    }

    /// <summary>
    /// Passes the host a rectangle for node's row: x 0, y from YfQ, the row's height, and the wider
    /// of the host view width and Width. A missing Host throws; a null node or one without a row is
    /// ignored; -1 means look the index up with Efn.
    /// </summary>
    public void hfC(jVJ.OVo node, int rowIndex = -1) {
      if (Host == null) {
        throw new NullReferenceException(string.Format(fraD.xraI.qESJ(32314), node == null, Host == null, rowIndex, oTT()));
      }
      if (node == null) {
        return;
      }
      bV0.OwnedItem row = ufq(node);
      if (row == null) {
        return;
      }
      if (rowIndex == -1) {
        rowIndex = Efn(node);
      }

      xrnm.wrnp viewSize = Host.RFxg();
      double width;
      if (viewSize.Width > Width) {
        viewSize = Host.RFxg();
        width = viewSize.Width;
      } else {
        width = Width;
      }
      int top = YfQ(rowIndex);
      double height = row.Height;
      Host.QYTI(new DrxM.prxs(0d, top, width, height), this);
    }

    public void Pf8() {
      // Returns when bZc() is empty; otherwise collapses each node from B21A(pZE()) without a
      // refresh per node, then runs kfT(false) once.
      if (FHt.jHD.IsEmpty((object)bZc())) {
        return;
      }
      foreach (jVJ.OVo node in FHt.jHD.c2ed<jVJ.OVo>(FHt.jHD.B21A<jVJ.OVo>(pZE()))) {
        Collapse(node, false, true);
      }
      kfT(false);
    }

    public void cft() {
      if (FHt.jHD.IsEmpty((object)bZc())) {
        return;
      }
      foreach (jVJ.OVo node in FHt.jHD.c2ed<jVJ.OVo>(pZE())) {
        Expand(node, false, true, true);
      }
      kfT(false);
    }

    /// <summary>
    /// Gathers XOUF results for all nodes, clears each expanded flag, then removes them from mPA in
    /// one rOU3 call; it neither records state through hFdB nor refreshes.
    /// </summary>
    private void Collapse(IEnumerable<jVJ.OVo> nodes) {
      BGc.IGt<jVJ.OVo> hiddenNodes = new BGc.IGt<jVJ.OVo>();
      foreach (jVJ.OVo node in nodes) {
        hiddenNodes.Add((IEnumerable<jVJ.OVo>)mPA.XOUF(node));
        node.SetExpanded(false);
      }
      mPA.rOU3(hiddenNodes);
    }

    public void Collapse(jVJ.OVo node, bool updateNodesinScrollView = false, bool saveCollapsed = true) {
      if (node == null) {
        return;
      }
      if (node.GetIsDisposed()) {
        return;
      }
      // Nodes outside mPA are skipped; unlike Expand, an already collapsed node is not.
      if (!FHt.jHD.D21i<jVJ.OVo>(mPA, node)) {
        return;
      }

      // XOUF is queried before the flag is cleared; Expand sets its flag before querying.
      mPA.rOU3(mPA.XOUF(node));
      node.SetExpanded(false);
      if (saveCollapsed) {
        hFdB(node);
      }
      if (!updateNodesinScrollView) {
        return;
      }
      PPJ = true;
      kfT(false);
    }

    public void Expand(jVJ.OVo node, bool updateNodesInScrollView = false, bool saveExpanded = true, bool applyFilter = true) {
      if (node == null) {
        return;
      }
      if (node.GetIsDisposed()) {
        return;
      }
      if (node.IsExpanded()) {
        return;
      }
      if (!FHt.jHD.D21i<jVJ.OVo>(mPA, node)) {
        return;
      }

      node.SetExpanded(true);
      BGc.IGt<jVJ.OVo> shownNodes = mPA.XOUF(node);
      foreach (jVJ.OVo shownNode in shownNodes) {
        mPA.mOU5(shownNode);
      }
      if (saveExpanded) {
        cFdJ(node);
      }
      if (applyFilter) {
        // The filter pass covers the newly shown nodes plus node itself.
        nTq(FHt.jHD.c2ed<jVJ.OVo>(FHt.jHD.h2eS<jVJ.OVo>(shownNodes, new jVJ.OVo[] { node })));
      }
      if (!updateNodesInScrollView) {
        return;
      }
      PPJ = true;
      kfT(false);
    }
  }
}
