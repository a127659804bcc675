using System.Globalization;
using gxqi;
using Ix7j;
using Quaratia.Platform;
using vxqL = global::Geometry.Vector2D;

namespace lMo
{
	public partial class IMY
	{
		/// <summary>
		/// Floating label that shows the corner radius above the shape while a corner radius handle
		/// (PWD) is hovered or dragged. All handles share the one label held in interaction.
		/// </summary>
		public class eWW : LSO.Zone
		{
			private readonly UKd.SKx.TooltipLabel label = new UKd.SKx.TooltipLabel();

			public eWW(PM6.RMZ editor) : base(editor)
			{
				Visible = false;
				// A fixed high order keeps the label above the other handles.
				SetOrder(100);
			}

			/// <summary>
			/// Shows the radius and places the label 25 screen units above the top centre of the
			/// bounds, with 7 units of padding on each side of the text. Sizes are divided by the
			/// zoom so the label keeps its screen size. The label's caption before the value is a
			/// hidden string of this build and is not shown here.
			/// </summary>
			public void SetCornerRadius(Qxqy bounds, double cornerRadius)
			{
				double scale = 1d / Editor.BMAA();
				label.Set(cornerRadius.ToString(CultureInfo.CurrentCulture));
				vxqL topMiddle = bounds[Position.Top] - new vxqL(0d, 25d * scale);
				SetRectangle(new Qxqy(topMiddle - new vxqL((label.yyjV / 2d + 7d) * scale, 0d), (label.yyjV + 14d) * scale, 20d * scale));
			}

			public override void Render(jx7C renderer)
			{
				Qxqy bounds = GetDeviceRect(renderer).MWMV(0);
				using (exQj.dxQC.fm6d(renderer, default(vxqL)))
				{
					Themes.ColorTheme colors = norratra.HtN.avcn();
					renderer.tCym(new bxAi.MxAy(colors.TooltipBackgroundColor), bounds);
					renderer.JCyH(new global::Strokes.StrokePen(colors.PrimaryBorderColor, 1d), bounds);
					pxAF.gxAJ font = new pxAF.gxAJ(AppRuntime.AppHost.Assets.Evcr(), 9d);
					// The text starts 7 right and 3 below the corner, leaving 4 in height for the border.
					renderer.fCxL(label.Text, font, new bxAi.MxAy(colors.TooltipTextColor), new Qxqy(bounds.X + 7d, bounds.Y + 3d, label.yyjV, bounds.Height - 4d), bxAt.VxAv.Default);
				}
			}
		}
	}
}
