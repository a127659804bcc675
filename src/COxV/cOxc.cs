/*
 * A drop-down control derived from ComboBox whose popup hosts a text box wrapper (textBox) around
 * a list scroller, with the inner text box reached through InnerTextBox. The Text property reads
 * and writes that inner box together with the cached storedText. Gaining focus records Text and
 * the selected index and opens the drop-down. Losing focus commits typed text only when an item
 * matches it exactly, then clears the inner box. CreateListScroller must run before the
 * constructor body, because the constructor subscribes to events on textBox.
 */
using System;

namespace COxV
{
	public class cOxc : Quaratia.Components.ComboBox
	{
		/// <summary>
		/// Assigned only in CreateListScroller; its vU7o is the inner text box used by Text and the
		/// focus handlers.
		/// </summary>
		private dU7A.CU7U<XOFN.YOFg> textBox;
		/// <summary>
		/// Re-entry guard: OnTextBoxValueChanged returns at once while this is true.
		/// </summary>
		private bool isUpdatingSelection;
		/// <summary>
		/// When true, aFxk skips reselecting storedText; read by HOxB and written by pOxY.
		/// </summary>
		private bool skipTextRestore;
		/// <summary>
		/// Stops OnTextBoxGotFocus from running again when its own Focus() call raises the event.
		/// </summary>
		private bool isFocusing;

