/*
 * Defines a button command with up to two shortcuts plus any alternates, whose Value setter stores
 * only true and which sets Value to true when constructed.
 */
namespace uxTo
{
    public class NxTY : MelsaVan.Commands.Command
    {
        public NxTY(MelsaVan.Commands.Shortcuts.CommandShortcut
                shortcut = null, MelsaVan.Commands.Shortcuts.CommandShortcut
                secondShortcut = null, params MelsaVan.Commands.Shortcuts.CommandShortcut[] altShortcuts)
            : base(
                Quaratia.Platform.Component.Commands.CommandType.Button)
        {
            VxDz.txDm.oWct5B();
            Shortcut = shortcut;
            mW9B(secondShortcut);
            // A null alternates array, as when null is passed explicitly, is skipped before PTqx
            // is asked about it.
            if (altShortcuts != null)
            {
                if (Wgh.zgc.PTqx<MelsaVan.Commands.Shortcuts.CommandShortcut>(altShortcuts))
                {
                    Wgh.zgc.IT4E<MelsaVan.Commands.Shortcuts.CommandShortcut>(
                        altShortcuts, AddAltShortcut);
                }
            }
            Value = (object)
                true;
        }

        public override object Value
        {
            set
            {
                // Non-bool values, including null, throw InvalidOperationException, while false is
                // ignored without error, so setting false leaves the stored value unchanged.
                if (!(value is bool))
                {
                    throw new System.InvalidOperationException(
                        wxDc.FxDB.bJku(
                            545930));
                }
                if ((bool)value)
                {
                    base.Value = value;
                }
            }
        }

        private void AddAltShortcut(MelsaVan.Commands.Shortcuts.CommandShortcut shortcut)
        {
            rW9u().Add(shortcut);
        }
    }
}
