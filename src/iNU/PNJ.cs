/*
 * Base layout that puts a painted background, wrapped in a centered host, beside a content
 * element. Host events are passed on: QFv5 to JFvA, and pFvQ to zFvX followed by the content's own
 * zFvX. On mouse enter or PFvW while yYLP() holds, DFvH forwards to the content and applies the
 * two stored transforms to the shape if it is an orK9.drKR. zFvX clears these transforms again.
 */
using System;
using Quaratia.Platform;

namespace iNU
{
	public abstract class PNJ : GridDefinitions.GridDefinition
	{
		/// <summary>
		/// Derived classes cast this to their concrete type; it is assigned before WFvV runs.
		/// </summary>
		protected Qw3.kwG emX;

		private readonly sO9.UIBase contentHost;

		private readonly Qw3.kwG background;

		private readonly BrbP.Jrb4 shape;

		private Func<Rendering.Stroke, Rendering.Stroke> primaryTransform;

		private Func<PrKP.xrK4, PrKP.xrK4> secondaryTransform;

		/// <summary>
		/// Called from the constructor before any derived constructor body, so overrides see only
		/// base fields.
		/// </summary>
		protected abstract void WFvV();

		protected PNJ(BrbP.Jrb4 shape, Qw3.kwG content, double initialValue)
		{
			Lraj.eraw.uYtZJ6();
			emX = content;
			this.shape = shape;
			Qw3.kwG backgroundElement = new Qw3.kwG();
			// The background takes the shape's size.
			backgroundElement.LYL7(shape.Size);
			background = backgroundElement;
			background.SYhT(new EventHandler<N7s.v7P>(OnBackgroundPaint));
			sO9.UIBase host = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(NrVy.prKz));
			host.VerticalAlignment = LayoutAlignment.Center;
			host.HorizontalAlignment = LayoutAlignment.Fit;
			host.Content = background;
			contentHost = host;
			// Runs once contentHost exists but before handlers are attached and children are
			// added.
			WFvV();
			tYj7(initialValue);
			contentHost.eYmH(new EventHandler<P57.H55>(QFv5));
			contentHost.qYo7(new EventHandler(pFvQ));
			// Host goes first and content second in the child array.
			LYU6(new Qw3.kwG[] { contentHost, emX });
		}

		protected virtual void QFv5(object sender, P57.H55 e)
		{
			JFvA(e);
		}

		protected virtual void pFvQ(object sender, EventArgs e)
		{
			zFvX(e);
			emX.zFvX(e);
		}

		public NrVy.prKz Cmh()
		{
			return emX.dYLO();
		}

		public void qmo(NrVy.prKz value)
		{
			emX.PYL2(value);
		}

		protected NrVy.prKz Kmf()
		{
			return contentHost.Padding;
		}

		protected void qmT(NrVy.prKz value)
		{
			contentHost.Padding = value;
		}

		protected xrnm.wrnp LmP()
		{
			return shape.Size;
		}

		public override void OnMouseEnter(K7T.C7v e)
		{
			base.OnMouseEnter(e);
			if (yYLP())
			{
				DFvH(e);
			}
		}

		public override void PFvW(K7T.C7v e)
		{
			base.PFvW(e);
			if (yYLP())
			{
				DFvH(e);
			}
		}

		protected virtual void DFvH(K7T.C7v e)
		{
			emX.OnMouseEnter(e);
			emX.WYUT(false, false);
			ApplyTransforms();
		}

		public override void zFvX(EventArgs e)
		{
			base.zFvX(e);
			ClearTransforms();
		}

		public override srkn.frkx Cursor
		{
			get
			{
				return base.Cursor;
			}
			set
			{
				base.Cursor = value;
				emX.Cursor = value;
				background.Cursor = value;
				contentHost.Cursor = value;
			}
		}

		private void ApplyTransforms()
		{
			// Only orK9.drKR shapes take transforms; for any other shape, nothing is applied and
			// the background gets no WYUT call.
			if (GetTransformableShape() != null)
			{
				GetTransformableShape().HnM1(ImD());
				GetTransformableShape().tnMR(Uma());
				background.WYUT(false, false);
			}
		}

		private void ClearTransforms()
		{
			if (GetTransformableShape() != null)
			{
				// Null for both removes the transforms set in ApplyTransforms.
				GetTransformableShape().HnM1(null);
				GetTransformableShape().tnMR(null);
				background.WYUT(false, false);
			}
		}

		private orK9.drKR GetTransformableShape()
		{
			return shape as orK9.drKR;
		}

		public Func<Rendering.Stroke, Rendering.Stroke> Uma()
		{
			return primaryTransform;
		}

		public void AmH(Func<Rendering.Stroke, Rendering.Stroke> transform)
		{
			primaryTransform = transform;
		}

		public Func<PrKP.xrK4, PrKP.xrK4> ImD()
		{
			return secondaryTransform;
		}

		public void Hmp(Func<PrKP.xrK4, PrKP.xrK4> transform)
		{
			secondaryTransform = transform;
		}

		private void OnBackgroundPaint(object sender, N7s.v7P e)
		{
			lrbk.FrbA graphics = e.OqSN();
			ButtonRenderState buttonRenderState = ButtonRenderState.Normal;
			// The disabled flag follows the content's yYLP(), not this control's.
			if (!emX.yYLP())
			{
				buttonRenderState |= ButtonRenderState.Disabled;
			}
			hOX.TOf.XqMF(graphics, shape, background.CYQ8(), buttonRenderState);
		}
	}
}
