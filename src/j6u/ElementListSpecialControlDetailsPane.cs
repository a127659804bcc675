/*
 * A settings pane that ties a publisher configuration's field list, eight heading strings and two
 * toggles to UI controls. Setting Configuration copies values into the controls and builds one
 * editor per field. The change handlers each write one control's value back to the configuration.
 * Adding or removing a field copies the field list, changes the copy, and stores it back with
 * j0Zy. It then keeps fieldEditors in step, refreshes the list and reselects a row. One editor is
 * shown at a time, in the slot just after fieldsAnchor.
 */
using System;
using System.Collections.Generic;
using KHL;
using Kos;
using P0y;
using tvx;
using C20;

namespace j6u
{
	public class ElementListSpecialControlDetailsPane : global::Quaratia.Client.PublishingPanel
	{
		private Htz.utm fieldsToggle;

		private VnM.jni fieldsPanel;

		private VnM.jni fieldsAnchor;

		private Qf6.QfZ fieldList;

		private Eff.wfO removeFieldButton;

		private H0b objectIdHeadingTextBox;

		private H0b headingTextBox1;

		private H0b headingTextBox2;

		private H0b headingTextBox3;

		private H0b headingTextBox4;

		private H0b headingTextBox5;

		private H0b headingTextBox6;

		private H0b headingTextBox7;

		/// <summary>
		/// Holds one editor per field, in the same order as q0ZM(), so one list index picks out
		/// both the field and its editor.
		/// </summary>
		private List<KHL.CHj> fieldEditors;

		private goT.RoG listSettings;

		private Htz.utm settingsToggle;

		public override icZ.dc4 Configuration
		{
			set
			{
				base.Configuration = value;
				listSettings = value.x0Lh().BackgroundLayerData;
				// Cleared before rebuilding so that assigning a new configuration drops the
				// editors made for the previous one.
				fieldEditors.Clear();
				foreach (Kos.mYz item in _publisherConfig.q0ZM())
				{
					AddFieldEditor(item);
				}
				RefreshFieldList();
				fieldList.Fsku(0);
				UpdateRemoveButton();
				fieldsToggle.Selected = _publisherConfig.i0Zw();
				fieldsPanel.SetActive(fieldsToggle.Selected);
				objectIdHeadingTextBox.Text = _publisherConfig.ObjectIdFieldHeading;
				headingTextBox1.Text = _publisherConfig.u0Zu();
				headingTextBox2.Text = _publisherConfig.Y0ZW();
				headingTextBox3.Text = _publisherConfig.K0ZO();
				headingTextBox4.Text = _publisherConfig.M0ZP();
				headingTextBox5.Text = _publisherConfig.B0Za();
				headingTextBox6.Text = _publisherConfig.t0Z1();
				headingTextBox7.Text = _publisherConfig.C0ZG();
				settingsToggle.Selected = listSettings.Y0DS();
			}
		}

		private void OnObjectIdHeadingChanged(object a, EventArgs b)
		{
			_publisherConfig.ObjectIdFieldHeading = objectIdHeadingTextBox.Text;
		}

		private void OnHeading1Changed(object a, EventArgs b)
		{
			_publisherConfig.S0Zq(headingTextBox1.Text);
		}

		private void OnHeading2Changed(object a, EventArgs b)
		{
			_publisherConfig.e0ZB(headingTextBox2.Text);
		}

		private void OnHeading3Changed(object a, EventArgs b)
		{
			_publisherConfig.S0ZR(headingTextBox3.Text);
		}

		private void OnHeading4Changed(object a, EventArgs b)
		{
			_publisherConfig.P0Zk(headingTextBox4.Text);
		}

		private void OnHeading5Changed(object a, EventArgs b)
		{
			_publisherConfig.v0Zi(headingTextBox5.Text);
		}

		private void OnHeading6Changed(object a, EventArgs b)
		{
			_publisherConfig.a0ZK(headingTextBox6.Text);
		}

		private void OnHeading7Changed(object a, EventArgs b)
		{
			_publisherConfig.G0ZE(headingTextBox7.Text);
		}

		private void OnSettingsToggleChanged(object a, EventArgs b)
		{
			listSettings.l0Dn(settingsToggle.Selected);
		}

		private void OnFieldsToggleChanged(object a, EventArgs b)
		{
			fieldsPanel.SetActive(fieldsToggle.Selected);
			_publisherConfig.p0Zt(fieldsToggle.Selected);
		}

		private static H0b CreateTextBox()
		{
			return new H0b();
		}

		private void OnAddField(object a, a2t b)
		{
			// The fields are copied, the new one is appended to the copy, and the whole list is
			// stored back rather than changed in place.
			List<Kos.mYz> list = new List<Kos.mYz>(_publisherConfig.q0ZM());
			Kos.mYz mYz = new Kos.mYz(_publisherConfig.Vmsi());
			list.Add(mYz);
			_publisherConfig.j0Zy(list);
			AddFieldEditor(mYz);
			UpdateRemoveButton();
			RefreshFieldList();
			fieldList.Fsku(list.Count - 1);
		}

		private void OnRemoveField(object a, a2t b)
		{
			int num = fieldList.sskJ();
			List<Kos.mYz> list = new List<Kos.mYz>(_publisherConfig.q0ZM());
			// The selected row index is also the index into fieldEditors, which is why both lists
			// drop the same position.
			Kos.mYz item = list[num];
			list.Remove(item);
			_publisherConfig.j0Zy(list);
			fieldEditors.RemoveAt(num);
			UpdateRemoveButton();
			RefreshFieldList();
			// Selects the row before the removed one: removing index 2 selects 1, and removing
			// index 0 selects 0.
			fieldList.Fsku((num > 0) ? (num - 1) : 0);
		}

		private void UpdateRemoveButton()
		{
			// Shown only while more than one editor exists, so the pane cannot remove the last
			// remaining field.
			removeFieldButton.SetActive(fieldEditors.Count > 1);
		}

		private void OnFieldSelected(object a, evs b)
		{
			ShowFieldEditor(fieldList.sskJ());
		}

		private void AddFieldEditor(Kos.mYz a)
		{
			fieldEditors.Add(new KHL.CHj(a));
		}

		private void ShowFieldEditor(int a)
		{
			// Any editor in the slot after fieldsAnchor is detached and its LostFocus handler
			// unhooked first. This keeps one shown editor with one handler.
			int num = fieldsPanel.IndexOfControl(fieldsAnchor) + 1;
			KHL.CHj current = fieldsPanel.GetControl(num) as KHL.CHj;
			if (current != null)
			{
				current.BlR.LostFocus -= OnFieldEditorChanged;
				fieldsPanel.cC2p(current);
			}
			KHL.CHj cHj = fieldEditors[a];
			cHj.BlR.LostFocus += OnFieldEditorChanged;
			fieldsPanel.InsertControl(num, cHj, true);
		}

		private void OnFieldEditorChanged(object a, EventArgs b)
		{
			// The selection is saved before the reload and restored after it, so the same row
			// stays selected once the list text is rebuilt from Y0Z0().
			int num = fieldList.sskJ();
			RefreshFieldList();
			fieldList.Fsku(num);
		}

		private void RefreshFieldList()
		{
			fieldList.Ms3A(_publisherConfig.Y0Z0());
		}
	}
}