		public override string Text
		{
			get
			{
				// When the inner text box has no kUnV yet, the value cached in storedText is returned
				// instead, and a null result becomes an empty string.
				return (this.InnerTextBox().kUnV != null ? this.InnerTextBox().Text : storedText) ?? "";
			}
			set
			{
				// The RONy(true)/RONy(false) pair brackets both writes so that storedText and the inner
				// text box are updated together.
				this.RONy(true);
				storedText = value;
				if (this.InnerTextBox().kUnV != null)
				{
					this.InnerTextBox().Text = value;
				}
				this.RONy(false);
				this.COF6(true, false);
			}
		}
		public cOxc()
		{
			dLvA.DLvO.MTTr();
			this.IsEditable = false;
			this.jOgI(false);
			this.OpenOnClick = true;
			this.InnerTextBox().Text = "";
			this.ItemList.Popup.CloseOnClickOutside = true;
			this.ItemList.Popup.JUJD(BAW8.BoundingBox.Zero);
			// The popup shows textBox, which wraps listScroller, so the list appears inside the
			// text box wrapper.
			this.ItemList.Popup.Content = textBox;
			textBox.yOjF(new EventHandler<S18i.p18b>(this.ForwardTextBoxEvent));
			this.InnerTextBox().JOjU(new EventHandler(this.OnTextBoxGotFocus));
			this.InnerTextBox().OOjM(new EventHandler(this.OnTextBoxLostFocus));
			textBox.MU7t(new EventHandler<V15o.N15m<int>>(this.OnTextBoxValueChanged));
		}
		protected override void CreateListScroller()
		{
			listScroller = new PU7X.TU70<XOFN.YOFg>(lLQ0.ELQe.ULf1(404802));
			listScroller.SUzs(new BAW8.BoundingBox(1.0));
			this.textBox = new dU7A.CU7U<XOFN.YOFg>(this.listScroller, true);
			this.pOFV(this.textBox);
		}
		private void OnTextBoxValueChanged(object sender, V15o.N15m<int> e)
		{
			if (this.isUpdatingSelection)
			{
				return;
			}
			using (YVS5.dVSP.QVS4((bool updating) => this.isUpdatingSelection = updating, this.isUpdatingSelection))
			{
				this.MeasureDropDown();
				// Completion runs only when rOrK() exists, COxF() is non-empty and rOrK().Text
				// starts with it.
				if (!this.QONI() && this.JOgA() && this.rOrK() != null && EVXj.StringExtensions.IsNotNullOrEmpty(this.COxF()) && this.rOrK().Text.StartsWith(this.COxF()))
				{
					int value = e.Value;
					this.yOxQ(true);
					// Text from caret position e.Value to the end is selected; e.g. Text "Apple"
					// and e.Value 2 select from index 2 on.
					this.InnerTextBox().Select(value, Text.Length);
					// Min guards the substring: value 7 with Text "Apple" yields "Apple", and
					// value 2 yields "Ap".
					QOxs(Text.Substring(0, global::Utilities.Numerics.NumericExtensions.Min(value, Text.Length)));
				}
			}
		}
		protected override void cFxl()
		{
			base.cFxl();
		}
		protected override void iFxa()
		{
		}
		protected override void aFxk(double value)
		{
			// Passing null clears the text held through LU7b before the list is reset.
			this.QOxs(null);
			foreach (XOFN.YOFg current in eVaz.mVap.gVkc<XOFN.YOFg>(this.ItemList.mOsB(), f => f.Visible))
			{
				current.Visible = true;
			}
			this.uOrP().XUJh(new global::Quaratia.Geometry.Vector2D(0.0, 0.0));
			if (!this.HOxB() && EVXj.StringExtensions.IsNotNullOrEmpty(this.storedText))
			{
				this.SelectByText(this.storedText, true, false);
			}
		}
		protected override global::Geometry.Size2D MeasureDropDown()
		{
			double val = this.ItemList.GetMaxItemWidth();
			// YOg5 caps the width only when positive, but Math.Max keeps the drop-down at least as
			// wide as the control.
			if (this.YOg5() > 0.0)
			{
				val = Math.Min(val, this.YOg5());
			}
			global::Geometry.Size2D size = new global::Geometry.Size2D(Math.Max(val, this.Width), Math.Ceiling(this.ItemList.Height) + this.listScroller.SUzF().Height + this.listScroller.Top);
			if (this.MaxDropDownItems > 0 && this.ItemList.GetCount() > this.MaxDropDownItems)
			{
				// Index MaxDropDownItems - 1 is the last allowed item; e.g. with 5 allowed and 8
				// items, height becomes the fifth item's bottom plus listScroller.Top.
				double bottom = this.ItemList.GetContainerAt(this.MaxDropDownItems - 1).Bottom;
				size.Height = global::Utilities.Numerics.NumericExtensions.Min(bottom, this.ItemList.Height) + this.listScroller.Top;
			}
			size = LimitDropDownSize(size);
			this.textBox.Height = size.Height;
			this.DropDownWidth = size.Width;
			return size;
		}
		public override XOFN.YOFg cLen()
		{
			return this.InnerTextBox().cLen();
		}
		private void OnTextBoxLostFocus(object sender, EventArgs e)
		{
			// The typed text is kept only if an item matches it exactly; otherwise the previous
			// committed value storedText is restored.
			if (EVXj.StringExtensions.IsNotNullOrEmpty(this.gOra()) && this.storedText != this.gOra())
			{
				int num = eVaz.mVap.BV7w<XOFN.YOFg>(this.Items, this.MatchesEditedText);
				// A negative index means no item matches, so the previous value is put back
				// through sOrk.
				if (num < 0)
				{
					this.sOrk(this.storedText);
				}
				else
				{
					// MOrh is called only when the matching index differs from the current one.
					if (this.cOrm() != num)
					{
						this.MOrh(num);
					}
					this.storedText = this.gOra();
				}
			}
			this.InnerTextBox().Text = "";
			this.cLSa(EventArgs.Empty);
			this.COF6(true, true);
		}
		private void OnTextBoxGotFocus(object sender, EventArgs e)
		{
			if (this.isFocusing)
			{
				return;
			}
			this.savedText = Text;
			this.ShowDropDown();
			using (YVS5.dVSP.QVS4((bool focusing) => this.isFocusing = focusing, this.isFocusing))
			{
				this.InnerTextBox().Focus();
			}
			this.OnGotFocus(e);
			this.COF6(true, false);
			this.savedIndex = this.cOrm();
		}
		private void ForwardTextBoxEvent(object sender, S18i.p18b e)
		{
			this.OL0r(e);
		}
		public string COxF()
		{
			return this.textBox.IU7j();
		}
		public void QOxs(string text)
		{
			this.textBox.LU7b(text);
		}
		public override bool VFxu()
		{
			return true;
		}
		public string AOxH()
		{
			return this.InnerTextBox().lUfn();
		}
		public void nOxT(string text)
		{
			this.InnerTextBox().xUfe(text);
		}
		private KUQl.PUQK InnerTextBox()
		{
			return this.textBox.vU7o;
		}
		public void LOxb(bool value)
		{
			this.ItemList.Popup.FU2G(value);
		}
		public bool HOxB()
		{
			return this.skipTextRestore;
		}
		public void pOxY(bool value)
		{
			this.skipTextRestore = value;
		}
		private bool MatchesEditedText(XOFN.YOFg item)
		{
			// An item matches only when KeepsTextProperty is false, its Text equals gOra() exactly
			// (case-sensitive string equality) and OUe1 returns false.
			return !global::Prototype.Library.Core.ControlExtensions.GetValue<bool>(item, Quaratia.Components.ComboBox.KeepsTextProperty) && item.Text == this.gOra() && !kUey.oUeI.OUe1(item);
		}
	}
}
