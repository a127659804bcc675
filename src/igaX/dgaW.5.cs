/*
 * Manages the extra controls inside the cells of a grid bound to tgDt(). When a cell value
 * changes, Lg73 places a page button, an image thumbnail or a literal-edit button in the cell,
 * updates the cell text and notifies listeners added through HgCY. For page cells, a per-cell
 * handler is subscribed on the page and recorded in mgRo, so Jg7Y can later find it by row and
 * column and unsubscribe it. Thumbnails show a hover preview popup, and the mouse handlers share
 * the rgRQ flag to track it. Column widths are saved in DocumentSettings by column id and read
 * back in column order, with ids optionally remapped through the dictionary set by ogCi.
 */
using System;
using System.Collections.Generic;

namespace igaX
{
  public partial class dgaW : hUXG.TUXY<YUlT.KUlH>
  {
    /// <summary>
    /// Listeners registered here receive the row, column and final value at the end of Lg73; RgC3
    /// removes them again.
    /// </summary>
    public void HgCY(System.EventHandler<oga9.cgas> handler) { QgRh.Add(handler, true); }
    public void RgC3(System.EventHandler<oga9.cgas> handler) { QgRh.Remove(handler); }

    /// <summary>
    /// Refreshes a cell's text from its linked page. The id pair is turned into a row and column,
    /// and the text is rewritten only when the cell holds a Page value and that page can still be
    /// looked up.
    /// </summary>
    private void sg7B(ValueTypes.ValuePair<Guid, Guid> ids)
    {
      ValueTypes.ValuePair<int, int> cell = tgDt().OI7B(ids.First, ids.Second);
      RepeaterValues.CellValue value = tgDt().II7T(cell.First, cell.Second);
      uOlo.mOlh page = Client.hLn7().gODS(value.GetPageId());

      if (value.Type != Quaratia.DocumentModel.DataType.Page || page == null) { return; }
      else
      {
        eUZd(cell.First, cell.Second, page.SOlJ());
        return;
      }
    }

    /// <summary>
    /// Undoes the page subscription that vg7G made for this cell. It only runs when the previous
    /// value was a Page whose page still resolves, and it removes only the first mgRo entry with
    /// the same row and column.
    /// </summary>
    private void Jg7Y(cIkj.zIkT cell)
    {
      RepeaterValues.CellValue previous = cell.LIkb();
      uOlo.mOlh page = Client.hLn7().gODS(previous.GetPageId());

      if (previous.Type != Quaratia.DocumentModel.DataType.Page || page == null)
      {
        return;
      }

      for (int index = 0; index < mgRo.Count; index++)
      {
        var element = mgRo[index];

        if (cell.Row == element.Row && cell.Column == element.Column)
        {
          page.HOaL(element.qVMZ());
          mgRo.RemoveAt(index);
          return;
        }
      }
    }

    /// <summary>
    /// Rebuilds a cell after its value changes. yUZh runs first, for any previous Page, Image or
    /// Literal value, and then at most one new control is added. A resolvable page wins over an
    /// image, and an image wins over a literal.
    /// </summary>
    private void Lg73(cIkj.zIkT cell)
    {
      RepeaterValues.CellValue value = cell.kIkB();
      RepeaterValues.CellValue previous = cell.LIkb();
      uOlo.mOlh page = Client.hLn7().gODS(value.GetPageId());

      bool isLinkedPage;
      if (value.Type == Quaratia.DocumentModel.DataType.Page)
      {
        isLinkedPage = page != null;
      }
      else
      {
        isLinkedPage = false;
      }

      SOWk.CacheableImageSource image = value.GetImage();
      bool hasImage;
      if (value.Type == Quaratia.DocumentModel.DataType.Image)
      {
        // An Image value holding CacheableImageSource.Empty gets no thumbnail and falls through to
        // plain text.
        hasImage = image != SOWk.CacheableImageSource.Empty;
      }
      else
      {
        hasImage = false;
      }

      Quaratia.DocumentModel.Expressions.StringLiteral literal = value.GetLiteral();
      bool hasLiteral;
      if (value.Type == Quaratia.DocumentModel.DataType.Literal)
      {
        hasLiteral = literal != null;
      }
      else
      {
        hasLiteral = false;
      }

      if (previous.Type == Quaratia.DocumentModel.DataType.Page || previous.Type == Quaratia.DocumentModel.DataType.Image || previous.Type == Quaratia.DocumentModel.DataType.Literal)
      {
        yUZh(cell.Row, cell.Column);
      }

      if (isLinkedPage)
      {
        page.AOaq(vg7G(cell.Row, cell.Column));
        Yg7n(cell.Row, cell.Column);
        IUuM(eUZw(cell.Row, cell.Column));
      }
      else if (hasImage)
      {
        Mg7e(cell.Row, cell.Column);
        IUuM(eUZw(cell.Row, cell.Column));
      }
      else if (hasLiteral)
      {
        dg7v(cell.Row, cell.Column);
        IUuM(eUZw(cell.Row, cell.Column));
      }
      else if (value.Type == Quaratia.DocumentModel.DataType.Page)
      {
        value = new RepeaterValues.CellValue(string.Empty);
      }

      string text;
      if (value.Type == Quaratia.DocumentModel.DataType.Page)
      {
        // The page is looked up a second time here; the swap above covers the case where the page
        // did not resolve.
        text = Client.hLn7().gODS(value.GetPageId()).SOlJ();
      }
      else
      {
        text = value.GetText();
      }

      eUZd(cell.Row, cell.Column, text);
      QgRh.Raise(this, new oga9.cgas(cell.Row, cell.Column, value));
    }

