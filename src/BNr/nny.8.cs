/*
 * Menu and command handlers for the nNy grid definition, which mostly forward to Editor or Client,
 * plus the style and refresh logic behind them. Style changes go through iys (or hyA for resets):
 * each object that yields edits is registered with a uc7.mc5 transaction before SetStyle runs, and
 * owning tables get resized afterwards. The transaction is then passed to oFY5, which hands it to
 * Editor.SGpA. PyQ and TyL push the selection's capabilities and combined style back to
 * Controller, and the g4W flag makes several handlers return early. Subscriptions to b4P are added
 * and removed with a compare-and-swap loop.
 */
namespace BNr
{
    using Quaratia.Constants;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;
    using Quaratia.Platform.Controls;
    using System;
    using System.Collections.Generic;
    using System.Threading;

    public partial class nNy : GridDefinitions.GridDefinition, BJx.qJb, yoj.Kow, RJr.VJy, urkE.KrkT, pJN.kJe
    {
        private void Fy2(object sender, EventArgs e)
        {
            // Acts only when at least two objects are selected; with zero or one this handler does
            // nothing.
            if (Editor.Selection.Count > 1)
            {
                Editor.tGvI(Alignment.Bottom, Alignment.None);
            }
        }

        private void cyg(object sender, EventArgs e)
        {
            // Horizontal and vertical RGvc (see also Nyq) need three or more selected objects, a
            // stricter bound than the alignment handler above.
            if (Editor.Selection.Count > 2)
            {
                Editor.RGvc(Orientation.Horizontal);
            }
        }

        private void Nyq(object sender, EventArgs e)
        {
            if (Editor.Selection.Count > 2)
            {
                Editor.RGvc(Orientation.Vertical);
            }
        }

        private void OyY(object sender, EventArgs e)
        {
            Editor.Cut();
        }

        private void ryn(object sender, EventArgs e)
        {
            Editor.Copy(false);
        }

        private void xyc(object sender, EventArgs e)
        {
            Editor.Paste(true);
        }

        private void zyI(object sender, EventArgs e)
        {
            Editor.Delete(true, null);
        }

        private void uyE(object sender, EventArgs e)
        {
            if (Jrkg.lrkS.Visible(Capabilities))
            {
                // The value written is the negation of b2eI over the selection with coz as
                // predicate, and it is written only when lrkS reports Visible for the current
                // Capabilities.
                Controller[PName.IsEnabled] = !FHt.jHD.b2eI<FRF.sR1>(Editor.Selection, new kHp.VHP<FRF.sR1, bool>(coz));
            }
        }

        private void eye(object sender, EventArgs e)
        {
            Editor.Limbo();
        }

        private void ey1(object sender, EventArgs e)
        {
            Client.KF3R().AddStateInOutline.Info.Value = true;
        }

        private void uyu(object sender, EventArgs e)
        {
            // The first selected object is cast directly, so a first selection that is not a
            // DynamicPanel throws InvalidCastException here.
            DynamicPanel panel = (DynamicPanel) FHt.jHD.First<FRF.sR1>(Editor.Selection);
            foreach (EIy.G9z diagram in panel.PanelDiagrams)
            {
                Client.uFYD(diagram.TngZ().PFVq(), diagram.vngU(), false);
            }

            EIy.G9z firstDiagram = FHt.jHD.First<EIy.G9z>(panel.PanelDiagrams);
            // After the loop the first panel diagram is passed to uFYD again, so it is the last
            // one handed over; with diagrams A, B, C the call order is A, B, C, A.
            Client.uFYD(firstDiagram.TngZ().PFVq(), firstDiagram.vngU(), false);
        }

        private void oyl(object sender, EventArgs e)
        {
            Editor.PasteAsImage(true);
        }

        private void zyR(object sender, EventArgs e)
        {
            Editor.PasteAsPlainText(true);
        }

        private void Dyi(object sender, EventArgs e)
        {
            Editor.PasteAsTable();
        }

        private void wy3(object sender, EventArgs e)
        {
            Editor.PasteAsAnnotation();
        }

