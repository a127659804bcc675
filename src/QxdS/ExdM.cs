/*
 * ExdM holds one style per IxStyleState and works out how it differs from another ExdM. GetEdit
 * checks twelve states through Pm1w, collecting each state's differing settings into a fresh ExdM,
 * and returns that ExdM only if some state produced an edit. zm3z runs the same comparison for a
 * single state and keeps only the yes/no answer. Load builds an empty instance and fills it
 * through the base class's cm3c.
 */
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using CmB;
using dxd7;
using fXY;
using wmY;
using wxDc;
using yxda;
using IxStyleState = Quaratia.Platform.ObjectPersistanceContext.IxStyleState;

namespace QxdS
{
    public class ExdM : Cxdq<fmF>
    {
        /// <summary>
        /// Used only by Load, which fills the name, flags and value afterwards through cm3c.
        /// </summary>
        private ExdM()
        {
        }

        internal ExdM(fmF value, PName name, bool overridden = true)
            : base(value, name, overridden)
        {
        }

        public override PropertyValue GetEdit(PropertyValue objProp, Capabilities capabilities)
        {
            // No edit is produced when there is nothing to compare against, the setting is not
            // overridden, or its value is mixed.
            if (objProp == null || !this.Overridden || this.Indeterminate)
                return (PropertyValue) null;
            ExdM newProp = new ExdM(new fmF(), this.Name, this.Overridden);
            // A non-ExdM objProp makes this cast throw InvalidCastException.
            ExdM exdM = (ExdM) objProp;
            // The non-short-circuit | makes Pm1w run for every state, so newProp gathers edits
            // from all twelve states rather than stopping at the first one that has an edit.
            return this.Pm1w(IxStyleState.MouseOver, exdM, newProp, capabilities) | this.Pm1w(IxStyleState.MouseDown, exdM, newProp, capabilities) | (this.Pm1w(IxStyleState.Selected, exdM, newProp, capabilities) | this.Pm1w(IxStyleState.Disabled, exdM, newProp, capabilities)) | (this.Pm1w(IxStyleState.Hint, exdM, newProp, capabilities) | this.Pm1w(IxStyleState.Focused, exdM, newProp, capabilities) | (this.Pm1w(IxStyleState.Error, exdM, newProp, capabilities) | this.Pm1w(IxStyleState.Custom1, exdM, newProp, capabilities))) | this.Pm1w(IxStyleState.Custom2, exdM, newProp, capabilities) | (this.Pm1w(IxStyleState.Custom3, exdM, newProp, capabilities) | this.Pm1w(IxStyleState.Custom4, exdM, newProp, capabilities) | this.Pm1w(IxStyleState.Custom5, exdM, newProp, capabilities))
                ? (PropertyValue) newProp
                : (PropertyValue) null;
        }

        public bool zm3z(ExdM other, IxStyleState state, Capabilities capabilities)
        {
            // With both sides empty there is nothing to compare, so no edit target is built.
            if (this.Value.IsEmpty() && other.Value.IsEmpty())
                return false;
            // The edit target is thrown away; it exists only because Pm1w needs somewhere to
            // write.
            ExdM objProp = (ExdM) PropertyValue.Create(PName.IX_STYLES, (object) new fmF(), (object) FxDB.bJku(408960));
            objProp.Overridden = this.Overridden;
            return this.Pm1w(state, other, objProp, capabilities);
        }

        /// <summary>
        /// Puts into newProp the edit of this setting's style of the state against objProp's style
        /// of the state, and tells whether there is one. A state the capabilities do not support,
        /// or one this setting holds no style for, has none. When objProp holds no style for the
        /// state, every setting this style overrides is part of the edit.
        /// </summary>
        private bool Pm1w(IxStyleState state, ExdM objProp, ExdM newProp, Capabilities capabilities)
        {
            if (!kmJ.Amk.IsSupported(state, capabilities))
                return false;
            HxxX.lxxp style = this.Value[state];
            if (style == null)
                return false;
            // A null objProp.Value is handled like a missing style, so every overridden setting
            // counts as the edit.
            HxxX.lxxp objStyle = objProp.Value == null ? null : objProp.Value[state];
            List<PropertyValue> edits = objStyle == null ? Wgh.zgc.ITqD<PropertyValue>(style.SmBq()) : style.GetEdit(objStyle.Props, capabilities);
            // A state with no differing settings is left out of newProp.
            if (edits.Count == 0)
                return false;
            newProp.Value[state] = HxxX.lxxp.Create(edits, style.Name, style.Vmsi(), style.Capabilities);
            return true;
        }

        public static ExdM Load(PName name, object propDict, object version)
        {
            ExdM exdM = new ExdM();
            // The casts throw InvalidCastException if the caller passes other types.
            exdM.cm3c(name, (kmo) propDict, (SXF) version);
            return exdM;
        }
    }
}