    /// <summary>
    /// Builds a handler that captures this grid and the cell position. It records the handler with
    /// its row and column in mgRo so Jg7Y can match and remove it, and each call adds a new entry.
    /// </summary>
    private EventHandler vg7G(int row, int column)
    {
      pj closure = new pj();
      closure.ept = this;
      closure.row = row;
      closure.column = column;
      var handler = new EventHandler(closure.epu);
      yVMn entry = default;
      entry.MVMS(handler);
      entry.Row = closure.row;
      entry.Column = closure.column;
      mgRo.Add(entry);
      return handler;
    }

    /// <summary>
    /// Click handler for the literal button; it does nothing unless CO95() is true. It edits the
    /// cell's existing literal, or a new one with empty text, in a modal dialog. On OK it applies a
    /// composite edit through PgDN and GgaS, and editor.pNUt runs whether the dialog was accepted
    /// or not.
    /// </summary>
    private void Ng7E(object sender, EventArgs args)
    {
      if (!CO95())
      {
        return;
      }

      XOFN.YOFg control = (XOFN.YOFg)sender;
      // The cell position comes from the control's parent's parent, as in Sg7f.
      ValueTypes.ValuePair<int, int> cell = GUZi(control.vO9I().vO9I());
      AIaf.XIaQ existing = tgDt().SI7s(cell.First, cell.Second);

      TNOc.DialogControl dialog = new TNOc.DialogControl();
      dialog.Title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(84148));
      dialog.qNOh(this);
      oyUQ.gyUo diagram = (oyUQ.gyUo)tgDt().PFrl();

      Quaratia.DocumentModel.Expressions.StringLiteral literal;
      if (existing != null)
      {
        literal = existing.XIaX().GetLiteral();
      }
      else
      {
        literal = new Quaratia.DocumentModel.Expressions.StringLiteral((cOam.GOad)diagram, "", (lyIT.IyIH)null, ngDG(), egDB());
      }

      orpe.lrpn editor = new orpe.lrpn(dialog, Client, diagram.Diagram, literal.Scope, literal.LiteralTextValue, zgD9(), CgDj());
      editor.drpJ((dIDy.DesignDocument)diagram.rFrX());
      editor.erp5(BgCF());
      dialog.AllowViewReset = false;

      if (dialog.ShowDialog() == Quaratia.Platform.AxDialogResult.OK)
      {
        Quaratia.DocumentModel.Expressions.StringLiteral updated = new Quaratia.DocumentModel.Expressions.StringLiteral(literal.FORD(), editor.drpp(), editor.Irzr(), ngDG(), egDB());
        v1Gq.CompositeEdit command = PgDN(updated, cell.First, cell.Second);
        GgaS(command);
      }

      editor.pNUt();
    }

    private void sg7w(object sender, EventArgs args)
    {
      if (!CO95())
      {
        return;
      }

      XOFN.YOFg control = (XOFN.YOFg)sender;
      ValueTypes.ValuePair<int, int> cell = GUZi(control.vO9I().vO9I());
      LinkToPage(cell.First, cell.Second);
    }

    /// <summary>
    /// Thumbnail click: args.U14n(true) is called before the cell is passed to Mg7j, and nothing
    /// runs when CO95() is false.
    /// </summary>
    private void Gg7t(object sender, b14t.c14w args)
    {
      if (!CO95())
      {
        return;
      }

      args.U14n(true);
      XOFN.YOFg control = (XOFN.YOFg)sender;
      ValueTypes.ValuePair<int, int> cell = Sg7f(control);
      Mg7j(cell.First, cell.Second);
    }

