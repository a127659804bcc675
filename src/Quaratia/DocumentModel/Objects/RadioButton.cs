/*
 * Defines a selection button drawn as an ellipse. Its selection mark is painted through the shared
 * renderer's DrawRadioButton, which is given the Disabled state and a border fill. It also carries
 * a radio group name.
 */
using System;
using System.Text;
using Quaratia.Interaction;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Util;
using Point = System.Drawing.Point;
using SizeF = System.Drawing.SizeF;
using Color = System.Drawing.Color;
using Rectangle = System.Drawing.Rectangle;

namespace Quaratia.DocumentModel.Objects
{
	public class RadioButton : SelectionButton
	{
		public RadioButton(gzw.qzn document, Guid id) : base(document, id)
		{
		}

		public override string TypeName => global::Quaratia.Localization.Localizer.Translate("RadioInputControl");

		private string radioGroup;
		public string RadioGroup
		{
			get => radioGroup;
			set
			{
				// Any value, null included, is stored as given, and nothing here links buttons
				// that share a group.
				radioGroup = value;
			}
		}

		protected override void PaintSelectionMark(Ix7j.jx7C graphics, gxqi.Qxqy buttonRect)
		{
			// On C's renderer HtN, as Checkbox (ControlPainter is a left-out readable copy of it).
			norratra.HtN.Current.DrawRadioButton(graphics, buttonRect, Disabled, r00O().BorderFill);
		}

		protected override Shape GetButtonShape() => Shape.Ellipse;
	}
}
