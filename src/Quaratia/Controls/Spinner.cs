/*
 * Draws an animated arc around the control's centre while running. Each timer tick requests a
 * repaint and advances the angle, and OnPaint draws only between Start and Stop. The arc's
 * direction flips on each full turn, and its colour cycles through three shades every two turns.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace Quaratia.Controls
{
	public class Spinner : CrossPlatformControl
	{
		static readonly List<PlatformColor> Colors;

		static readonly double AngleStep;

		private bool isRunning;

		private double angle;

		private int colorIndex;

		private bool isSecondPass;

		private Timer? timer;

		static Spinner()
		{
			// A low-resolution timer gets larger steps, giving 36 ticks per turn instead of 72.
			AngleStep = TimerFactory.IsLowResolution() ? 10 : 5;
			List<PlatformColor> colors = new List<PlatformColor>();
			colors.Add(PlatformColor.Primary());
			colors.Add(PlatformColor.Secondary());
			colors.Add(PlatformColor.Tertiary());
			Colors = colors;
		}

		public Spinner()
		{
			timer = TimerFactory.Create(5, true, new EventHandler(OnTimerTick), "spinner", false);
		}

		public double Radius
		{
			get
			{
				// Leaves a one-unit margin, and the setter inverts it: a Radius of 10 gives a size
				// of 22, which reads back as 10.
				return Height / 2.0 - 1;
			}
			set
			{
				Size = new Size2D((value + 1) * 2, (value + 1) * 2);
			}
		}

		public void Start()
		{
            isRunning = true;
			timer.Start();
		}

		public void Stop()
		{
            isRunning = false;
			timer.Stop();
		}

		private void OnTimerTick(Object sender, EventArgs e)
		{
			Invalidate(false, false);
			angle = (angle + AngleStep) % 360;
			// This is reached exactly only because both steps divide 360 evenly.
			if (angle == 0)
			{
				if (isSecondPass)
				{
                    // The colour advances only when a second pass ends, so each colour lasts two
                    // turns.
                    colorIndex = (colorIndex + 1) % 3;
				}

				isSecondPass = !isSecondPass;
			}
		}

		public override void OnPaint(Graphics graphics)
		{
			base.OnPaint(graphics);
			if (!isRunning)
			{
				return;
			}

			DrawArc(graphics.GetContext());
		}

		private void DrawArc(Quaratia.Rendering.IContext context)
		{
			Point2D center = GetBounds().Center;

			// The start moves at twice the rate of the end, so the gap between them equals the
			// angle.
			Point2D start = PointOnCircle(center, (Radius), angle * 2 + 270);
			Point2D end = PointOnCircle(center, (Radius), angle + 270);
			// At angle 0 both points sit at 270 degrees, and moving the end back one degree keeps
			// them apart.
			if (isSecondPass && angle == 0)
			{
				end = PointOnCircle(center, (Radius), angle + 269);
			}

			Quaratia.Rendering.LineStroke stroke = new Quaratia.Rendering.LineStroke(2, Quaratia.Platform.BoxModel.BorderBox);
			stroke.AddSegment(new Quaratia.Rendering.ArcSegment(start, end, center, Radius, !isSecondPass));
			// Nothing is drawn at the start of a first pass.
			if (!isSecondPass && angle == 0)
			{
				return;
			}

			context.DrawPath(new Quaratia.Rendering.SolidFill(Colors[colorIndex], 2), stroke);
		}

		private static Point2D PointOnCircle(Point2D center, double radius, double degrees)
		{
            double radians = degrees * (System.Math.PI/180);
            double y = center.Y + radius * System.Math.Sin(radians);
			return (Point2D)(center.X + radius * System.Math.Cos(radians), y);
		}

		public override void Dispose()
		{
			if (timer != null)
			{
                timer.Stop();
                timer.Tick -= OnTimerTick;
                timer.Dispose();
			}

			timer = null;
			base.Dispose();
		}
	}
}
