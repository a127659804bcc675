/*
 * Runs a two-stage generation for a project. A first lImC pass produces input for an LI3j
 * provider, whose Specification then feeds a second lImC pass, and the provider's progress and
 * status are passed on to this operation. The whole run sits inside a C123 scope and a dVSP
 * wrapper around a callback that calls GIjc.OIjy and ignores its exceptions. If validation fails
 * after the first pass, a message is shown and the run stops. At the end, TLpL is called with the
 * project value, and a failure there is reported rather than thrown.
 */
using AIVB;
using Quaratia.GarbageCollection;
using dImR;
using eI3b;
using Grf;
using l1FS;
using lIiW;
using Q1iz;
using rVaK;
using tIjV;
using YVS5;

namespace srpt {
    using B12G;
    using EyGR;
    using Jymw;
    using lLQ0;
    using Rr2y;
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class Vrpw : or2I {
        private readonly IymE settings;
        private readonly O1ip project;

        public Vrpw(R1FZ a, IymE b) {
            // The cast throws InvalidCastException when a is not an O1ip.
            project = (O1ip)a;
            settings = b;
        }

        /// <summary>
        /// Adds one to the current progress and raises the update through mr2k; for example, 10
        /// becomes 11.
        /// </summary>
        private void IncrementProgress() => this.mr2k(this.hr22() + 1);

        private void ApplySettings(VyGC a) {
            // settings.Yym8 runs before the settings are handed to a.NyEM.
            this.settings.Yym8();
            a.NyEM(this.settings);
        }

        protected override void WLuP() {
            GIjc.CIjI();
            using (C123.O127().kLp9(GCLevel.Normal)) {
                using (new dVSP(new dVau(() => {
                    try {
                        GIjc.OIjy();
                    } catch {
                    }
                }), null)) {
                    this.vr27(sIVi.UIVh(ELQe.ULf1(77376)));
                    C123.O127().TLu8();
                    var a = this.project.B1Bx();
                    this.ApplySettings(a);
                    var f = new LI3j { Options = a.ryEx() };
                    f.XIEx(MrQ.owt(a.dyEA()));
                    var g = new lImC();
                    g.aIhr(a.eyEI());
                    g.QIhy(this.project.G1BL());
                    g.vIhq(a.pyEN());
                    g.dIhO(new pIi0());
                    g.Generate();
                    // The first pass's result is given to the provider before validation, so the
                    // provider is already set up even if the run then stops.
                    f.yIEN(g.jIhN());
                    if (!this.ValidateOutput(g)) {
                        return;
                    }
                    var i = new lImC();
                    i.aIhr(a.eyEI());
                    i.QIhy(this.project.G1BL());
                    i.mImp(a.SyE3);
                    i.vIhq(a.pyEN());
                    // Subscribed before Start, so progress from both Start and Generate is passed
                    // on.
                    f.iLCx(this.OnGeneratorProgress);
                    if (!f.Start()) {
                        this.tLuJ(EventArgs.Empty);
                    }
                    using (a.dyEA().tyhq(true)) {
                        if (!f.Generate()) {
                            this.tLuJ(EventArgs.Empty);
                        }
                    }
                    // The second pass uses the specification the provider built, so this step must
                    // come after f.Generate.
                    i.dIhO(f.Specification);
                    if (!i.Generate()) {
                        this.tLuJ(EventArgs.Empty);
                    }
                    try {
                        C123.O127().TLpL(this.project.G1BL());
                    } catch {
                        C123.u12S(sIVi.CIVm(ELQe.ULf1(77450), new object[] { this.project.G1BL() }));
                    }
                }
            }
        }

        private bool ValidateOutput(lImC a) {
            // A false iIhH result means the first pass is accepted.
            if (!a.iIhH()) {
                return true;
            }
            C123.X12Z(sIVi.UIVh(ELQe.ULf1(77738)), sIVi.UIVh(ELQe.ULf1(78076)));
            return false;
        }
        private string JoinList(IEnumerable<string> a) {
            var stringBuilder = new StringBuilder();
            var list = new List<string>(a);
            // An empty sequence makes list[0] throw ArgumentOutOfRangeException. For a, b and c
            // the result is a, separator, b, separator, c, then the closing text.
            stringBuilder.Append(list[0]);
            for (int i = 1; i < list.Count; i++) {
                stringBuilder.Append(ELQe.ULf1(12766));
                stringBuilder.Append(list[i]);
            }
            stringBuilder.Append(ELQe.ULf1(1512));
            return stringBuilder.ToString();
        }
        private void OnGeneratorProgress(object a, EventArgs b) {
            var loadGeneratorSpecificationProvider = (LI3j)a;
            this.vr27(loadGeneratorSpecificationProvider.gLDp());
            this.mr2k(loadGeneratorSpecificationProvider.tLD2());
            C123.O127().TLu8();
            // At each progress callback, a cancellation requested on this operation is passed to
            // the provider through FIGC(true).
            if (this.Gr24()) {
                loadGeneratorSpecificationProvider.FIGC(true);
            }
        }
    }
}
