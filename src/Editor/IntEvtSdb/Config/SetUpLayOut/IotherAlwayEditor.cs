/*
 * Edits the BringToFront flag of an IxSystem through two icon buttons in a toggle group, one to
 * bring to front and one to send to back. UpdateView checks the button that matches the flag, and
 * a selection change writes the chosen button back to the flag unless IsLoading is set.
 */
using System;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Globalization;
using FNaU;
using kgcm;
using oOIL;
using POUh;
using pU1q;
using IconButton = global::sWC.MWO;

namespace Editor.IntEvtSdb.Config.SetUpLayOut
{
    public class IotherAlwayEditor:AbsEditor<IxSystem>
    {
        private readonly ToggleGroup _orderGroup;
        private readonly IconButton _bringToFrontButton;
        private readonly IconButton _sendToBackButton;

        public IotherAlwayEditor()
        {
            _bringToFrontButton = ControlFactory.CreateIconButton(Icons.ix_move_up, Strings.BringToFront);
            _sendToBackButton = ControlFactory.CreateIconButton(Icons.ix_move_down, Strings.SendToBack);
            _orderGroup = ControlFactory.CreateToggleGroup(new IconButton[] { _bringToFrontButton, _sendToBackButton });
            _orderGroup.SelectionChanged += OrderGroup_SelectionChanged;
            Content = _orderGroup;
        }

        protected override void UpdateView()
        {
            // With no data, the buttons keep whatever state they already had.
            if (Data == null)
            {
                return;
            }

            if (Data.BringToFront)
            {
                _bringToFrontButton.Checked = true;
            }
            else
            {
                _sendToBackButton.Checked = true;
            }
        }

        private void OrderGroup_SelectionChanged(object sender, EventArgs e)
        {
            if (IsLoading)
            {
                return;
            }

            // The flag becomes true only when the bring-to-front button is selected; any other
            // selection, including none, sets it false.
            Data.BringToFront = _orderGroup.SelectedItem == _bringToFrontButton;
        }
    }
}
