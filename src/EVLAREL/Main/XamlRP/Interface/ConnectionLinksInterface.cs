/*
 * Keeps a name text box and a core object's Info value in step, in both directions. When Info
 * changes, its string form (empty for null) is copied into the box, and the box's tooltip is set
 * from Info's Name. Pressing Enter or committing ends the edit and moves focus to the client's
 * controller. On losing focus, the text is saved to Info.Value or reverted.
 */
using System;
using Quaratia;
using Quaratia.Constants;

namespace EVLAREL.Main.XamlRP.Interface
{
    public class ConnectionLinksInterface : RemoteCoreObject
    {
        QuaratiaRPClient Client;
        readonly CoreObject CoreObject;
        readonly TextBox NameTextbox; 

        void EnabledChangedEvent(object sender, EventArgs e)
        {
            IsEnabled = ((CoreObject)sender).IsEnabled;
        }

        void NameUpdatedEvent(object sender, EventArgs e)
        {
            string setText;
            // A null Value, or a null ToString result, becomes "" so the comparison below always
            // has a string.
            if (CoreObject.Info.Value == null)
                setText = "";
            else
                setText = CoreObject.Info.Value.ToString() ?? "";

            // The box is written only when the text differs, so an unchanged value leaves the text
            // and tooltip alone.
            if (!setText.Equals(NameTextbox.Text))
            {
                var uidata = (UIDataChangedEventArgs)CoreObject.Info;

                NameTextbox.ToolTip = uidata.Name;
                NameTextbox.Text = setText;
            }
        }

        void OnKeyDown(object sender, KeyRoutedEventArgs e)
        {
            // Only Enter is marked handled; other keys pass on.
            if (e.Key == AxKeys.Enter)
            {
                ((TextBox)sender).EndEdit();
                Client.Controller.Focus();
                e.Handled = true;
            }
        }

        void OnCommit(object sender, CommitEventArgs e)
        {
            ((TextBox)sender).EndEdit();
            Client.Controller.Focus();
            e.Handled = true;
        }

        void OnLostFocus(object sender, EventArgs e)
        {
            // Text is saved only if it equals the box's default text or parses as a double once
            // commas are removed. For example, "1,234.5" parses as "1234.5" and is saved, while
            // "abc" is replaced by the current Info.Value.
            if (Quaratia.Utility.AreEqual<string>(NameTextbox.GetDefaultText(), NameTextbox.Text)
                || double.TryParse(NameTextbox.Text.Replace(",", ""), out _))
            {
                CoreObject.Info.Value = NameTextbox.Text;
            }
            else
            {
                NameTextbox.Text = CoreObject.Info.Value?.ToString() ?? "";
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // The client reference is cleared after the base disposal runs.
            Client = null;
        }
    }
}
