/*
 * Gives a duG row an H0b editor and forwards ECDE and MCDy to it, replacing duG's false and no-op
 * defaults. Subclasses that override qCDx still need an H0b there, because ECDE, MCDy and ICDh all
 * cast JtQ9 to H0b.
 */
using System;
using Quaratia.Platform;
using GnV;
using hxuX;
using P0y;
using Q2b = rvy.pvb;
using Y2a;
using YJW;

namespace Quj 
{
    public class juC : luT.duG
    {
        public override bool ECDE()
        {            
            return ((H0b)JtQ9()).wvLt();
        }

        public override void MCDy(bool value)
        {
            ((H0b)JtQ9()).GvLh(value);
        }

        public juC(string name) : base(name)
        {            
            VxDz.txDm.oWct5B();
        }
       
        protected override JnP qCDx()
        {
            H0b editor = new H0b();
            editor.Fvj7(true);
            editor.XvjH(true);
            editor.rvjz(true);
            editor.tvjr(Name);
            editor.hvLN(2);
            editor.VvLr(true);
            editor.AttributedString = mJD.OTXF;
            editor.Margin = new global::Quaratia.RectD(1.4E+01, 0.0, 1.4E+01, 0.0);
            editor.IvLZ(0.7);
            editor.LvLE(Quaratia.Platform.ControlContext.AnnEditor);
            editor.qvzJ(new System.EventHandler(base.itQo));
            return editor;
        }

        public override void ICDh(bool force = false)
        {            
            H0b editor = (H0b)JtQ9();
            // Passes 2 to hvLN when gvu8 reports true for Value and 1 otherwise, then lets the
            // base update label visibility.
            editor.hvLN(1 + (T9Y.N9F.gvu8(Value) ? 1 : 0));
            base.ICDh(force);
        }        
    }
}
