/*
 * Edits one text value of an xN0z item. A label and a text box show the item's Label and Text, and
 * every text change is written back to item.Text immediately.
 */
namespace tN05
{
	using Quaratia.Platform;

	using PNWx;

	public class tN0P : CNUY.lNUB
	{
		private KUQl.PUQK textBox;
		private readonly xN0z item;

		private void InitializeControls()
		{
			var panel = new WUWq.GridDefinition();
			panel.iUWR(new[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			panel.bUWD(new[] { iU02.GridSize.VUWy });
			panel.pUWp(5d);
			var label = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true){Text = item.Label};
			textBox = new KUQl.PUQK{Width=160d};
			textBox.Text = item.Text;
			textBox.FUv8(new System.EventHandler(OnTextChanged));
			panel.WOFX(new XOFN.YOFg[] { label, textBox });
			Content = panel;
		}

		private void OnTextChanged(object sender, System.EventArgs e)
		{
			item.Text = textBox.Text;
		}

		/// <summary>
		/// item must be assigned before InitializeControls, which reads item.Label and item.Text.
		/// The constructor then hides the button bar, fixes the item's size at 270 by 52, and
		/// focuses the text box whenever the item is shown.
		/// </summary>
		public tN0P(xN0z source) : base(source)
		{
			item = (xN0z)TNUd();
			TNUd().EnsureButtonBar = false;
			uNUS(true);
			InitializeControls();
			item.FixedSize = new global::Geometry.Size2D(270d, 52d);
			item.Shown += new System.EventHandler(FocusTextBox);
		}

		private void FocusTextBox(object sender, System.EventArgs e)
		{
			textBox.Focus();
		}
	}
}
