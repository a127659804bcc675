/*
 * Serializes action objects and repeater tables into nested keyed output through the writer, with
 * the hrc object supplying page ids and image resource paths. lIKc reads two common fields and
 * then tests the object against a fixed sequence of action kinds. The first kind that matches
 * writes a kind tag and its own fields, and nested actions are written by recursion. HIKV
 * lowercases the column names once, then writes one object per row through WriteRow and one keyed
 * entry per non-empty cell through WriteCell. Every scope taken from the writer is disposed in a
 * finally block, so it closes even when a nested write throws.
 */
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using System;
using System.Collections.Generic;

namespace yIS3
{
    public static partial class XISY
    {
        /// <summary>
        /// Writes one action as an object whose fields depend on its runtime kind. The writer and
        /// hrc are passed unchanged into every recursive call.
        /// </summary>
        public static void lIKc(this object quaratiaObj, object writer, object hrc)
        {
            // Holds the writer and hrc so that the list branch can hand scope.hry to zVpZ as its
            // per-element callback.
            aiq scope = new aiq();
            scope.writer = (UVpG.nVp3)writer;
            scope.hrc = (OutputGeneration.HtmlOutputGenerator)hrc;
            UVpG.nVp3 output = scope.writer;
            // The object scope opens before any field is written and is disposed in the finally
            // block, including on each early return below.
            UVpG.nVp3.uIHJ actionScope = output.aVpW();
            try
            {
                // Every input must be of this base type. A different object throws here, before
                // any field is written, and the scope is still disposed.
                eLxi.mLxb action = (eLxi.mLxb)quaratiaObj;
                // Zero values are omitted, so a reader must treat a missing field as zero.
                if (action.Type != 0)
                {
                    output.DVp7(lLQ0.ELQe.ULf1(297236), pIuk(action.Type), false, false);
                }
                if (action.aLx3() != 0)
                {
                    output.DVp7(lLQ0.ELQe.ULf1(297264), pIuk(action.aLx3()), false, false);
                }

                // The kinds are tested in this fixed order and every matching branch returns, so
                // each call writes at most one kind tag.
                SLxn.xLxv valueAction = quaratiaObj as SLxn.xLxv;
                if (valueAction != null)
                {
                    output.DVp7(lLQ0.ELQe.ULf1(297290), lLQ0.ELQe.ULf1(294772), false, false);
                    // The value is written in one of three forms. PLxa is tested first, so when
                    // both predicates are true the MVpR form is the one written.
                    if (valueAction.PLxa())
                    {
                        output.MVpR(lLQ0.ELQe.ULf1(88836), valueAction.ELxX(), false);
                    }
                    else if (valueAction.hLx7())
                    {
                        output.BVp6(lLQ0.ELQe.ULf1(88836), valueAction.JLxS(), false);
                    }
                    else
                    {
                        output.DVp7(lLQ0.ELQe.ULf1(88836), valueAction.sLxK(), false, false);
                    }
                    return;
                }

                nLx6.KLxR namedAction = quaratiaObj as nLx6.KLxR;
                if (namedAction != null)
                {
                    output.DVp7(lLQ0.ELQe.ULf1(297290), lLQ0.ELQe.ULf1(228512), false, false);
                    // The name is lowercased before writing, and a null Name would throw here.
                    output.DVp7(lLQ0.ELQe.ULf1(52514), namedAction.Name.ToLower(), false, false);
                    return;
                }

                fLx5.zLxP flaggedAction = quaratiaObj as fLx5.zLxP;
                if (flaggedAction != null)
                {
                    output.DVp7(lLQ0.ELQe.ULf1(297290), lLQ0.ELQe.ULf1(297300), false, false);
                    output.DVp7(lLQ0.ELQe.ULf1(52514), flaggedAction.gLxJ().ToLower(), false, false);
                    output.BVp6(lLQ0.ELQe.ULf1(297312), flaggedAction.cLx4(), false);
                    return;
                }

                OLrr.ALrx wrapperAction = quaratiaObj as OLrr.ALrx;
                if (wrapperAction != null)
                {
                    output.DVp7(lLQ0.ELQe.ULf1(297290), lLQ0.ELQe.ULf1(297332), false, false);
                    output.vLDT(lLQ0.ELQe.ULf1(297346), false);
                    // The wrapped action is written under the key written just before it and goes
                    // through the same kind dispatch.
                    lIKc(wrapperAction.pLrg(), output, scope.hrc);
                    return;
                }

                DLrI.jLrV typedAction = quaratiaObj as DLrI.jLrV;
                if (typedAction != null)
                {
                    output.DVp7(lLQ0.ELQe.ULf1(297290), lLQ0.ELQe.ULf1(297366), false, false);
                    output.DVp7(lLQ0.ELQe.ULf1(52514), typedAction.Name, false, false);
                    output.DVp7(lLQ0.ELQe.ULf1(297378), pIuk(typedAction.HLry()), false, false);
                    return;
                }

                aLrA.xLrO listAction = quaratiaObj as aLrA.xLrO;
                if (listAction != null)
                {
                    output.DVp7(lLQ0.ELQe.ULf1(297290), lLQ0.ELQe.ULf1(297406), false, false);
                    output.vLDT(lLQ0.ELQe.ULf1(297420), false);
                    // The nested action is written first, then the name, then the element list,
                    // which zVpZ writes using the scope's hry callback.
                    lIKc(listAction.ILrM(), output, scope.hrc);
                    output.DVp7(lLQ0.ELQe.ULf1(297366), listAction.pLrL().Name, false, false);
                    output.vLDT(lLQ0.ELQe.ULf1(297438), false);
                    output.zVpZ<eLxi.mLxb>(listAction.ALrs(), new bVak.tVal<eLxi.mLxb>(scope.hry));
                    return;
                }

                CLrB.RLri innerAction = quaratiaObj as CLrB.RLri;
                if (innerAction != null)
                {
                    output.DVp7(lLQ0.ELQe.ULf1(297290), lLQ0.ELQe.ULf1(297460), false, false);
                    output.vLDT(lLQ0.ELQe.ULf1(297420), false);
                    lIKc(innerAction.CLrY(), output, scope.hrc);
                    output.DVp7(lLQ0.ELQe.ULf1(297480), innerAction.FLrG().Name, false, false);
                    return;
                }

                hLrm.OLrd branchAction = quaratiaObj as hLrm.OLrd;
                if (branchAction != null)
                {
                    output.DVp7(lLQ0.ELQe.ULf1(297290), lLQ0.ELQe.ULf1(297492), false, false);
                    // The value is written as text through ToString rather than as a number.
                    output.DVp7(lLQ0.ELQe.ULf1(296040), branchAction.JLrh().ToString(), false, false);
                    output.vLDT(lLQ0.ELQe.ULf1(297506), false);
                    // The two nested actions are written in a fixed order, each one right after
                    // its own key.
                    lIKc(branchAction.HLrQ(), output, scope.hrc);
                    output.vLDT(lLQ0.ELQe.ULf1(297524), false);
                    lIKc(branchAction.DLrv(), output, scope.hrc);
                    return;
                }

                mLrZ.LLrX repeatAction = quaratiaObj as mLrZ.LLrX;
                if (repeatAction != null)
                {
                    output.DVp7(lLQ0.ELQe.ULf1(297290), lLQ0.ELQe.ULf1(297544), false, false);
                    output.DVp7(lLQ0.ELQe.ULf1(296040), repeatAction.XLrS().ToString(), false, false);
                    output.vLDT(lLQ0.ELQe.ULf1(297556), false);
                    lIKc(repeatAction.PLrK(), output, scope.hrc);
                    return;
                }

                // This kind carries no fields beyond its tag.
                if (quaratiaObj is bLrD.BLr7)
                {
                    output.DVp7(lLQ0.ELQe.ULf1(297290), lLQ0.ELQe.ULf1(289694), false, false);
                    return;
                }

                // Reached when no kind matched. By this point the two common fields may already
                // have been written to the open scope.
                throw new Exception(lLQ0.ELQe.ULf1(297576));
            }
            finally
            {
                actionScope.Dispose();
            }
        }

