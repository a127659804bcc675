/*
 * Builds a caption row above a text box in a grid and keeps resultText equal to the box text,
 * which zMQv returns. AMQT replaces the box text with the entries list, each entry followed by the
 * same separator, then focuses the box with the caret at the end.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ibA
{
	public class abH : H4h.k4c
	{
		//Instance fields
		private global::MelsaVan.Models.Grid.GridTrackSizeList layout;

		private V0H.TextLabel captionLabel;

		private W0C.d0T textBox;
		private readonly List<object> entries;
		private string resultText;

		private void BuildLayout()
		{
			global::MelsaVan.Models.Grid.GridTrackSizeList panel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			// The first track fits its content and the second takes the remaining proportion.
			panel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			panel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			panel.eshP(5d);
			layout = panel;

			VnM.jni captionRow = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
			captionRow.zsCZ(5d);

			V0H.TextLabel label = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			label.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(92294));
			label.Qs8T(true);
			captionLabel = label;

			W0C.d0T box = new W0C.d0T();
			box.SvAJ(false);
			box.hs7F(Quaratia.Platform.BorderStyle.FixedSingle);
			box.mvAK(true);
			textBox = box;

			captionRow.AddControl(captionLabel, true);
			layout.AddControls(new GnV.JnP[]
			{
				captionRow,
				textBox
			});
			Content = layout;
		}

		//EVENT HANDLERS
		private void AMQT(object sender, EventArgs e)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (object current in this.entries)
			{
				// String concatenation turns each entry into text through ToString, with a null
				// entry becoming empty; entries a and b give a, separator, b, separator, so the
				// text always ends with a separator when the list is not empty.
				stringBuilder.Append(current + wxDc.FxDB.bJku(2700));
			}
			this.textBox.Text = stringBuilder.ToString();
			this.textBox.Focus();
			// A zero-length selection starting at Text.Length leaves the caret after the last
			// character.
			this.textBox.Select(this.textBox.Text.Length, 0);
		}

		private void OnTextChanged(object sender, h2J.VariableEventArgs e)
		{
			this.SetResultText(this.textBox.Text);
		}

		public override GnV.JnP FocusTarget()
		{
			return this.textBox.FocusTarget();
		}

		public string zMQv()
		{
			return this.resultText;
		}

		private void SetResultText(string text)
		{
			this.resultText = text;
		}
	}
}