        private void lyF(object sender, EventArgs e)
        {
            Editor.PasteIncludingLocked(true);
        }

        private void CyS(object sender, EventArgs e)
        {
            Editor.PasteStyle();
            // eGDM runs only after PasteStyle has returned.
            Editor.eGDM();
        }

        private void Dy5(object sender, EventArgs e)
        {
            Editor.SelectAll();
        }

        private void Fyy(object sender, EventArgs e)
        {
            Editor.SelectAllBelow();
        }

        private void gyJ(object sender, EventArgs e)
        {
            Editor.SelectAllAbove();
        }

        private void cy4(object sender, EventArgs e)
        {
            D5h();
        }

        public void wyd(IEnumerable<FRF.sR1> objects)
        {
            // The input is replaced by its c2ed result before the emptiness check, so the check
            // and iys see the same sequence.
            objects = FHt.jHD.c2ed<FRF.sR1>(objects);
            if (Editor.wFjP() && !FHt.jHD.IsEmpty(objects))
            {
                Err8.rrra style = new Err8.rrra(null, fraD.xraI.qESJ(19194), false);
                // Placed is forced FALSE; the reset path in hyA uses TRUE instead.
                style.Placed = BoolOverride.FALSE;
                iys(objects, style, false, false);
            }
        }

        public void oyk(IEnumerable<FRF.sR1> objects)
        {
            objects = FHt.jHD.c2ed<FRF.sR1>(objects);
            if (Editor.wFjP() && !FHt.jHD.IsEmpty(objects))
            {
                uc7.mc5 transaction = new uc7.mc5(null, true, null);
                hyA(transaction, objects);
                // hyA only registers and restyles objects; nothing reaches the editor until this
                // oFY5 call.
                oFY5(transaction, false);
            }
        }

        private static void hyA(object transaction, IEnumerable<FRF.sR1> objects)
        {
            foreach (FRF.sR1 current in objects)
            {
                Err8.rrra inherited = current.PlacedStyleToInherit;
                // For a Layer that has an inherited placed style, its diagram objects are
                // processed first, recursively, before the layer itself gets its own edit.
                if (inherited != null && current is Layer layer)
                {
                    hyA(transaction, CRj.LogicExtensions.Igqz(layer.DiagramObjects));
                }

                List<qreK.PropertyValue> style =
                    current.GetEdit(
                        inherited ?? new Err8.rrra(null, fraD.xraI.qESJ(19220), false) {Placed = BoolOverride.TRUE}, false);
                if (FHt.jHD.L2ec<qreK.PropertyValue>(style))
                {
                    ((jLj.XLw) transaction).wqrJ(current);
                    current.SetStyle(style, false);
                }
            }
        }

        public void by6(Err8.rrra style, bool applyToAll)
        {
            // Unlike OFYx, this path asks GetEdit to include inherited values and lets the caller
            // choose applyToAll.
            iys(Editor.tG0S(), style, true, applyToAll);
        }

