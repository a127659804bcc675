/*
 * Lets the user pick one of four validation operations from a combo box and, for the list-based
 * operation, type the allowed values in a popup. The combo index maps to an operation through the
 * parallel optionNames and operations arrays. Choosing OneOf shows the edit link, and any
 * selection change clears the stored value. Clicking the link fills the popup's text box from the
 * current value and hands the popup to the host; once the popup is hidden, the text is split into
 * lines and stored. Each value or selection change is reported to handlers added through ah0M.
 */
using Quaratia.Client.Interaction;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using UxuM = global::Quaratia.SizeD;
using Eff;
using GnV;
using hVv;
using nfA;
using Qf6;
using SxQx = global::Quaratia.RectD;
using rVz;
using Tto;
using V0H;
using VnM;
using vxqL = global::Geometry.Vector2D;
using W0C;
using wxDc;

namespace ETa
{
    public class xTu : jni
    {
        static readonly string[] optionNames = new string[]
        {
            VV2.DT1g(FxDB.bJku(92362)),
            VV2.DT1g(FxDB.bJku(45484)),
            VV2.DT1g(FxDB.bJku(92380)),
            VV2.DT1g(FxDB.bJku(92410))
        };
        /// <summary>
        /// Kept in the same order as optionNames: combo index i stands for operations[i], which
        /// fhTp and OnSelectionChanged look up with Array.IndexOf.
        /// </summary>
        static readonly ValidationOperations[] operations = new ValidationOperations[]
        {
            ValidationOperations.Numeric,
            ValidationOperations.Alpha,
            ValidationOperations.AlphaNumeric,
            ValidationOperations.OneOf
        };
        readonly QfZ validationCombo;
        readonly wfO editLink;
        readonly qVm changedHandlers;
        readonly d0T listTextBox;
        readonly afH popup;
        /// <summary>
        /// Null after any selection change; otherwise it holds the string array built in
        /// OnPopupClosed or whatever object fhTp was given.
        /// </summary>
        object value;

        /// <summary>
        /// Handlers added here are raised by OnChanged with this control as sender.
        /// </summary>
        public void ah0M(EventHandler handler)
        {
            changedHandlers.Add(handler, true);
        }

        public void dh0y(EventHandler handler)
        {
            changedHandlers.Remove(handler);
        }

        public xTu()
        : base(true, 0, true, null)
        {
            changedHandlers = new qVm();
            Vertical = false;
            Height = 30;
            QfZ combo = new QfZ();
            combo.zskA(false);
            combo.MinimumWidth = 150;
            combo.Width = 150;
            combo.ys3i(true);
            combo.Ms3A(optionNames);
            // Starts on index 0, the first entry of operations.
            combo.Fsku(0);
            validationCombo = combo;
            validationCombo.Bs1I(OnSelectionChanged);
            wfO link = new wfO();
            link.Qs8T(true);
            link.Link = true;
            link.Text = VV2.DT1g(FxDB.bJku(92258));
            link.Margin = new SxQx(10, 0, 0, 0);
            editLink = link;
            editLink.osDP(OnEditClicked);
            AddControls(new JnP[]
            {
                validationCombo,
                editLink
            });
            // Hidden after being added; OnSelectionChanged shows it only while OneOf is selected.
            editLink.Visible = false;
            JnPProvider layout = new JnPProvider(LayoutAlignment.Center, LayoutAlignment.Center, default(SxQx));
            layout.Size = new UxuM(210, 180);
            jni panel = new jni(true, 0, true, null);
            d0T textBox = new d0T();
            textBox.Height = 150;
            textBox.Margin = new SxQx(5, 5, 5, 5);
            textBox.SvAJ(false);
            listTextBox = textBox;
            TextLabel label = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Text = VV2.DT1g(FxDB.bJku(92294));
            label.Margin = new SxQx(5, 5, 5, 0);
            panel.AddControls(new JnP[]
            {
                label,
                listTextBox
            });
            layout.AddControl(panel, true);
            csDE(layout);
            afH popupControl = new afH(true);
            popupControl.Wsxg(false);
            popupControl.fsxn(layout);
            popupControl.qsxc(editLink);
            // Offset by the row's Height, which is 30 from the setting above.
            popupControl.ssxQ(new vxqL(0, Height));
            popup = popupControl;
            // The same handler is given to both popup events; it acts only once the popup is no
            // longer visible.
            popup.QsaD(OnPopupClosed);
            popup.QsaZ(OnPopupClosed);
        }

        void OnChanged(EventArgs args)
        {
            changedHandlers.Raise(this, args);
        }

        public ValidationOperations whTL() => (ValidationOperations)validationCombo.sskJ();

        public object Th0w() => value;

        void SetValue(object newValue)
        {
            value = newValue;
        }

        public void fhTp(ValidationOperations operation, object newValue)
        {
            // An operation missing from operations gives -1, which is passed to Fsku unchanged.
            int selectedIndex = Array.IndexOf(operations, operation);
            validationCombo.Fsku(selectedIndex);
            SetValue(newValue);
            OnChanged(EventArgs.Empty);
        }

        void OnSelectionChanged(object sender, EventArgs args)
        {
            int selectedIndex = Array.IndexOf(operations, ValidationOperations.OneOf);
            // Both branches clear the value, so a list entered for OneOf is dropped as soon as the
            // selection changes.
            if (validationCombo.sskJ() == selectedIndex)
            {
                editLink.Visible = true;
                SetValue(null);
            }
            else
            {
                editLink.Visible = false;
                SetValue(null);
            }
            OnChanged(EventArgs.Empty);
        }

        void OnEditClicked(object sender, EventArgs args)
        {
            // The cast needs the value to be a sequence of strings, as OnPopupClosed stores; with
            // a null value the text box keeps its last text.
            if (Th0w() != null)
            {
                listTextBox.Text = string.Join(FxDB.bJku(45324), (IEnumerable<string>)Th0w());
            }
            Host.vsF2(popup);
        }

        void OnPopupClosed(object sender, EventArgs args)
        {
            // If both subscribed events fire while the popup is hidden, the text is parsed and
            // OnChanged is raised each time.
            if (!popup.Visible)
            {
                string rhs = listTextBox.Text.Trim();
                rhs = rhs.Replace(FxDB.bJku(7580), "");
                // Trim runs first, so blank lines at either end are dropped. Inner lines, empty
                // ones included, are split at each '\n' left after the removal, and text with no
                // newline gives a one-element array, never null.
                SetValue(rhs.Split('\n'));
                OnChanged(EventArgs.Empty);
            }
        }
    }
}
