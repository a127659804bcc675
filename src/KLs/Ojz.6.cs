/*
 * Builds and wires the per-cell buttons of a grid editor and reacts to their events: an
 * expression-edit button opens an editor dialog, a page button links to a page, and a colour
 * button shows an image preview popup. Each handler recovers the cell's row and column by passing
 * the sender's grandparent control to DsMd. The khdh flag is shared by the hover, leave,
 * enabled-change and text-change handlers to track whether a preview popup is showing. Other
 * handlers save column widths under column guids, remap those guids through WhoA, and insert rows
 * or columns before moving the selection with yh7l.
 */
using System;
using System.Collections.Generic;

namespace KLs
{
    public partial class Ojz : G0o.j0F<E0c.G0B>
    {
        /// <summary>
        /// Captures row and column in a closure whose erd method becomes the handler. A UDe entry
        /// holding the same row, column and handler is appended to Uhdt. The handler is returned so
        /// the caller can attach it.
        /// </summary>
        private EventHandler xh7s(int row, int column)
        {
            po closure = new po();
            closure.erb = this;
            closure.row = row;
            closure.column = column;
            EventHandler eventHandler = new EventHandler(closure.erd);
            UDe addRowColumn = default(UDe);
            addRowColumn.Row = closure.row;
            addRowColumn.Column = closure.column;
            addRowColumn.Wy5f(eventHandler);
            Uhdt.Add(addRowColumn);
            return eventHandler;
        }

        /// <summary>
        /// Starts from the cell's existing literal, or from an empty StringLiteral when the cell
        /// has no value. The edited text is applied only when the dialog returns OK, by building a
        /// new literal and running the command from rh7F through dhb1. editor.Whpf runs whether or
        /// not the edit was accepted.
        /// </summary>
        private void rh7m(object sender, EventArgs e)
        {
            GnV.JnP control = (GnV.JnP)sender;
            ValueTypes.ValuePair<int, int> pair = DsMd(control.Parent.Parent);
            gJP.MJl cellValue = qhoT().DTLT(pair.First, pair.Second);
            Quaratia.DocumentModel.Expressions.StringLiteral editorText;
            h49.O4E dialog = new h49.O4E();
            dialog.Title = hVv.VV2.DT1g(wxDc.FxDB.bJku(85064));
            dialog.ShXH(this);
            yFn.SFf dataDocument = (yFn.SFf)qhoT().qCEh();
            if (cellValue != null)
            {
                NJk.BJN value = cellValue.lTAd();
                editorText = value.gTjt();
            }
            else
            {
                editorText = new Quaratia.DocumentModel.Expressions.StringLiteral(dataDocument, string.Empty, default(lFX.aFp), Vhoh(), Jh7z());
            }
            w8h.B8c editor = new w8h.B8c(dialog, Client, dataDocument.Diagram, editorText.Scope, editorText.LiteralTextValue, Wh7r(), fh7A());
            editor.KtnH((VJc.ProjectDocument)dataDocument.uCEn());
            editor.Ptn8(vhoU());
            dialog.OwnsContent = false;
            if (dialog.ShowDialog() == Quaratia.Platform.AxDialogResult.OK)
            {
                Quaratia.DocumentModel.Expressions.StringLiteral newText = new Quaratia.DocumentModel.Expressions.StringLiteral(editorText.Vmsi(), editor.TtnV(), editor.wtn5(), Vhoh(), Jh7z());
                gcD.wce result = rh7F(newText, pair.First, pair.Second);
                dhb1(result);
            }
            editor.Whpf();
        }

        private void Rh7W(object sender, EventArgs e)
        {
            GnV.JnP control = (GnV.JnP)sender;
            ValueTypes.ValuePair<int, int> pair = DsMd(control.Parent.Parent);
            LinkToPage(pair.First, pair.Second);
        }

        /// <summary>
        /// Marks the event through BvgC(true) before the cell position is resolved and passed to
        /// Ph7h.
        /// </summary>
        private void Eh7B(object sender, C20.a2t e)
        {
            e.BvgC(true);
            GnV.JnP control = (GnV.JnP)sender;
            ValueTypes.ValuePair<int, int> pair = jh7R(control);
            Ph7h(pair.First, pair.Second);
        }