        /// <summary>
        /// Writes the table as an array of row objects, keyed by the lowercased column names.
        /// </summary>
        public static void HIKV(this object table, object writer, object hrc)
        {
            IEnumerable<string> names;
            LVaf.gVah<string, string> toLower;
            List<string> widgetNames;
            UVpG.nVp3.HIHp arrayScope;
            int i;
            names = ((RIkh.WIkm)table).GI7X();
            // The lowercasing delegate is created on first use and then reused from the static
            // cache field.
            toLower = ahf.hox;
            if (toLower == null)
            {
                toLower = new LVaf.gVah<string, string>(ahf.hok.hpk);
                ahf.hox = toLower;
            }
            // The names are copied into a list so that they can be indexed by column position. The
            // list must hold at least as many names as the table has columns.
            widgetNames = eVaz.mVap.lVD1<string>(eVaz.mVap.Select<string, string>(names, toLower));
            arrayScope = ((UVpG.nVp3)writer).tVpX();
            try
            {
                i = 0;
                // The row count is read on each pass. A table with zero rows gives an empty array.
                for (; i < ((RIkh.WIkm)table).pI7c(); i = i + 1)
                {
                    WriteRow(writer, table, hrc, i, widgetNames);
                }
            }
            finally { arrayScope.Dispose(); }
        }

