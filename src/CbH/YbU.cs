/*
 * Keeps a vertical stack of rbJ.jbo containers separated by UK4.DockMarker splitters and serves as
 * a drag-and-drop target for them. PFv7 hit-tests a pointer position and stores the chosen
 * splitter and its indicator bounds. cFvR then reads that stored splitter to insert a dropped
 * container and renumber rows. The other methods read or write layout values held on each child's
 * qjro() object, with the first child giving the shared column, width and dock style.
 */
using System.Collections.Generic;
using Quaratia.Platform;

namespace CbH
{
  public class YbU : AKs.uKP, iNo.lN8
  {
    /// <summary>
    /// Splitter chosen by the last PFv7 hit test; cFvR inserts at its index, and a null value makes
    /// cFvR reject the drop.
    /// </summary>
    private RKB.wK0 targetSplitter;
    /// <summary>
    /// Bounds of the drop indicator, taken from the hit splitter's YYQa() or reset to
    /// DrxM.prxs.Pc7C when nothing is hit.
    /// </summary>
    private DrxM.prxs dropIndicatorBounds;

    public YbU() : base(true) {}

    public void qjrz(rbJ.jbo container)
    {
      // Finds the first container whose Row is greater than the new one's, so the insert lands
      // just above it.
      rbJ.jbo nextContainer = FHt.jHD.i2e2<rbJ.jbo>(FHt.jHD.S2Eh<rbJ.jbo>(nhr()), (rbJ.jbo tbc) => tbc.qjro().Row > container.qjro().Row);
      UK4.DockMarker splitter;
      if (nextContainer != null) {
        // FYQI() holds splitters between containers, so the element one before the next container
        // is the splitter above it.
        splitter = (UK4.DockMarker)FHt.jHD.S21S<Qw3.kwG>(FYQI(), Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(nextContainer, TLC()) - 1);
      }
      else {
        splitter = (UK4.DockMarker)FHt.jHD.Last<Qw3.kwG>(FYQI());
      } // if
      int insertIndex = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(splitter, TLC());
      gLa(insertIndex, container.hjrP(), container, DockStyle.None);
    } // qjrz

    public int kjjj()
    {
      int? result = null;
      IEnumerable<Qw3.kwG> children = nhr();
      if (children != null) {
        // Containers with a negative Column are skipped; when none is placed, the result is -1.
        rbJ.jbo firstPlaced = FHt.jHD.i2e2<rbJ.jbo>(FHt.jHD.S2Eh<rbJ.jbo>(children), (rbJ.jbo tbc) => tbc.qjro().Column >= 0);
        if (firstPlaced != null) {
          result = firstPlaced.qjro().Column;
        } // if
      } // if
      return result ?? (-1);
    } // kjjj

    public void djj7(int value)
    {
      IEnumerable<Qw3.kwG> children = nhr();
      if (children != null) {
        FHt.jHD.y21F<rbJ.jbo>(FHt.jHD.S2Eh<rbJ.jbo>(children), (rbJ.jbo tc) => tc.qjro().Column = value);
      } // if
    } // djj7

    public GridSizing.GridSize NjjO()
    {
      double? width = null;
      IEnumerable<Qw3.kwG> children = nhr();
      if (children != null) {
        rbJ.jbo first = FHt.jHD.Q2eO<rbJ.jbo>(FHt.jHD.S2Eh<rbJ.jbo>(children));
        if (first != null) {
          width = first.qjro().sjjh();
        } // if
      } // if
      // Falls back to a width of 260 when there are no children or the first child gives no width.
      return GridSizing.GridSize.Fixed(width.GetValueOrDefault(260), hOX.TOf.Current.VqVt());
    } // NjjO

    public DockStyle vjjg()
    {
      DockStyle? dockStyle = null;
      IEnumerable<Qw3.kwG> children = nhr();
      if (children != null) {
        rbJ.jbo first = FHt.jHD.Q2eO<rbJ.jbo>(FHt.jHD.S2Eh<rbJ.jbo>(children));
        if (first != null) {
          dockStyle = first.qjro().Oj77;
        } // if
      } // if
      // With no children, this yields the default DockStyle value.
      return dockStyle.GetValueOrDefault();
    } // vjjg

    public override void hFrJ(MC3.WCq<Qw3.kwG>.Trhu previous, MC3.WCq<Qw3.kwG>.Trhu next)
    {
      int numContainers = 0;
      int numCollapsed = 0;
      foreach (rbJ.jbo container in FHt.jHD.S2Eh<rbJ.jbo>(nhr()))
      {
        numContainers += 1;
        if (container.IjrT())
        {
          numCollapsed += 1;
        } // if
      } // for
      // Splits the height left after collapsed containers among the expanded ones. For example, a
      // Height of 600 with three containers, one collapsed at 30, gives (600 - 30) / 2 = 285.
      double expandedContentHeight = (Height - numCollapsed * hOX.TOf.Current.kqVC()) / (numContainers - numCollapsed);
      rbJ.jbo firstContainer = (rbJ.jbo)FHt.jHD.First<Qw3.kwG>(previous.zcCe);
      rbJ.jbo lastContainer = (rbJ.jbo)FHt.jHD.First<Qw3.kwG>(next.zcCe);
      // Stores each neighbour's height as a share of an expanded slot, so a 142.5-high container
      // gets 0.5.
      firstContainer.qjro().TjjQ(firstContainer.Height / expandedContentHeight);
      lastContainer.qjro().TjjQ(lastContainer.Height / expandedContentHeight);
    } // hFrJ