        private void iys(IEnumerable<FRF.sR1> objects, Err8.rrra style, bool includeInherited = false, bool applyToAll = false)
        {
            objects = FHt.jHD.c2ed<FRF.sR1>(objects);
            if (!Editor.wFjP() || FHt.jHD.IsEmpty(objects))
            {
                return;
            }

            bool commit = true;
            M0m.A0p a0p = Editor.dGCA() as M0m.A0p;
            if (a0p != null && a0p.QORo() != null)
            {
                // An active A0p whose QORo is set decides whether the transaction is committed;
                // otherwise commit stays true.
                commit = a0p.QORo().FOu0();
            }

            uc7.mc5 mc = new uc7.mc5(null, false,
                FHt.jHD.I2eH<Connector>(FHt.jHD.S2Eh<Connector>(Editor.BG8H().DiagramObjects)));
            BGc.IGt<Table> tables = new BGc.IGt<Table>();
            foreach (FRF.sR1 current in objects)
            {
                List<qreK.PropertyValue> edits = current.GetEdit(style, includeInherited);
                if (FHt.jHD.L2ec<qreK.PropertyValue>(edits))
                {
                    mc.wqrJ(current);
                    // A styled cell or child resolves to its owning table through GetParent; the set
                    // keeps each table once however many of its parts changed.
                    Table table = current as Table;
                    if (!(current is Table))
                    {
                        table = (current.GetParent() as Table);
                    }

                    Table table2 = table;
                    if (table2 != null)
                    {
                        tables.Add(table2);
                    }

                    using (mc.QqGE(current, true))
                    {
                        using (B76.u7H.Lqya())
                        {
                            // SetStyle runs inside both scopes, QqGE for this object on mc and
                            // Lqya, which close in reverse order after it returns.
                            current.SetStyle(edits, applyToAll);
                        }
                    }
                }
            }

            // Tables are handled only after every object is styled, so a table with several
            // changed cells gets one state snapshot and one AutoResizeRows.
            foreach (Table table3 in tables)
            {
                mc.Nqrd(table3, new Table.TableState(table3));
                table3.AutoResizeRows();
            }

            if (commit)
            {
                // When commit is false the styles are still applied above; only the hand-off of mc
                // to oFY5 is skipped.
                oFY5(mc, false);
            }
        }

        public brkM.Lrks Controller
        {
            get { return Client.Controller; }
            // Assignments are ignored; the getter always reads Client.Controller.
            set { }
        }

        public Capabilities Capabilities
        {
            get { return Client.Capabilities; }
            set { Client.Capabilities = value; }
        }

        public Err8.rrra HFYA()
        {
            // Passing null as the name list asks CombinedStyle for the selection's style without a
            // name filter, the same call PyQ makes.
            return CRj.LogicExtensions.CombinedStyle(Editor.Selection, fraD.xraI.qESJ(19242), null);
        }

        public bool gFYR()
        {
            return false;
        }

        public void FFY7(EventHandler handler)
        {
            // Standard lock-free subscribe: combine with the value read, swap only if b4P still
            // holds that value, else retry with what CompareExchange returned. If another thread
            // changes b4P between the read and the swap, the returned value differs from original
            // and the loop repeats, so neither subscription is lost.
            EventHandler current = b4P;
            EventHandler original;
            do
            {
                original = current;
                EventHandler combined = (EventHandler) Delegate.Combine(original, handler);
                current = Interlocked.CompareExchange<EventHandler>(ref b4P, combined, original);
            } while (current != original);
        }

        public void yFYS(EventHandler handler)
        {
            EventHandler current = b4P;
            EventHandler original;
            do
            {
                original = current;
                // Same retry loop as FFY7 but with Delegate.Remove; removing a handler that is not
                // present leaves the list unchanged.
                EventHandler remaining = (EventHandler) Delegate.Remove(original, handler);
                current = Interlocked.CompareExchange<EventHandler>(ref b4P, remaining, original);
            } while (current != original);
        }

        public void OFYx(Err8.rrra style)
        {
            if (!g4W)
            {
                // Skipped entirely while g4W is true; otherwise it restyles the tG0S objects
                // without inherited values and with applyToAll true.
                iys(Editor.tG0S(), style, false, true);
            }
        }

        private void Vyx(object sender, u7n.R7b<PName> change)
        {
            if (!g4W)
            {
                // Only the changed property names from the event are refreshed, through TyL rather
                // than the full PyQ.
                TyL(change.sqSS());
            }
        }

        private void sy9(object sender, EventArgs e)
        {
            if (!g4W)
            {
                PyQ();
            }
        }

        private void fym(object sender, EventArgs e)
        {
            if (!g4W)
            {
                PyQ();
            }
        }

        private void byU(object sender, EventArgs e)
        {
            B76.u7H.QqJe(true);
            PyQ();
            FRF.sR1 single;
            if (Editor.Selection.Count != 1)
            {
                single = null;
            }
            else
            {
                // K4n holds the object only when exactly one is selected; none or several give
                // null.
                single = Editor.Selection[0];
            }

            K4n = single;
            // K4c blocks re-entry, so if RFY1 leads back into this handler the nested call skips
            // RFY1.
            if (!K4c)
            {
                K4c = true;
                Client.RFY1(K4n);
                K4c = false;
            }

            D5h();
            rSa(false);
        }

