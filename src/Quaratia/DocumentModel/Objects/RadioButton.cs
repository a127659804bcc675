/*
 * Defines a radio-button object on a page. It is a SelectionButton whose background is painted by
 * the current ControlPainter from its disabled flag and the border fill of its computed style, and
 * whose shape is an ellipse.
 */
using System;
using System.Text;
using Quaratia.DocumentModel.Expressions.Visitors;
using Quaratia.Framework;
using Quaratia.Framework.UI;
using Quaratia.Interaction;
using Quaratia.Interaction.Actions;
using Quaratia.Interaction.Conditions;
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
		public RadioButton(Page page, Guid id) : base(page, id)
		{
		}

		public override string TypeName => Localized.GetString("RadioInputControl");

		private string radioGroup;
		/// <summary>
		/// The setter stores the group name exactly as given, with no validation, so null or empty
		/// values are kept as they are.
		/// </summary>
		public string RadioGroup
		{
			get => radioGroup;
			set
			{
				radioGroup = value;
			}
		}

		protected override void DrawBackground(Renderer renderer, Point point)
		{
			ControlPainter.Current.DrawRadioButton(renderer, point, Disabled, GetComputedStyle().BorderFill);
		}

		protected override Shape GetShapeType() => Shape.Ellipse;
	}
}