    private void Cg7d(object sender, q1JU.P1J1 args) => kg7m((XOFN.YOFg)sender);

    /// <summary>
    /// Opens the preview popup for an image cell and sets rgRQ. Non-Image values and empty images
    /// are ignored.
    /// </summary>
    private void kg7m(XOFN.YOFg control)
    {
      ValueTypes.ValuePair<int, int> cell = Sg7f(control);
      RepeaterValues.CellValue value = tgDt().II7T(cell.First, cell.Second);
      SOWk.CacheableImageSource image = value.GetImage();

      if (value.Type != Quaratia.DocumentModel.DataType.Image)
      {
        return;
      }

      if (image == SOWk.CacheableImageSource.Empty)
      {
        return;
      }

      BUaS.PUaZ preview = new BUaS.PUaZ();
      preview.XUkV(false);
      preview.dUaa(true);
      preview.SUa2(false);

      global::Geometry.Size2D imageSize = image.GetSize();
      // Large images are shown at the size YASL returns for fitting the image into 140 by 140.
      if (imageSize.MoreThan(140.0))
      {
        global::Geometry.Rect scaled = eAZd.PAZt.YASL(image.GetImage(), new global::Geometry.Size2D(140.0, 140.0));
        preview.MUkO(scaled.Size);
        preview.XUkV(true);
      }

      preview.aUk9(image);

      vUEa.oUEl panel = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(BAW8.BoundingBox));
      panel.Padding = new BAW8.BoundingBox(12.0);
      panel.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      panel.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
      panel.Content = preview;
      panel.nO94(CO95());