        private void Ph7J(object sender, QvZ.Sv4 e)
        {
            Nh7u((GnV.JnP)sender);
        }

        /// <summary>
        /// Shows a preview only for Image-typed cells whose asset is not Empty. Both checks return
        /// silently without touching khdh.
        /// </summary>
        private void Nh7u(GnV.JnP control)
        {
            ValueTypes.ValuePair<int, int> pair = jh7R(control);
            NJk.BJN cell = qhoT().eTLs(pair.First, pair.Second);
            BmV.ImageAsset type = cell.aTjw();
            if (cell.Type != Quaratia.DocumentModel.DataType.Image)
            {
                return;
            }
            if (type == BmV.ImageAsset.Empty)
            {
                return;
            }
            y0m.v0w viewer = new y0m.v0w();
            viewer.Bsmm(blockInvalidated: false);
            viewer.zssn(enabled: true);
            viewer.Wsmt(blockInvalidated: false);
            global::Quaratia.SizeD displaySize = type.GetSize();
            // Large images are capped. For example, a 300x100 image has a side above 256, so the
            // viewer is fixed at 256x256 and Bsmm(true) is applied.
            if (displaySize.AnyAbove(256.0))
            {
                viewer.Csmq(new global::Quaratia.SizeD(256.0, 256.0));
                viewer.Bsmm(blockInvalidated: true);
            }
            viewer.csmg(type);
            Tto.JnPProvider image = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD));
            image.Padding = new global::Quaratia.RectD(0.0, 0.0, 1.0, 1.0);
            image.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            image.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            image.Content = viewer;
            GnV.JnP host = control;
            nfA.afH popup = new nfA.afH(false);
            popup.fsxn(image);
            // The popup is offset by the control's width to the right and by the image height plus
            // 2 upward.
            popup.ssxQ(new global::Geometry.Vector2D(control.Width, 0.0 - image.Height - 2.0));
            popup.dsRp(true);
            host.Register(popup);
            // Set only after the popup is registered, so the leave and text-change handlers know a
            // popup exists.
            khdh = true;
        }

        /// <summary>
        /// On mouse leave, dismisses the popup and clears the flag.
        /// </summary>
        private void Ih7q(object sender, EventArgs e)
        {
            if (khdh)
            {
                ((GnV.JnP)sender).DismissPopup();
                khdh = false;
            }
        }

        /// <summary>
        /// Unlike the leave handler, khdh stays set here.
        /// </summary>
        private void ch74(object sender, EventArgs e)
        {
            if (khdh)
            {
                ((GnV.JnP)sender).DismissPopup();
            }
        }

        /// <summary>
        /// While a popup is showing and the control is still hosted, a text change rebuilds the
        /// popup for the cell's current content and keeps the flag set. In every other case the
        /// flag is cleared.
        /// </summary>
        private void Gh7O(object sender, EventArgs e)
        {
            if (khdh)
            {
                GnV.JnP control = (GnV.JnP)sender;
                if (control.Host != null)
                {
                    Nh7u(control);
                    return;
                }
            }
            khdh = false;
        }

        private ValueTypes.ValuePair<int, int> jh7R(GnV.JnP control)
        {
            return DsMd(control.Parent.Parent);
        }

        private void Oh7x(int row, int column)
        {
            // Adds the expression button and routes its clicks to the dialog in rh7m.
            Ah7g(row, column, uvO.Hv0.fx_button).osDP(rh7m);
        }

        private void Rh7a(int row, int column)
        {
            Eff.wfO pageButton = new Eff.wfO();
            // Uses the same -6 width as the buttons made by Ah7g.
            pageButton.Size = new global::Quaratia.SizeD(-6.0, 0.0);
            pageButton.EsQz(Quaratia.Platform.WindowlessControls.CustomDrawType.Page);
            pageButton.vsGA(false);
            pageButton.BsG8(false);
            UsMc(row, column, pageButton);
            pageButton.osDP(Rh7W);
        }

        /// <summary>
        /// The colour button also drives the image preview through the hover, leave, enabled and
        /// text events.
        /// </summary>
        private void uh7i(int row, int column)
        {
            Eff.wfO colorButton = Ah7g(row, column, uvO.Hv0.page_color);
            colorButton.osDP(Eh7B);
            colorButton.MouseHover += Ph7J;
            colorButton.MouseLeave += Ih7q;
            colorButton.EnabledChanged += ch74;
            colorButton.TextChanged += Gh7O;
        }

        private Eff.wfO Ah7g(int row, int column, ox7b.IImage kind)
        {
            Eff.wfO button = new Eff.wfO(kind, new global::Quaratia.SizeD(-6.0, 0.0), false, false, null);
            button.vsGA(false);
            button.BsG8(false);
            UsMc(row, column, button);
            return button;
        }

        /// <summary>
        /// showSelectedColumn is read before the base handler runs, because the base handler may
        /// change the compared values. It acts only on an Enter key press when yhoJ is true and
        /// mh7U returns false.
        /// </summary>
        protected override void XC4H(object sender, Cvq.gv7 e)
        {
            bool showSelectedColumn = qsTJ() == YsTi();
            base.XC4H(sender, e);
            bool shouldntHandleKeyPresses = false;
            if (e.rvPx() && e.evPk() == Quaratia.Constants.AxKeys.Enter && yhoJ())
            {
                shouldntHandleKeyPresses = !mh7U();
            }
            if (shouldntHandleKeyPresses && showSelectedColumn)
            {
                rhDU(false);
            }
        }

        public void th8h(EventHandler<uv8.Tvu<int>> handler)
        {
            qhdM.Add(handler, true);
        }

        public void Kh8M(EventHandler<uv8.Tvu<int>> handler)
        {
            qhdM.Remove(handler);
        }

        /// <summary>
        /// Does nothing while KsTq is true. Otherwise PsT4(true) is set before the command is
        /// built. A null command from lh79 is ignored. A non-null command gets the closure's erf
        /// handler through both DvwS and DvwY before it runs.
        /// </summary>
        private void xh7P(object sender, tvx.evs e)
        {
            pp closure = new pp();
            closure.ere = this;
            if (KsTq())
            {
                return;
            }
            PsT4(true);
            string name = fnN.xn3.AsF1<string>(e.nvgd(), GnV.JnP.ksFi);
            ValueTypes.ValuePair<int, int> position = DsMd(e.nvgd());
            closure.row = position.First;
            closure.column = position.Second;
            gcD.wce command = lh79(name, closure.row, closure.column);
            if (command != null)
            {
                EventHandler eventHandler = new EventHandler(closure.erf);
                command.DvwS(eventHandler);
                command.DvwY(eventHandler);
                dhb1(command);
            }
        }

        /// <summary>
        /// Saves the header width under its column guid only while no guid remapping dictionary is
        /// set.
        /// </summary>
        private void ph7k(object sender, EventArgs e)
        {
            if (WhoA() == null)
            {
                Eff.wfO header = (Eff.wfO)sender;
                string text = header.Text;
                Guid guid = qhoT().hTjH(text).EmsJ();
                double width = header.Width;
                DocumentSettings.L07u(guid, width);
            }
        }

        public IDictionary<Guid, Guid> WhoA()
        {
            return qhdy;
        }

        public void mhoj(IDictionary<Guid, Guid> value)
        {
            qhdy = value;
        }

        /// <summary>
        /// Returns one width per column, in column order. Each column guid is first mapped through
        /// WhoA if an entry exists, and the first saved pair with that guid supplies the width.
        /// Columns with no saved width get -1. For example, with three columns and a saved width
        /// only for the second, the result is [-1, w, -1].
        /// </summary>
        private IEnumerable<double> qh73()
        {
            List<double> list = new List<double>();
            IEnumerable<ValueTypes.ValuePair<Guid, double>> enumerable = DocumentSettings.Q0o0();
            for (int i = 0; i < qhoT().dTj8(); i++)
            {
                Guid guid = qhoT().fTj9(i).EmsJ();
                if (WhoA() != null && WhoA().ContainsKey(guid))
                {
                    guid = WhoA()[guid];
                }
                double item = -1.0;
                foreach (ValueTypes.ValuePair<Guid, double> item2 in enumerable)
                {
                    if (item2.First == guid)
                    {
                        item = item2.Second;
                        break;
                    }
                }
                list.Add(item);
            }
            return list;
        }

        private void Rh71(VhG.ph8 page)
        {
            page.XCYQ(mhDy);
            page.hCY2(whDM);
        }

        /// <summary>
        /// Calls Eho0 when there is no current data (qhoT() null gives isSame false) or when its id
        /// differs from the page's data id.
        /// </summary>
        private void lh7K(VhG.ph8 page)
        {
            Guid? currentId = qhoT()?.EmsJ();
            bool isSame;
            if (currentId.HasValue)
            {
                isSame = (currentId.GetValueOrDefault() == page.Data.EmsJ());
            }
            else
            {
                isSame = false;
            }
            if (!isSame)
            {
                Eho0(page.Data);
            }
        }

        /// <summary>
        /// Clears the selection with JsTQ(null) before inserting the row, then restores it through
        /// Ah7I.
        /// </summary>
        private void rh7Q(object sender, EventArgs e)
        {
            RepeaterEdits.Rows.RowEdit addRowColumn = (RepeaterEdits.Rows.RowEdit)sender;
            JsTQ(null);
            Bh7G(addRowColumn);
            Ah7I(addRowColumn);
        }

        /// <summary>
        /// Inserts a row of empty strings, one per column, at target.Row. Then, for each column
        /// index in fh8T, it puts an empty StringLiteral in the new cell and adds the expression
        /// button. notify and saveUndo reach only those yTLW calls.
        /// </summary>
        private void Bh7G(RepeaterEdits.Rows.RowEdit target, bool notify = true, bool saveUndo = true)
        {
            List<string> vals = new List<string>();
            for (int j = 0; j < qhoT().dTj8(); j++)
            {
                vals.Add(string.Empty);
            }
            csM4(vals, target.Row, false);
            for (int i = 0; i < qhoT().dTj8(); i++)
            {
                if (fh8T.Contains(i))
                {
                    qhoT().yTLW(target.Row, i, UJo.BJY.OTLM(new Quaratia.DocumentModel.Expressions.StringLiteral(qhoT().Vmsi(), string.Empty, default(lFX.aFp), Vhoh(), Jh7z())), notify, saveUndo);
                    Oh7x(target.Row, i);
                }
            }
        }

        private void ph7E(object sender, EventArgs e)
        {
            RepeaterEdits.Rows.RowEdit addColumnOnRight = (RepeaterEdits.Rows.RowEdit)sender;
            JsTQ(null);
            SsMW(addColumnOnRight.Row);
            Ah7I(addColumnOnRight);
        }

        /// <summary>
        /// Moves the selection only when Svhm is true. The row is clamped to qsTJ(); for example, a
        /// target row of 10 with qsTJ() at 7 selects row 7.
        /// </summary>
        private void Ah7I(RepeaterEdits.Rows.RowEdit target)
        {
            if (target.Svhm())
            {
                int row = Math.Min(target.Row, qsTJ());
                yh7l(row, target.Column);
            }
        }

        /// <summary>
        /// A column of -1 selects the whole row, from column 0 to Lh7S(), inside the scope returned
        /// by lsM9. Any other column selects just that cell.
        /// </summary>
        private void yh7l(int row, int column)
        {
            if (-1 != column)
            {
                JsTQ(msMf(row, column));
                return;
            }
            using IDisposable disposable = lsM9();
            JsTQ(msMf(row, 0));
            isTo(msMf(row, Lh7S()));
        }

        /// <summary>
        /// Clears the selection, inserts through RsMJ, then selects at the row given by HvMw and at
        /// the record's column.
        /// </summary>
        private void Ch7Z(object sender, EventArgs e)
        {
            chl.ghr addColumnRecord = (chl.ghr)sender;
            JsTQ(null);
            RsMJ(addColumnRecord.OvMh(), addColumnRecord.HvMw());
            yh7l(addColumnRecord.HvMw(), addColumnRecord.Column);
        }
    }
}
