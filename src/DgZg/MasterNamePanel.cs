/*
 * Builds a panel with a title, a row holding a label and a 200-wide name text box, and a checkbox,
 * and keeps the typed name in MasterName. The text box starts from MasterName, so that value must
 * be set before InitializeComponent runs; each edit then writes the text back.
 */
using System;
using System.Collections.Generic;
using AIVB;
using Quaratia.Platform;
using CNUY;
using hOM0;
using HUwh;
using iU02;
using KUQl;
using lLQ0;
using nUd5;
using WUWq;
using XOFN;

#pragma warning disable CS1591
namespace DgZg
{
    public class MasterNamePanel : lNUB
    {
        private yUdP titleLabel;

        private PUQK nameTextBox;

        private IUwm autoNameCheckBox;

        private string masterName;

        private Quaratia.Platform.ObjectPersistanceContext.MasterMode masterMode;

        private void InitializeComponent()
        {
            GridDefinition layout = new GridDefinition();
            layout.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            layout.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            layout.EUW5(10.0);

            yUdP title = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            title.Text = sIVi.UIVh(ELQe.ULf1(107506));
            titleLabel = title;

            wOMe row = new wOMe(true, 0.0, true, (IEnumerable<YOFg>)null);
            row.Vertical = false;
            row.IOM4(5.0);

            yUdP nameLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            nameLabel.Text = sIVi.UIVh(ELQe.ULf1(107656));

            PUQK textBox = new PUQK();
            textBox.Width = 200.0;
            nameTextBox = textBox;

            IUwm checkBox = new IUwm("", ControlSize.Regular, true, false, false, true);
            checkBox.Text = sIVi.UIVh(ELQe.ULf1(107696));
            autoNameCheckBox = checkBox;

            nameTextBox.Text = MasterName;
            nameTextBox.FUv8(new EventHandler(NameTextChanged));
            row.WOFX(new YOFg[] { nameLabel, nameTextBox });
            layout.WOFX(new YOFg[] { titleLabel, row });
            yNUW(autoNameCheckBox);
            Content = layout;
        }

        private void NameTextChanged(object sender, System.EventArgs e)
        {
            MasterName = nameTextBox.Text;
        }

        private void FocusNameTextBox(object sender, System.EventArgs e)
        {
            nameTextBox.Focus();
            // Selecting all the text lets the next keystroke replace the whole name.
            nameTextBox.SelectAll();
        }

        private void ApplyAutoNameSetting(object sender, System.EventArgs e)
        {
            // Only a selected checkbox turns the client setting on; any other state returns early
            // and leaves it unchanged, so this never sets it back to false.
            if (autoNameCheckBox.State != Quaratia.Platform.ButtonState.Selected)
            {
                return;
            }
            Quaratia.Client.ClientSettings.AutoNameMasters = true;
        }

        public string MasterName
        {
            get { return masterName; }
            set { masterName = value; }
        }

        public Quaratia.Platform.ObjectPersistanceContext.MasterMode MasterMode
        {
            get { return masterMode; }
            set { masterMode = value; }
        }
    }

}