      JU8a.Popup popup = new JU8a.Popup(false);
      popup.Content = panel;
      // Places the popup at the control's right edge and above it. For a panel 100 high, the
      // vertical offset is -102.
      popup.Position = new global::Quaratia.Geometry.Vector2D(control.Width, -panel.Height - 2.0);
      popup.IsDetached = true;
      popup.HitTestEnabled = false;
      control.XOF4(popup);
      rgRQ = true;
    }

    /// <summary>
    /// On leave, closes any open preview and clears the flag.
    /// </summary>
    private void Rg7h(object sender, EventArgs args)
    {
      if (rgRQ) ((XOFN.YOFg)sender).SOF2();
      rgRQ = false;
    }

    /// <summary>
    /// Closes the popup but keeps rgRQ set, so bg7Q can reopen it.
    /// </summary>
    private void ug7o(object sender, EventArgs args)
    {
      if (rgRQ) ((XOFN.YOFg)sender).SOF2();
    }

    /// <summary>
    /// Reopens the preview while rgRQ is set, but only if the control still has a host; otherwise
    /// it clears the flag.
    /// </summary>
    private void bg7Q(object sender, EventArgs args)
    {
      if (!rgRQ)
      {
        return;
      }

      XOFN.YOFg control = (XOFN.YOFg)sender;
      if (control.Host != null)
      {
        kg7m(control);
      }
      else
      {
        rgRQ = false;
      }
    }

    private ValueTypes.ValuePair<int, int> Sg7f(XOFN.YOFg control)
    {
      return GUZi(control.vO9I().vO9I());
    }

    private void dg7v(int row, int column)
    {
      fg70(row, column, pU1q.HU1M.fx_button).GOLJ(new EventHandler<b14t.c14w>(Ng7E));
    }

    /// <summary>
    /// Page button: custom-drawn as a page, given the same -6 by 0 size as fg70's buttons, and
    /// wired to sg7w, which calls LinkToPage.
    /// </summary>
    private void Yg7n(int row, int column)
    {
      oOIL.zOIq button = new oOIL.zOIq();
      button.Size = new global::Geometry.Size2D(-6.0, 0.0);
      button.hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.Page);
      button.rOyC(false);
      button.rOym(false);
      GUZm(row, column, button);
      button.GOLJ(new System.EventHandler<b14t.c14w>(sg7w));
    }

    /// <summary>
    /// Puts a 19 by 14 thumbnail of the cell image in the cell and wires the click, preview and
    /// popup-tracking handlers above.
    /// </summary>
    private void Mg7e(int row, int column)
    {
      var value = tgDt().II7T(row, column);
      var image = value.GetImage();
      BUaS.PUaZ thumbnail = new BUaS.PUaZ();
      thumbnail.dUaa(false);
      thumbnail.SUa2(false);
      thumbnail.MUkO(new global::Geometry.Size2D(19.0, 14.0));
      thumbnail.aUk9(image);
      GUZm(row, column, thumbnail);
      thumbnail.GOLJ(new System.EventHandler<b14t.c14w>(Gg7t));
      thumbnail.SOTL(new System.EventHandler(Rg7h));
      thumbnail.XOHX(new System.EventHandler(bg7Q));
      thumbnail.pOTA(new System.EventHandler<q1JU.P1J1>(Cg7d));
      thumbnail.hOHe(new System.EventHandler(ug7o));
    }

    private oOIL.zOIq fg70(int row, int column, EAkj.xAkT icon)
    {
      oOIL.zOIq button = new oOIL.zOIq(icon, new global::Geometry.Size2D(-6.0, 0.0), false, false, null);
      button.rOyC(false);
      button.rOym(false);
      GUZm(row, column, button);
      return button;
    }

    protected override void rLl1(object sender, S18i.p18b args)
    {
      // Compared before base.rLl1 runs, so the Enter check uses the state from before the base
      // handling.
      bool isCurrent = cUS2() == HUuV();
      base.rLl1(sender, args);
      if (args.L18v() && args.l18X() == Quaratia.Constants.AxKeys.Enter && TgDv() && !qgDL() && isCurrent)
      {
        kg7y(false);
      }
    }

    public void VgCE(System.EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<int>> handler) => WgRf.Add(handler, true);
    public void ygCw(System.EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<int>> handler) => WgRf.Remove(handler);

    /// <summary>
    /// Returns early when TUSz() is true. Otherwise it calls RUux(true), builds an edit from the
    /// control's text for that cell, and gives up if jgDr returns null. The captured row and column
    /// let ShowDatasetEditorAtCell, attached through both A1wG and h1wt, act on the same cell.
    /// </summary>
    private void sg7W(object sender, B148.r144 args)
    {
      pk closure = new pk();
      closure.epv = this;
      if (TUSz())
      {
        return;
      }

      RUux(true);
      string text = global::Prototype.Library.Core.ControlExtensions.GetValue<string>(args.o147(), XOFN.YOFg.XObJ);
      ValueTypes.ValuePair<int, int> cell = GUZi(args.o147());
      closure.row = cell.First;
      closure.column = cell.Second;
      v1Gq.CompositeEdit command = jgDr(text, closure.row, closure.column);
      if (command == null)
      {
        return;
      }

      EventHandler ExpressionBuilderEvent = new EventHandler(closure.ShowDatasetEditorAtCell);
      command.A1wG(ExpressionBuilderEvent);
      command.h1wt(ExpressionBuilderEvent);
      GgaS(command);
    }

    /// <summary>
    /// Saves a resized header's width under the id of the column found by the header text. It does
    /// nothing while an id map is set.
    /// </summary>
    private void wg7X(object sender, EventArgs args)
    {
      if (PgCb() != null)
      {
        return;
      }

      oOIL.zOIq header = (oOIL.zOIq)sender;
      string text = header.Text;
      Guid id = tgDt().nIkR(text).bORZ();
      double width = header.Width;
      DocumentSettings.Ayww(id, width);
    }

    public System.Collections.Generic.IDictionary<System.Guid, System.Guid> PgCb() { return wgRv; }
    public void ogCi(System.Collections.Generic.IDictionary<System.Guid, System.Guid> map) { wgRv = map; }

    /// <summary>
    /// Returns one width per column in column order, using -1 where nothing is saved. If the id map
    /// has the column id, the mapped id is looked up instead, and the first matching saved pair
    /// wins. With three columns and a saved width only for the second, the result is -1, w, -1.
    /// </summary>
    private System.Collections.Generic.IEnumerable<double> xg7Z()
    {
      List<double> widths = new List<double>();
      IEnumerable<ValueTypes.ValuePair<Guid, double>> saved = DocumentSettings.Xytw();

      for (int column = 0; column < tgDt().GIk7(); ++column)
      {
        Guid id = tgDt().AIkC(column).bORZ();

        if (PgCb() != null && PgCb().ContainsKey(id))
        {
          id = PgCb()[id];
        }

        double width = -1.0;
        foreach (ValueTypes.ValuePair<Guid, double> pair in saved)
        {
          if (pair.First == id)
          {
            width = pair.Second;
            break;
          }
        }

        widths.Add(width);
      }

      return widths;
    }

    /// <summary>
    /// Attaches Ugk3 and WgkY to the target through its IL5Y and lL5G methods.
    /// </summary>
    private void tg7S(M1dF.M1dL target)
    {
      target.IL5Y(new System.EventHandler(Ugk3));
      target.lL5G(new System.EventHandler(WgkY));
      return;
    }
  }
}
