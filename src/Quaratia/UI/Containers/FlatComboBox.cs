using System;

namespace Quaratia.UI.Containers
{
    /// <summary>Provides the interactive footprint for a flat combo box.</summary>
    public class FlatComboBox<TItem> : CU60.GU6n<TItem> where TItem : HUwh.IUwm
    {
        #region Private Data

        private readonly lIy9.WeakEvent<P14K.o14S<TItem>> selectionChanged;

        private void OnItemsAdded( object sender , B148.r144 e )
        {
            ((HUwh.IUwm)e.o147().mOFa( 0 )).uUtw( this.OnItemSelectionChanged );
        }
        #region Events

        /// <summary>An event that indicates a selection across <see cref="Items"/> has changed.</summary>
        public event EventHandler<P14K.o14S<TItem>> SelectionChanged
        {
            // The second argument is true on every subscription to selectionChanged.
            add => selectionChanged.Add( value , true );
            remove => selectionChanged.Remove( value );
        }

        #endregion

        /// <summary><see langword="true"/> if every item in <see cref="Items"/> is selected;
        /// otherwise <see langword="false"/>.</summary>
        public bool AllSelected => eVaz.mVap.All<TItem>( Items , x => x.Selected );

        private void OnItemSelectionChanged( object sender , System.EventArgs e )=>
            this.selectionChanged.Raise(this, new P14K.o14S<TItem>((TItem)sender));


        /// <summary>Selects every item in <see cref="Items"/>.</summary>
        public void SelectAll()
        {
            // Each assignment goes through the item's Selected setter, so any per-item handlers
            // may run once per item.
            foreach ( TItem x in Items )
            {
                ((HUwh.IUwm)x).Selected = true;
            }
        }

        /// <summary>Unselects every item in <see cref="Items"/>.</summary>
        public void UnselectAll()
        {
            foreach ( TItem x in Items )
            {
                ((HUwh.IUwm)x).Selected = false;
            }
        }

        #endregion
    }
}
