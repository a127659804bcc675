/*
 * Keeps per-object helper state for diagram objects and routes editor input to it: table, menu,
 * tree-node, connector, image and vector-shape objects each have their own dictionary, and the
 * related BQY.HQi items are cleared and passed to MO3U when an object goes away. Mouse handlers
 * drive the current Q0M.v0s held in oOY3, and a press creates a new VectorShape when none is set.
 * Copy, paste and delete branch on the type of the object or selection: inline links go to the
 * clipboard, table cells become a trimmed table copy with CSV text, and table pastes go to the
 * table's helper.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System.Collections.Generic;

#pragma warning disable 1591

namespace PQD
{
    public partial class GQI : E0G.Q0q
    {
        /// <summary>
        /// Runs the item teardown first, then empties all six dictionaries without calling Clear on
        /// the values they hold.
        /// </summary>
        public void XOqk()
        {
            foreach (BQY.HQi item in FHt.jHD.c2ed<BQY.HQi>(aOq8()))
            {
                kOqx(item);
            }
            qOY1.Clear();
            cOYe.Clear();
            pOYu.Clear();
            VOYl.Clear();
            cOYR.Clear();
            AOYi.Clear();
        }

        /// <summary>
        /// Tears down one object: the items returned by gOql for it go through kOqx, then its entry
        /// is dropped from the dictionary that matches its runtime type; images leave cOYR by
        /// Remove alone, so no Clear call is made on their value.
        /// </summary>
        public void dOqA(FRF.sR1 a)
        {
            foreach (BQY.HQi item in FHt.jHD.c2ed<BQY.HQi>(gOql(a.vngU())))
            {
                kOqx(item);
            }
            if (a is VectorShape shape)
            {
                YOq6(shape, cOYe);
            }
            else if (a is Table table)
            {
                YOq6(table, qOY1);
            }
            else if (a is MenuObject menu)
            {
                YOq6(menu, pOYu);
            }
            else if (a is TreeNodeObject tree)
            {
                YOq6(tree, VOYl);
            }
            else if (a is Connector connector)
            {
                YOq6(connector, AOYi);
            }
            else if (a is ImageBox image)
            {
                cOYR.Remove(image);
            }
        }

        /// <summary>
        /// Calls Clear on the stored value before removing the key; an object with no entry is left
        /// alone.
        /// </summary>
        private static void YOq6<TObject, TAgent>(TObject obj, Dictionary<TObject, TAgent> agents) where TObject : FRF.sR1 where TAgent : LQX.cQf
        {
            if (agents.ContainsKey(obj))
            {
                agents[obj].Clear();
                agents.Remove(obj);
            }
        }

        private void tOqs(FRF.sR1 a)
        {
            dO3m(new p8B(a, this));
        }

        /// <summary>
        /// Clears the item before MO3U receives it.
        /// </summary>
        public void kOqx(BQY.HQi a)
        {
            a.Clear();
            MO3U(a);
        }

        /// <summary>
        /// Only an InlineLink is handled: its AttributedString is written into a new b5T.p5v, which
        /// becomes the clipboard content; any other object returns false.
        /// </summary>
        public bool Copy(FRF.sR1 obj)
        {
            if (obj is InlineLink link)
            {
                b5T.p5v toCopy = new b5T.p5v(false);
                arNh.erNk.kndP(link.AttributedString, toCopy);
                B7o.O78.jq5V().LFRS().setClipboardContent(toCopy);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null, with csvData null, unless the first element of the copied list is a
        /// TableCell; otherwise it copies the whole source table and cuts it down to the bounding
        /// rectangle of the selected cells.
        /// </summary>
        internal static eIb.YIV COq9(IEnumerable<FRF.sR1> objects, object clipboardSerializer, out string csvData)
        {
            csvData = null;
            List<FRF.sR1> copies = FHt.jHD.c2ed<FRF.sR1>(objects);
            if (FHt.jHD.pqo(copies) || copies[0] is not TableCell)
            {
               return null;
            }
            Table sourceTable = ((TableCell)copies[0]).ContainingTable;
            // Finds the rectangle rowS..rowE by colS..colE that encloses the selected cells.
            LQ5.rQF.NOnP(copies, out int rowS, out int colS, out int rowE, out int colE);
            int oldCopyCols = colE - colS + 1;
            int oldCopyRows = rowE - rowS + 1;

            Table copyTable = (Table)sourceTable.Copy(sourceTable.TngZ());
            // Marks every cell outside the selection as an empty paste; reading sourceTable at the
            // same r and c assumes the copy still has the source's size, so this must run before
            // any rows or columns are deleted.
            for (int r = 0; r < copyTable.Rows; r++)
            {
                for (int c = 0; c < copyTable.Columns; c++)
                {
                    TableCell cell = (TableCell)sourceTable.GetCell(r, c);
                    if (!copies.Contains(cell))
                    {
                        copyTable.GetCell(r, c).IsEmptyPaste = true;
                    }
                }
            }

            // Trailing rows and columns are deleted from the end toward rowE+1 and colE+1, so
            // indices not yet visited never shift.
            for (int i = sourceTable.Rows - 1; i > rowE; i--)
            {
                copyTable.DeleteRow(i);
            }
            for (int i = sourceTable.Columns - 1; i > colE; i--)
            {
                copyTable.DeleteColumn(i);
            }
            // Leading rows and columns then go one at a time from index 0. Example: in a 5x5 table
            // with rows 1-2 and columns 2-3 selected, rows 4 and 3 and column 4 go first, then row
            // 0 once and column 0 twice, leaving a 2x2 copy.
            while(copyTable.Rows > oldCopyRows)
            {
                copyTable.DeleteRow(0);
            }
            while (copyTable.Columns > oldCopyCols)
            {
                copyTable.DeleteColumn(0);
            }
            csvData = copyTable.GetCsv();
            // clipboardSerializer must be an iej.eew, or the cast throws InvalidCastException.
            eIb.YIV edit = new eIb.YIV(sourceTable.TngZ(), ((iej.eew)clipboardSerializer).pFY0());
            edit.tgFZ(copyTable);
            return edit;
        }

        /// <summary>
        /// Takes the first helper of the requested type among the results of gOql for the object
        /// and returns its field; GOqQ and fOqU below do the same.
        /// </summary>
        public H0E.Q0T NOqm(Table a)
        {
            return FHt.jHD.First<H0E.Q0T.G8i>(FHt.jHD.S2Eh<H0E.Q0T.G8i>(gOql(a.vngU()))).FObU;
        }

        public L0P.P04 fOqU(TreeNodeObject a)
        {
            return FHt.jHD.First<L0P.P04.V8D>(FHt.jHD.S2Eh<L0P.P04.V8D>(gOql(a.vngU()))).jObt;
        }

        public Q0M.v0s GOqQ(VectorShape a)
        {
            return FHt.jHD.First<Q0M.v0s.F81>(FHt.jHD.S2Eh<Q0M.v0s.F81>(gOql(a.vngU()))).KON1();
        }

        internal Q0M.v0s POqz()
        {
            return oOY3;
        }

        private void vOYr(Q0M.v0s value)
        {
            oOY3 = value;
        }

        /// <summary>
        /// Stores the new value first, then runs vOq3.
        /// </summary>
        internal void sOqL(Q0M.v0s value)
        {
            vOYr(value);
            vOq3();
        }

        /// <summary>
        /// Mouse press: returns false when nOqf rejects it, and consumes right clicks without
        /// acting. With no current v0s it starts a new vector shape; otherwise it branches on NOuB,
        /// oOlP and the uOuW test at the press point, calling jOqK, GOqh or both.
        /// </summary>
        public override bool eFjT(K7T.C7v mouse, lrbk.FrbA state)
        {
            if (nOqf(mouse.CqSd()))
            {
                return false;
            }
            if (l50.i5Q.Right(mouse.CqSd()))
            {
                return true;
            }
            if (POqz() == null)
            {
                zOqo(mouse.CqSo());
                return true;
            }
            if (POqz().NOuB())
            {
                jOqK(mouse.CqSo());
                return true;
            }
            if (POqz().oOlP())
            {
                jOqK(mouse.CqSo());
                GOqh();
                return true;
            }
            if (POqz().uOuW(mouse.CqSo()))
            {
                GOqh();
            }
            else
            {
                jOqK(mouse.CqSo());
            }
            return true;
        }

        private void GOqh()
        {
            aO3w().fOS4.vORS();
            POqz().xOub(true);
            POqz().pOR1 = true;
        }

        /// <summary>
        /// Builds a VectorShape with one control point at dO3X(), renders it while the scope from
        /// Editor.TGpY() is open, makes its helper the current one, and calls KOuV with true and
        /// the renderer.
        /// </summary>
        private void zOqo(double a)
        {
            VectorShape vectorShape = new VectorShape(Editor.Diagram.TngZ(), Quaratia.Platform.Shape.Vector, "", VectorLegacyType.None, true);
            vectorShape.ForceStrokeVisible(XrKJ.WrKo.unfx());
            vectorShape.SetLocSizeAndControlPoints(FHt.jHD.B2eT<List<prKE.frKT>>(FHt.jHD.B2eT<prKE.frKT>(new prKE.frKT(dO3X(), false))), false);
            vectorShape.Dgjd();
            ILU.wLJ inlineRenderer = null;
            using (Disposal.DisposableAction renderScope = Editor.TGpY())
            {
                inlineRenderer = (ILU.wLJ)Editor.fGvm(vectorShape);
            }
            vOYr(Editor.CGbp().GOqQ(vectorShape));
            POqz().OOlH(false);
            POqz().KOuV(dO3X(), a, true, inlineRenderer);
        }

        private void jOqK(double a)
        {
            // kGDr(true) here is paired with kGDr(false) on release.
            Editor.kGDr(true);
            POqz().KOuV(dO3X(), a, false, null);
        }

        /// <summary>
        /// Returns true when the press should be ignored: when Editor.SGNW() is false, or when
        /// neither aOFi nor KOFR holds; under KOFR it is ignored unless the current v0s reports
        /// oOlP.
        /// </summary>
        private bool nOqf(AxMouseButtons a)
        {
            if (!Editor.SGNW())
            {
                return true;
            }
            if (q0Y.U0i.aOFi(CO3a()))
            {
                return false;
            }
            if (q0Y.U0i.KOFR(CO3a()))
            {
                return !POqz().oOlP();
            }
            return true;
        }

        /// <summary>
        /// Mouse move always returns false. Without the left button it calls yOua; with it, it
        /// calls XOup only when OO3b() differs from dO3X().
        /// </summary>
        public override bool LFjJ(K7T.C7v mouse, lrbk.FrbA state)
        {
            if (!Editor.SGNW() || POqz() == null || !q0Y.U0i.aOFi(CO3a()))
            {
                return false;
            }
            if (!l50.i5Q.Left(mouse.CqSd()))
            {
                POqz().yOua(OO3b(), state);
                return false;
            }
            if (dO3X() != OO3b())
            {
                POqz().XOup(OO3b(), dO3X(), state);
            }
            return false;
        }

        /// <summary>
        /// Release uses the same rejection and right-button rules as the press, then calls pO3h,
        /// kGDr(false), Client.IRp and the current helper's JOuw, in that order.
        /// </summary>
        public override bool KFjn(K7T.C7v mouse, lrbk.FrbA state)
        {
            if (nOqf(mouse.CqSd()))
            {
                return false;
            }
            if (l50.i5Q.Right(mouse.CqSd()))
            {
                return true;
            }
            pO3h();
            Editor.kGDr(false);
            Editor.Client.IRp();
            POqz().JOuw();
            return true;
        }

        public override void pFjZ()
        {
            if (q0Y.U0i.aOFi(CO3a()))
            {
                Q0M.v0s oOY = POqz();
                oOY?.xOuN(true);
            }
        }

        /// <summary>
        /// Pastes only when F2en accepts the selection and the first selected object's parent is a
        /// Table, and then hands the objects to that table's helper.
        /// </summary>
        public bool Paste(List<FRF.sR1> objects)
        {
            if (FHt.jHD.F2en<FRF.sR1>(Selection) && Selection[0].GetParent() is Table table)
            {
                NOqm(table).Paste(objects);
                return true;
            }
            return false;
        }

        public bool Paste(string text, P5x.t5b attrString)
        {
            if (FHt.jHD.F2en<FRF.sR1>(Selection) && Selection[0].GetParent() is Table table)
            {
                NOqm(table).Paste(text, attrString);
                return true;
            }
            return false;
        }

        public override bool sFji()
        {
            return true;
        }

        /// <summary>
        /// Dispatches on the first selected object. Tables and menus return the negation of dgOK,
        /// and tree nodes defer to rQF.tOcq.
        /// </summary>
        public override bool Delete()
        {
            p9K.U9N selection = Selection;
            if (selection.IsEmpty())
            {
                return false;
            }
            FRF.sR1 diagramObject = FHt.jHD.First<FRF.sR1>(selection);
            if (diagramObject is InlineLink inlineLink)
            {
                // The container of the first link is used for every selected item; QqeZ is called
                // on a Tq1O result, and that result is applied through a zBi edit grouped with the
                // aLm edit.
                FRF.sR1 containingObject = inlineLink.ContainingObject;
                P5x.t5b attributedStringCopy = containingObject.AttributedString.Tq1O();
                foreach (FRF.sR1 item in selection)
                {
                    attributedStringCopy.QqeZ(item);
                }
                yLB.CompositeEdit edit = new yLB.CompositeEdit(new CL3.EditBase[]
                {
                    TLQ.aLm.sg8y(Editor.Diagram, Selection),
                    new oBY.zBi(containingObject, attributedStringCopy)
                });
                Client.DF3s();
                QO3Q(edit, true);
                return true;
            }
            if (diagramObject is Table table)
            {
                return !table.dgOK();
            }
            if (diagramObject is TableCell)
            {
                // The delete edit covers every TableCell in the editor's selection, not only the
                // first one.
                Editor.SGpA(Table.CellsTextEdit.GetDeleteEdit(FHt.jHD.j2EX<TableCell>(Editor.Selection)), true);
                return true;
            }
            if (diagramObject is MenuObject menu)
            {
                return !menu.dgOK();
            }
            if (diagramObject is TreeNodeObject treeNode)
            {
                return LQ5.rQF.tOcq(treeNode);
            }
            return false;
        }

        public override bool fFjb()
        {
            return q0Y.U0i.KOFR(Editor.dGCA());
        }

        /// <summary>
        /// Cut, Copy and Paste here only call uOqT and return false.
        /// </summary>
        public override bool Cut()
        {
            uOqT();
            return false;
        }

        public override bool Copy()
        {
            uOqT();
            return false;
        }

        public override bool Paste()
        {
            uOqT();
            return false;
        }

        private void uOqT()
        {
            // Acts only when the active editor from dGCA() is an M0m.A0p.
            if (Editor.dGCA() is M0m.A0p inlineEditor)
            {
                inlineEditor.FORJ(false);
            }
        }
    }
}
