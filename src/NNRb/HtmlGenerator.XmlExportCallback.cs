/*
 * Configures an editor of the wNRh.VNRm kind from an IxAction. iNRi stores the action and
 * optionally registers an export callback through uNa6().Lc2K. It then limits selectable widgets
 * to those whose type name the action accepts, and finally calls XNRu with the annotation. QLaj
 * narrows the base check further, based on the object returned by uNa6().Sus().
 */
using System;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace NNRb
{
    public class uNRj : wNRh.VNRm
    {

        public uNRj(string targetPath) : base(targetPath, Quaratia.Platform.ControlSize.Regular)
        {
            
            return;
        }

        public uNRj(YOL6.TOLR context, bool isPreview) : base(context, isPreview)
        {
            
            return;
        }


public delegate fD0.rDe 
hVsN(YAA2.NAAJ obj, fD0.rDe parentNode, uNRj editor);

        IxAction currentAction;
        hVsN exportCallback;
        public IxAction VNRY()
        {
            return currentAction;
        }
        public void TNR3(IxAction value)
        {
            currentAction = value;
            return;
        }
        static uNRj FF0k;

        /// <summary>
        /// The callback field is set before the lambda is registered, because the lambda reads the
        /// field rather than the parameter.
        /// </summary>
        public void iNRi(IxAction action, eI6b.FI6j anno, hVsN exportCallback, bool renderSizeLabels, SIDp.xID2 annotAttrib, SpecialWidgets? widgets = null)
        {
            TNR3(action);
            this.exportCallback = exportCallback;
            if (exportCallback != null)
                uNa6().Lc2K((obj, parentNode) => (fD0.rDe)((Delegate)this.exportCallback).DynamicInvoke(obj, parentNode, this));
            // When widgets is null, action.SpecialWidgets is used; the predicate admits an object
            // only if action.F1xS accepts its type name.
            UNRZ((widgets ?? action.SpecialWidgets), action.SpecialSelectable, Quaratia.Platform.Containers.All, new Predicate<YAA2.NAAJ>(obj => action.F1xS(qIpQ.WidgetTreeExtensions.GetTypeName(obj))));
            if (uNa6() != null)
                XNRu(anno, annotAttrib);

            return;
        }

        /// <summary>
        /// Returns false if the base check fails. It returns true if Sus() is not a kc87, if
        /// OcJ9().wygs(hN6r()) holds, or if the shape is not a kgTX; otherwise it returns the
        /// negation of agTS().
        /// </summary>
        protected override bool QLaj()
        {
            if (!base.QLaj())
                return false;

            var shape = uNa6().Sus() as Jc8D.kc87;
            if (shape == null)
                return true;
            if (shape.OcJ9().wygs(hN6r()))
                return true;

            var numbered = shape as ggTZ.kgTX;
            if (numbered == null)
                return true;
            return !numbered.agTS();
        }
        internal static bool KF07()
        {
            return FF0k == null;
        }
        internal static uNRj mF0D()
        {
            return FF0k;
        }
    }
}