        /// <summary>
        /// Writes one row as an object, checking the column count on each pass.
        /// </summary>
        private static void WriteRow(
            object writer,
            object table,
            object hrc,
            int row,
            List<string> widgetNames)
        {
            UVpG.nVp3.uIHJ rowScope;
            rowScope = ((UVpG.nVp3)writer).aVpW();
            try
            {
                int column = 0;
                for (; column < ((RIkh.WIkm)table).GIk7(); column = column + 1)
                {
                    RepeaterValues.CellValue cell;
                    cell = ((RIkh.WIkm)table).II7T(row, column);
                    // The cell is keyed by the name at the same index. If there are fewer names
                    // than columns, the list indexer throws.
                    WriteCell(writer, hrc, widgetNames[column], cell);
                }
            }
            finally
            {
                rowScope.Dispose();
            }
        }

        /// <summary>
        /// Writes one cell under its lowercased column name, adding fields that depend on the
        /// cell's data type.
        /// </summary>
        private static void WriteCell(
             object writer,
             object hrc,
             object widgetName,
             RepeaterValues.CellValue cell)
        {
            // A cell with no text and an empty page id is skipped entirely, so neither its key nor
            // its object appears. A cell with null text and a set page id is still written, with
            // "" as its text.
            if (string.IsNullOrEmpty(cell.GetText()) && cell.GetPageId() == Guid.Empty)
            {
                return;
            }

            UVpG.nVp3 output = (UVpG.nVp3)writer;
            OutputGeneration.HtmlOutputGenerator map = (OutputGeneration.HtmlOutputGenerator)hrc;
            // The key is written before the cell's object scope is opened.
            output.vLDT(((string)widgetName).ToLower(), false);
            UVpG.nVp3.uIHJ cellScope = output.aVpW();
            try
            {
                string text = cell.GetText() ?? "";
                output.DVp7(lLQ0.ELQe.ULf1(220278), cell.GetTypeDisplayName(), false, false);
                output.DVp7(lLQ0.ELQe.ULf1(79990), text, false, false);
                switch (cell.Type)
                {
                    case DataType.Page:
                        Guid target = cell.GetPageId();
                        // A page id that is not in the map's Ids adds no link field. The type and
                        // text fields are still written.
                        if (map.Ids.ContainsKey(target))
                        {
                            output.DVp7(lLQ0.ELQe.ULf1(152), (string)map.Ids[target] + lLQ0.ELQe.ULf1(71096), false, false);
                        }
                        break;
                    case DataType.Image:
                        output.vLDT(lLQ0.ELQe.ULf1(297612), false);
                        UVpG.nVp3.uIHJ valuesScope = output.aVpW();
                        try
                        {
                            // Adds one entry per used name, each holding the resource path for the
                            // image hash under that name. If there are no used names, the object
                            // is empty. GetImage is called again for each key.
                            foreach (string key in map.UsedNames)
                            {
                                SOWk.CacheableImageSource reference = cell.GetImage();
                                output.DVp7(key, map.GetResourcePathForVariant(reference.GetHash(), key), false, false);
                            }
                        }
                        finally
                        {
                            valuesScope.Dispose();
                        }
                        break;
                    case DataType.RichText:
                        output.vLDT(lLQ0.ELQe.ULf1(294772), false);
                        // Rich text writes its key here and passes the cell's literal to hIKx
                        // along with the same writer and hrc.
                        hIKx(cell.GetLiteral(), writer, hrc);
                        break;
                }
            }
            finally
            {
                cellScope.Dispose();
            }
        }