        private void PyQ()
        {
            // Three early exits: Client.rFYh is true, Editor.TG8Q is non-null, or Controller's
            // Ecmp is not this very instance, compared by reference.
            if (Client.rFYh())
            {
                return;
            }

            if (Editor.TG8Q() != null)
            {
                return;
            }

            if (!ReferenceEquals(Controller.Ecmp(), this))
            {
                return;
            }

            // The update runs inside a DisposableAction scope built from the yJc setter and the
            // current g4W.
            using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(yJc), g4W))
            {
                Capabilities capabilities;
                if (Editor.SGNW())
                {
                    capabilities = CRj.LogicExtensions.Capabilities(Editor.Selection);
                }
                else
                {
                    // When SGNW is false the selection is ignored and Capabilities becomes None.
                    capabilities = Capabilities.None;
                }

                Capabilities = capabilities;
                Controller.ccmh(CRj.LogicExtensions.CombinedStyle(Editor.Selection, fraD.xraI.qESJ(19242), null).YnnL());
            }
        }

        private void TyL(IEnumerable<PName> names)
        {
            if (Client.rFYh())
            {
                return;
            }

            if (Editor.TG8Q() != null)
            {
                return;
            }

            if (!ReferenceEquals(Controller.Ecmp(), this))
            {
                return;
            }

            using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(mJI), g4W))
            {
                // Same guards as PyQ, but Capabilities are left alone and CombinedStyle is limited
                // to the changed names, inside a scope built from mJI.
                Controller.ccmh(CRj.LogicExtensions.CombinedStyle(Editor.Selection, fraD.xraI.qESJ(19242), names).YnnL());
            }
        }

        private void wyh(object sender, EventArgs e)
        {
            Capabilities = Editor.Capabilities;
        }

        public void WFYV(CL3.EditBase action)
        {
            using (Editor.WGps())
            {
                // UFYP runs inside the scope returned by WGps and receives this instance together
                // with the action.
                Client.UFYP(this, action);
            }
        }

        public void oFY5(CL3.EditBase transaction, bool flag = false)
        {
            Editor.SGpA(transaction, flag);
        }

        public bool LFYQ()
        {
            // This and the next seven methods are plain getter/setter pairs over W4w, x4M, W4a and
            // b4H, with no checks or side effects.
            return W4w;
        }

        public void CJv(bool value)
        {
            W4w = value;
        }

        public bool SFYW()
        {
            return x4M;
        }

        public void LJX(bool value)
        {
            x4M = value;
        }

        public bool zFYH()
        {
            return W4a;
        }

        public void zJB(bool value)
        {
            W4a = value;
        }

        public bool aFYX()
        {
            return b4H;
        }

        public void DJb(bool value)
        {
            b4H = value;
        }

        public void Cut()
        {
            // Cut and Copy reuse the command handlers, passing this and EventArgs.Empty.
            OyY(this, EventArgs.Empty);
        }

        public void Copy()
        {
            ryn(this, EventArgs.Empty);
        }

        public void Paste()
        {
            // Unlike the xyc menu handler, this requires a diagram and a true SGNW and passes
            // false to Paste.
            if (Editor.Diagram != null && Editor.SGNW())
            {
                Editor.Paste(false);
            }
        }

        public void Delete()
        {
            // Passes false where the zyI menu handler passes true.
            Editor.Delete(false, null);
        }

        public void SelectAll()
        {
            // Unlike Dy5, this checks that a diagram exists before selecting.
            if (Editor.Diagram != null)
            {
                Editor.SelectAll();
            }
        }

        public bool OFYy()
        {
            return Editor.LGNq();
        }

        public bool wFYa()
        {
            return Editor.CGNn();
        }
    }
}