    public void hjjr(rbJ.jbo container)
    {
      nFrK(container);
      if (FHt.jHD.L2ec<Qw3.kwG>(nhr()))
      {
        // When every remaining container is collapsed, wzz is called on the first one.
        if (FHt.jHD.All<rbJ.jbo>(FHt.jHD.S2Eh<rbJ.jbo>(nhr()), (rbJ.jbo c) => c.IjrT()))
        {
          FHt.jHD.First<rbJ.jbo>(FHt.jHD.S2Eh<rbJ.jbo>(nhr())).wzz();
        } // if
      } // if
    } // hjjr

    public bool cFvR(Qw3.kwG draggedItem)
    {
      if (kFvS() != null) {
        rbJ.jbo requestedContainer = draggedItem as rbJ.jbo;
        if (requestedContainer != null) {
          requestedContainer.GzX(false);
          int containerIndex = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(kFvS(), TLC());
          // Dock style and column are read before gLa, because inserting at index 0 would make the
          // dropped container the first child.
          DockStyle dockStyle = vjjg();
          int desiredColumn = kjjj();
          gLa(containerIndex, requestedContainer.hjrP(), requestedContainer, DockStyle.None);
          int desiredRow = 0;
          // A drop at index 0 takes row 0; otherwise it takes the row just after the container
          // before the splitter.
          if (containerIndex > 0) {
            rbJ.jbo previousContainer = (rbJ.jbo)FHt.jHD.S21S<Qw3.kwG>(FYQI(), containerIndex - 1);
            desiredRow = previousContainer.qjro().Row + 1;
          } // if
          // Containers at or below the new row are shifted down one. For example, a desiredRow of
          // 3 moves rows 3 and 4 to 4 and 5.
          IEnumerable<rbJ.jbo> containersBelow = FHt.jHD.G2Em<rbJ.jbo>(FHt.jHD.S2Eh<rbJ.jbo>(nhr()), (rbJ.jbo tc) => tc.qjro().Row >= desiredRow);
          foreach (rbJ.jbo tc in containersBelow)
          {
            QbG.Wbq layout = tc.qjro();
            layout.Row = layout.Row + 1;
          } // for
          requestedContainer.qjro().Column = desiredColumn;
          requestedContainer.qjro().Tj7j = ToolBoxLayoutState.DockedExpanded;
          requestedContainer.qjro().Oj77 = dockStyle;
          requestedContainer.qjro().Row = desiredRow;
          return true;
        } // if
      } // if
      return false;
    } // cFvR

    public RKB.wK0 kFvS()
    {
      return targetSplitter;
    } // kFvS

    public void yFvx(RKB.wK0 value)
    {
      targetSplitter = value;
    } // yFvx

    public iNo.lN8 PFv7(irxv.srxh position)
    {
      // Nested drop targets get the first chance, using coordinates relative to the child. The
      // scan stops at the first child that starts below the position.
      foreach (Qw3.kwG tc in FHt.jHD.G2Em<Qw3.kwG>(FYQI(), (Qw3.kwG c) => c is iNo.lN8))
      {
        if (tc.xYLk().Contains(position)) {
          yFvx(null);
          Rjjn(DrxM.prxs.Pc7C);
          iNo.lN8 childTarget = ((iNo.lN8)tc).PFv7(position - tc.xYLk().Location);
          if (childTarget != null) {
            return childTarget;
          } // if
          // A position inside a nested target that returns null does not reach later nested
          // targets; only the splitter scan follows.
          break;
        } // if
        if (position.Y < tc.Y) {
          break;
        } // if
      } // for
      for (int i = 0; i < SYUU(); i += 1)
      {
        UK4.DockMarker splitter = YYUQ(i) as UK4.DockMarker;
        if (splitter == null) {
          continue;
        } // if
        DrxM.prxs hitBounds = splitter.xYLk();
        // Each splitter's hit band grows by a third of the height of the items beside it. The
        // first and last splitters also get a 15-unit margin on their outer side.
        if (i == 0) {
          Qw3.kwG below = YYUQ(1);
          hitBounds = hitBounds + new DrxM.prxs(0d, -15d, 0d, 15d + below.Height / 3d);
        }
        else if (i == SYUU() - 1) {
          Qw3.kwG above = YYUQ(i - 1);
          hitBounds = hitBounds + new DrxM.prxs(0d, -above.Height / 3d, 0d, above.Height / 3d + 15d);
        }
        else {
          Qw3.kwG above = YYUQ(i - 1);
          Qw3.kwG below = YYUQ(i + 1);
          hitBounds = hitBounds + new DrxM.prxs(0d, -above.Height / 3d, 0d, above.Height / 3d + below.Height / 3d);
        } // if
        if (hitBounds.Contains(position)) {
          yFvx(splitter);
          Rjjn(splitter.YYQa());
          return this;
        } // if
      } // for
      yFvx(null);
      Rjjn(DrxM.prxs.Pc7C);
      return null;
    } // PFv7

    public DrxM.prxs JjjY()
    {
      return dropIndicatorBounds;
    } // JjjY

    public void Rjjn(DrxM.prxs value)
    {
      dropIndicatorBounds = value;
    } // Rjjn

  } // YbU
} // CbH
