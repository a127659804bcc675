/*
 * Defines a checkable command whose Value setter accepts only bools. One constructor takes the
 * checked state with up to two shortcuts plus any alternates; the other builds its single shortcut
 * from the two parts that DNa.wNu extracts from one key combination. mWd6 copies a tri-state
 * boolean into the Indeterminate flag and rW99, and always ends by firing the command.
 */
namespace ixT2
{
    public class vxT9 : MelsaVan.Commands.Command
    {
        public vxT9(bool 
                isChecked = false, MelsaVan.Commands.Shortcuts.CommandShortcut 
                shortcut = null, MelsaVan.Commands.Shortcuts.CommandShortcut 
                    secondShortcut = null, params MelsaVan.Commands.Shortcuts.CommandShortcut[] altShortcuts)
            : base(
                Quaratia.Platform.Component.Commands.CommandType.Check)
        {
            VxDz.txDm.oWct5B();
            Value = 
                (object)isChecked;
            Shortcut = 
                shortcut;
            mW9B(
                secondShortcut);
            // Alternates are added one by one through AddAltShortcut, and only when PTqx accepts
            // the array.
            if (Wgh.zgc.PTqx<MelsaVan.Commands.Shortcuts.CommandShortcut>(altShortcuts))
            {
                Wgh.zgc.IT4E<MelsaVan.Commands.Shortcuts.CommandShortcut>(
                    altShortcuts, AddAltShortcut);
            }
        }

        public vxT9(bool 
                isChecked, Quaratia.Constants.AxKeys 
                    keys)
            : base(
                Quaratia.Platform.Component.Commands.CommandType.Check)
        {
            VxDz.txDm.oWct5B();
            Value = 
                (object)isChecked;
            Shortcut = 
                new MelsaVan.Commands.Shortcuts.CommandShortcut(
                    DNa.wNu.MTDi(
                        keys)
                    , 
                    DNa.wNu.pTDa(
                        keys)
                );
        }

        public override object Value
        {
            set
            {
                // Any non-bool value, including null, throws InvalidOperationException, so the
                // checked state cannot be set to another type.
                if (value is bool)
                {
                    base.Value = value;
                    return;
                }
                throw new System.InvalidOperationException(
                    hVv.VV2.DT1g(
                        wxDc.FxDB.bJku(
                            546070)));
            }
        }

        public override void iClH<T>(yxda.Cxdq<T> state, bool
                notify = true)
        {
            // The notify argument is ignored, and false is always passed to the base.
            base.iClH<T>(state, false);
        }

        public void mWd6(yxda.Cxdq<bool> state)
        {
            // The update runs when Value already equals state.Value or the indeterminate flag
            // differs; for example, Value false with a state of false that is not indeterminate
            // sets rW99 to true.
            if (object.Equals(Value, (object)state.Value) || Indeterminate != state.Indeterminate)
            {
                Indeterminate = state.Indeterminate;
                this.rW99 = (!state.Indeterminate && !state.Value);
                iW90(
                    System.EventArgs.Empty);
            }
            Fire();
        }

        private void AddAltShortcut(MelsaVan.Commands.Shortcuts.CommandShortcut shortcut)
        {
            rW9u().Add(
                shortcut);
        }
    }
}
