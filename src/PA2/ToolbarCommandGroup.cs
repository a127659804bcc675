/*
 * Builds one text button per command passed in and places the buttons in a grid of three
 * auto-sized columns and one star row. A dictionary links each button to its command. A left click
 * sets that command's Info.Value to true. Refresh reapplies the ShowCommandLabels setting to every
 * button's text. Painting adds a 1 px theme border along the left edge.
 */
#nullable enable
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Transport;
using PaintEventArgs = global::N7s.v7P;
using Grid = global::MelsaVan.Models.Grid.GridTrackSizeList;
using Padding = global::Quaratia.Platform.Thickness;

namespace PA2
{
	/// <summary>
	/// A group of command buttons laid out in three columns and drawn with a border line
	/// </summary>
	public class ToolbarCommandGroup
		:
		CommandPanel
	{
		#region Private Properties    //======================================

		/// <summary>
		/// This map is the only link from a button back to its command, and both the click handler
		/// and Refresh use it.
		/// </summary>
		private Dictionary<TextButton, CommandHandler.Command> Buttons { get; set; } = new Dictionary<TextButton, CommandHandler.Command>();
		#endregion

		#region Constructors    //============================================

		/// <summary>
		/// With no commands, the grid is empty.
		/// </summary>
		public ToolbarCommandGroup(string name, bool isSecondary = false, params CommandHandler.Command[] commands)
			:
			base(name, name, true, isSecondary)
		{
			VerticalAlignment = LayoutAlignment.Fill;
			HorizontalAlignment = LayoutAlignment.Fit;
			Padding = new Padding(15, 0);

			foreach (CommandHandler.Command command in commands)
			{
				TextButton button = CreateCommandButton(command, Position.Left, true, true);
				button.TextSpacing = 7;
				// Labels appear only when ShowCommandLabels is set, otherwise the text is empty.
				// Refresh repeats this rule so that a later change to the setting takes effect.
				button.Text = EditorSettings.ShowCommandLabels ? command.Name : string.Empty;
				Buttons.Add(button, command);
				button.AddClickHandler(OnButtonClicked);
			}

			// Three Auto columns size to their buttons, and one Star row takes the full height,
			// which matches the Fill vertical alignment.
			Grid grid = new Grid(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto },
			                     new[] { GridSizing.GridSize.Star });
			grid.AddChildren(Buttons.Keys);
			Content = grid;
		}
		#endregion

		#region Overrides    //============================================

		public override void Refresh()
		{
			foreach (KeyValuePair<TextButton, CommandHandler.Command> pair in Buttons)
				pair.Key.Text = EditorSettings.ShowCommandLabels ? pair.Value.Name : string.Empty;
		}

		public override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			IteratorContext renderer = e.OqSN();
			ThemeColor borderColor = ButtonRenderer.GetTheme().PrimaryBorderColor;
			// Only the left edge is drawn, from the top-left to the bottom-left of Bounds.
			renderer.DrawLine(borderColor.ToPen(1), Bounds.TopLeft, Bounds.BottomLeft);
		}
		#endregion

		#region Private Methods    //========================================

		private void OnButtonClicked(object? sender, MouseEventArgs e)
		{
			if (!e.IsLeft)
				return;

			// The sender must be one of this group's buttons, because the cast and the dictionary
			// lookup throw for any other object.
			Buttons[(TextButton)sender!].Info.Value = true;
		}
		#endregion
	}
}