        /// <summary>
        /// Lowercases only the first character, for example "Name" becomes "name". An empty string
        /// throws when index 0 is read, and a non-string throws on the cast.
        /// </summary>
        private static string LowerFirstChar(
            object text) => char.ToLower(((string)text)[0]) + ((string)text).Substring(1);

        /// <summary>
        /// Extension wrapper for LowerFirstChar, so the same preconditions apply.
        /// </summary>
        public static string KIKU(
            this object text) => LowerFirstChar(text);

        [Serializable]
        private sealed class ahf
        {
            /// <summary>
            /// The single shared instance is created in the static constructor. The methods below
            /// are the targets of the cached delegates stored in the static fields.
            /// </summary>
            public static readonly ahf hok;
            public static LVaf.gVah<string, string> hol;
            public static LVaf.gVah<eI6b.FI6j, bool> hom;
            public static LVaf.gVah<tA1v.lA1f, PName> hon;
            public static LVaf.gVah<PName, bool> hoo;
            public static LVaf.gVah<IxEvent, bool> hop;
            public static LVaf.gVah<IxEvent, bool> hoq;
            public static LVaf.gVah<iygO.AygU, agx<iygO.AygU, eI6b.FI6j>> hor;
            public static LVaf.gVah<agx<iygO.AygU, eI6b.FI6j>, bool> hos;
            public static LVaf.gVah<agx<iygO.AygU, eI6b.FI6j>, iygO.AygU> hot;
            public static LVaf.gVah<IxEventType, string> hou;
            public static LVaf.gVah<Expr, bool> hov;
            public static LVaf.gVah<Expr, bool> how;
            /// <summary>
            /// Filled lazily by HIKV with a delegate bound to hok.hpk.
            /// </summary>
            public static LVaf.gVah<string, string> hox;
            static ahf()
            {
                hok = new ahf();
            }
            public ahf()
            {
            }
            internal string hoy(string name)
            {
                return name.ToLower();
            }
            internal bool hoz(eI6b.FI6j d)
            {
                return d.yI8y() == null;
            }
            internal PName hpa(tA1v.lA1f prop)
            {
                return prop.Name;
            }
            internal bool hpb(PName prop)
            {
                return (prop != PName.FORE_GROUND_FILL);
            }
            /// <summary>
            /// Returns false when x has no IxCase. Otherwise it returns true for any event type
            /// except Raised.
            /// </summary>
            internal bool hpc(IxEvent x)
            {
                if (!eVaz.mVap.yV7Q<IxCase>(x.K1IY()))
                {
                    return false;
                }
                return (x.EventType != IxEventType.Raised);
            }
            /// <summary>
            /// The complement of hpc on the event type. Both return false when x has no IxCase.
            /// </summary>
            internal bool hpd(IxEvent x)
            {
                if (!eVaz.mVap.yV7Q<IxCase>(x.K1IY()))
                {
                    return false;
                }
                return (x.EventType == IxEventType.Raised);
            }
            /// <summary>
            /// Pairs dop with the result of fygi(null), which hpf later tests for null.
            /// </summary>
            internal agx<iygO.AygU, eI6b.FI6j> hpe(iygO.AygU dop)
            {
                return new agx<iygO.AygU, eI6b.FI6j>(dop, dop.fygi(null));
            }
            internal bool hpf(agx<iygO.AygU, eI6b.FI6j> a)
            {
                return a.dObj != null;
            }
            /// <summary>
            /// Returns the first member of the pair, the dop given to hpe.
            /// </summary>
            internal iygO.AygU hpg(agx<iygO.AygU, eI6b.FI6j> a)
            {
                return a.dop;
            }
            internal string hph(IxEventType eventType)
            {
                return pIuk(eventType);
            }
            /// <summary>
            /// True when zLCj reports false for the sub-expression. hpj applies the same test.
            /// </summary>
            internal bool hpi(Expr subExpr)
            {
                return !subExpr.zLCj();
            }
            internal bool hpj(Expr subExpr)
            {
                return !subExpr.zLCj();
            }
            internal string hpk(string name)
            {
                return name.ToLower();
            }
        }

        private sealed partial class ahg
        {
            public TycJ.pyc8 ixMap;
            public UVpG.nVp3 writer;
            public OutputGeneration.HtmlOutputGenerator hrc;
        }
    }
}
