/*
 * Builds the editor's key list and the records that bracket a paragraph change. Wr4E takes a
 * "before" snapshot of the paragraph list, the selection tuple and a KIs6 copy of the start
 * paragraph. When its scope is disposed, it takes the same three again as the "after" state. NIUa
 * opens that scope and wIUH closes it, so each NIUa needs exactly one matching wIUH. While the
 * scope is open the record sits in editor.LIk9, and on close it is appended to editor.iIkM. SFXg
 * refreshes selection and root-row state, then raises events and reports which path was taken.
 */
using System;
using System.Collections.Generic;

namespace UrEq
{
    public partial class WrEu : drTq.YrTu, DrT7.xrT5, Joz.Dol, RJr.VJy, IDisposable
    {
        static WrEu()
        {
            // Eight key constants are filled in once per type, and this one array is shared by
            // every instance.
            jIkD = new[] {
                Quaratia.Constants.AxKeys.Delete,
                Quaratia.Constants.AxKeys.Left,
                Quaratia.Constants.AxKeys.Right,
                Quaratia.Constants.AxKeys.Up,
                Quaratia.Constants.AxKeys.Down,
                Quaratia.Constants.AxKeys.End,
                Quaratia.Constants.AxKeys.Escape,
                Quaratia.Constants.AxKeys.Home
            };
        }

        #region ParChange
        private struct Dr4T
        {
            private H5N.B5e layoutParagraph;
            private xrnm.wrnp paragraphInfo;
            private jrE7.KrE5 paragraph;

            public H5N.B5e IIUU { readonly get { return layoutParagraph; } set { layoutParagraph = value; } }
            public xrnm.wrnp lIUh { readonly get { return paragraphInfo; } set { paragraphInfo = value; } }
            public jrE7.KrE5 SIUf { readonly get { return paragraph; } set { paragraph = value; } }

            /// <summary>
            /// Chaining to this() zero-initialises all three fields before the properties are
            /// assigned, which a struct constructor requires.
            /// </summary>
            public Dr4T(jrE7.KrE5 par) : this()
            {
                SIUf = par; IIUU = par.KIs6(new CiN.Kie?(), false, null, false); lIUh = par.XFXE();
            }
        }

        private class Wr4E
        {
            private IDisposable undoScope;

            public List<jrE7.KrE5> HIUV { get; set; }
            public List<jrE7.KrE5> OIUv { get; set; }
            public jrE7.KrE5 hIUb { get; set; }
            public H5N.B5e oIUC { get; set; }
            public H5N.B5e MIUz { get; set; }
            public (LrEU.TextPosition, int, LrEU.TextPosition, int) UIQO { get; set; }
            public (LrEU.TextPosition, int, LrEU.TextPosition, int) AIQq { get; set; }

            public IDisposable DIUM(UrEq.WrEu editor, jrE7.KrE5 startPar)
            {
                // eI5C runs before the record is published in LIk9, and the "before" copy of
                // startPar is taken before lIsk is called on it.
                editor.eI5C();
                editor.LIk9 = this;
                HIUV = FHt.jHD.c2ed<jrE7.KrE5>(editor.Data.Paragraphs);
                UIQO = (editor.hIAY, editor.NIAn, editor.FIAc, editor.mIAI);
                // AxPar copy of startPar
                H5N.B5e startParAxPar = startPar.KIs6(new CiN.Kie?(), false, null, false);
                startPar.lIsk();
                // The lambda captures editor and startPar. PIsA runs first so the "after"
                // selection, layout copy and paragraph list all reflect the finished change. UIQO
                // keeps the selection from before and AIQq the selection from after.
                return new Disposal.DisposableAction(() =>
                {
                    #region Restore editor
                    startPar.PIsA();
                    AIQq = (editor.hIAY, editor.NIAn, editor.FIAc, editor.mIAI);
                    H5N.B5e currentAxPar = startPar.KIs6(new CiN.Kie?(), false, null, false);
                    hIUb = startPar;
                    oIUC = startParAxPar;
                    MIUz = currentAxPar;
                    OIUv = FHt.jHD.c2ed<jrE7.KrE5>(editor.Data.Paragraphs);
                    editor.Data.EIxs(startPar);
                    editor.iIkM.Add(this);
                    editor.LIk9 = null;
                    #endregion
                }, null);
            }

            public void NIUa(UrEq.WrEu editor, jrE7.KrE5 startPar)
            {
                // JIka is emptied each time a new change scope is opened.
                editor.JIka.Clear();
                undoScope = DIUM(editor, startPar);
            }

            public void wIUH()
            {
                // Throws if NIUa was never called or wIUH has already run, because undoScope is
                // null in both cases.
                undoScope.Dispose();
                undoScope = null;
            }
        }
        #endregion

        private enum CharType
        {
            LetterOrNumber, Punctuation, Whitespace, Other
        }

        private enum MatrixContext
        {
            DrawingControlToPage
        }

        public enum ParOperation
        {
            Edit, Delete, Add
        }

        private enum SetSelectionMode
        {
            Left, Right, LeftChar, RightChar, Up, Down, LeftWord, RightWord, Home, End, First, All, Last, AbsoluteLeading, Range
        }

        public bool SFXg()
        {
            GIJY(false);
            if (lIdx())
            {
                oIyc(yIJ7());
            }
            wI5p();

            orTC.yrTO rootRow = iIJR();
            if (rootRow != null)
            {
                rootRow.Root?.gF8K(MIyH());
            }
            // qIAy acts as a guard: while it is set, the method returns true without raising
            // either event.
            if (qIAy) return true;
            using (Disposal.DisposableAction id = Disposal.DisposableAction.Set(value => qIAy = value, false))
            {
                f5i.F5X visualparentChangedArgs = new f5i.F5X(false);
                this.xIAl.Raise(this, visualparentChangedArgs);
                // The args start as false. If Xq3W() is still false after xIAl's handlers run,
                // DIAu is raised and the result is true. Otherwise yIkE, if present, is started
                // and the result is false.
                if (!visualparentChangedArgs.Xq3W())
                {
                    this.DIAu.Raise(this, EventArgs.Empty);
                    return true;
                }
                if (yIkE != null) yIkE.Start();
                return false;
            }
        }
    }
}
