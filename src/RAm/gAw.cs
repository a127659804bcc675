// Build C's zoom box of the main toolbar: an editable list bound to a list command (the client's
// ZoomList), ported from build B's twin rKl.sKj (made by B's toolbar lNa.sNZ, C's MHD.NHe).
// B keeps no constructor; C's caller (MHD.NHe: "new RAm.gAw(host, Commands.ZoomList,
// wxDc.FxDB.bJku(31074), true)") passes the client, the list command, a key and a flag. Read here
// as build C's other toolbar items take theirs (uAE.NAh, tAn.VAf): the key is the item's name and
// the flag whether its visibility is stored; the caption is the command's text.
// The box is wired as the handlers' names and arguments tell: Enter (key stroke) and picking an
// item blur the box and hand the focus back to the editor, losing the focus commits the text,
// and the command's value and enabled state are mirrored into the box.
//
// Hidden string ids inferred from B's ids (B id -> C id, offset, pairs that pin it):
//   19288 -> 19288  (0) percent suffix stripped before parsing: C's iHx.QHs.8 (J3h) strips
//          bJku(19288) from the zoom text before double.TryParse, the same use; 53 of B's ids in
//          18000-20600 are used by C under the same id.
using System;
using System.Collections.Generic;

namespace RAm
{
    public class gAw : eAF.LabeledToolbarItem
    {
        private hdw.Xdn client;
        private readonly jxTc.fxTB property;
        private readonly Qf6.QfZ textBox;

        public gAw(hdw.Xdn a, jxTc.fxTB b, string c, bool d) : base(c, b.qWdg(), true, d)
        {
            VxDz.txDm.oWct5B();
            Client = a;
            property = b;
            textBox = new Qf6.QfZ();
            ListControls.ListControl list = (ListControls.ListControl)GetProperty().Info;
            textBox.Ms3A(list.Items);
            textBox.KeyStroke += new EventHandler<Cvq.gv7>(OnTextBoxKeyDown);
            textBox.Bs1I(new EventHandler<tvx.evs>(OnTextBoxLeave));
            textBox.LostFocus += new EventHandler(OnTextBoxTextCommitted);
            // The box starts from the command's current value and enabled state.
            OnPropertyValueChanged(GetProperty().Info, EventArgs.Empty);
            SetActive(GetProperty().gWdE());
            GetProperty().oWdD(new EventHandler(OnPropertyEnabledChanged));
            GetProperty().Info.oW9I(new EventHandler(OnPropertyValueChanged));
            Content = eAF.LabeledToolbarItem.CreateGroup(new GnV.JnP[] { textBox, GetLabel() });
        }

        private hdw.Xdn Client
        {
            get
            {
                return client;
            }
            set
            {
                client = value;
            }
        }

        private jxTc.fxTB GetProperty()
        {
            return property;
        }

        private Qf6.QfZ GetTextBox()
        {
            return textBox;
        }

        private void OnPropertyEnabledChanged(object a, EventArgs b)
        {
            SetActive(((jxTc.fxTB)a).gWdE());
        }

        private void OnPropertyValueChanged(object a, EventArgs b)
        {
            // A null value is shown as an empty string, and the text box is written only when the
            // text differs.
            object value = GetProperty().Info.Value;
            string text = value != null ? value.ToString() : null;
            if (text == null)
            {
                text = "";
            }
            if (!text.Equals(GetTextBox().Text))
            {
                ListControls.ListControl list = (ListControls.ListControl)GetProperty().Info;
                GetTextBox().Fsku(list.SelectedIndex);
                GetTextBox().Text = text;
            }
        }

        /// <summary>
        /// Picking an item from the list commits the text the same way Enter does.
        /// </summary>
        private void OnTextBoxLeave(object a, tvx.evs b)
        {
            ((Qf6.QfZ)a).Blur();
            Client.Controller.wWDP();
            b.IvgF(true);
        }

        private void OnTextBoxKeyDown(object a, Cvq.gv7 b)
        {
            // Only Enter commits, and any other key passes through unhandled.
            if (b.ivPu() != Quaratia.Constants.AxKeys.Enter)
            {
                return;
            }
            ((Qf6.QfZ)a).Blur();
            Client.Controller.wWDP();
            b.RvPa(true);
        }

        /// <summary>
        /// Keeps the typed text if it is one of the list's items or parses as a double once every
        /// occurrence of the bJku(19288) string is removed. Any other text is replaced by the
        /// command value, so the value is never set from rejected text.
        /// </summary>
        private void OnTextBoxTextCommitted(object a, EventArgs b)
        {
            double result;
            if (!Wgh.zgc.zT4Q<string>(GetTextBox().ls3X(), GetTextBox().Text)
                && !double.TryParse(GetTextBox().Text.Replace(wxDc.FxDB.bJku(19288), ""), out result))
            {
                GetTextBox().Text = GetProperty().Info.Value.ToString();
                return;
            }
            GetProperty().Info.Value = GetTextBox().Text;
        }

        public override void Dispose()
        {
            base.Dispose();
            Client = null;
        }
    }
}
