using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Runtime.CompilerServices;
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Quaratia.DocumentModel.Objects
{
	/// <summary>
	/// The members of InlineLink that wait on pieces the tree lacks (Qxqy.Normalized, the style
	/// chain API: AddChildChainInternal, StyleChain, ChildStyleChain, WithChildChain,
	/// GetStyleResolver, ApplyStyleUpdate/TextStyleUpdate, BeginChangesInternal, PropertySet,
	/// StyleChangeSet, ChangeMyStyle/ClearStyle; RichTextPanel's UpdateRange, BeginStyleChange
	/// and IsSyncingStyle; MaskRenderContext, MaskPainter, FrameObject); out of build until those
	/// exist.
	/// </summary>
	public partial class InlineLink
	{
		public void UpdateStructuredLocation(IEnumerable<gxqi.Qxqy> points, double rotation)
		{
			// Each text-run rectangle is shifted by the panel location and rotated about the
			// center of the normalized owner rect. One rectangle per run, so a link that wraps
			// over several lines keeps several bounds.
			Bounds = points.Select(rect => { var newRect = rect + ContainingPanel.Location; var owner = ContainingObject.Rect.Normalized(); return new SxqS.SxqM(newRect, owner.Center, rotation); }).ToList();
		}

		/// <summary>
		/// Used to allow the link to move around freely within the rich text panel.
		/// </summary>
		public RichTextPanel ContainingPanel
		{
			get { return _containingPanel; }
			set
			{
				_containingPanel = value;
				// The style chain is rebuilt on every assignment, null included, because
				// ContainingObject and so the inherited styles depend on the panel.
				AddChildChainInternal(InternalDefaultChain());
				if (ContainingPanel != null)
				{
					// Runs only once the panel is set, since Range looks up this link in the
					// panel's ranges.
					ContainingPanel.UpdateRange(Range.Hyperlink);
				}
			}
		}

		internal void EditMasterAttrString(Y2a.I2u str)
		{
			ApplyStyleUpdate(new TextStyleUpdate(GetFilteredString(str), "text").WithResolver(GetStyleResolver()));
		}

		public override void BeginChangesInternal(IxStyleState state)
		{
			if (global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.Normal(state))
			{
				// An overridden link gets a cleared resolver in the normal state instead of a
				// rebuilt chain.
				if (Overridden)
				{
					GetStyleResolver().Clear();
				}
				else
				{
					AddChildChainInternal(InternalDefaultChain());
				}
			}
			else
			{
				StyleChain<HxxX.lxxp> chain = ContainingObject.WithChildChain(state);
				if (AddChildChain)
				{
					// When AddChildChain is set, the link's own state chain is placed ahead of the
					// owner's.
					chain = new StyleChain<HxxX.lxxp>(WithChildChain(state).Concat(chain));
				}
				if (Overridden)
				{
					GetStyleResolver().SetChain(chain);
				}
				else
				{
					var childChain = new ChildStyleChain(chain.Concat(InternalDefaultChain()));
					// The inherited count marks how many leading entries came from the owner,
					// before the link's type chain.
					childChain.SetInheritedCount(chain.Count);
					AddChildChainInternal(childChain);
				}
			}
		}

		protected override void ChangeMyStyle(PropertySet<Constants.PName> attrs, bool ignore = true)
		{
			if (ignore)
			{
				var panel = ContainingPanel;
				// The panel syncs its style into the attributed string with IsSyncingStyle held
				// true, and the flag is restored before the base change runs.
				panel.BeginStyleChange();
				using (RUk.lUN.kTWc(setTemp => panel.IsSyncingStyle = setTemp, panel.IsSyncingStyle))
				{
					panel.SyncStyleToAttrString(true);
				}
			}
			base.ChangeMyStyle(attrs, ignore);
		}

		public override void ClearStyle(StyleChangeSet<object> styler, bool undoable = false)
		{
			base.ClearStyle(styler, undoable);
			var obj = ContainingObject;
			if (obj == null)
				return;
			// Clearing style is passed on to the owner as well, and skipped when there is none.
			obj.ClearStyle(styler, undoable);
		}

		public override void DrawMask(MaskRenderContext context)
		{
			if (context.MaskHyperlinks)
			{
				foreach (var bound in Bounds)
				{
					// Each bound is filled on its own, so a wrapped link masks every line it
					// covers.
					MaskPainter.FillShape(bound, context.GetGraphics(), FrameObject.MaskBrush, 1d);
				}
			}
		}

		/// <summary>
		/// Gets the AttributedString from containingPanel with the link's range.
		/// </summary>
		public override Y2a.I2u AttributedString
		{
			get
			{
				return GetFilteredString(ContainingPanel.AttributedString);
			}
		}

		public m2H.q2d Range
		{
			get
			{
				try
				{
					// The lookup uses BaseAttrString, while the failure message is built from
					// AttributedString.
					return ContainingPanel.BaseAttrString.iv42().First(r => r.Hyperlink.NvuA().Equals(this));
				}
				catch (InvalidOperationException ex)
				{
					// The rethrown message carries the panel text, every bound and every range so
					// that a link that lost its range can be diagnosed.
					var str = ContainingPanel.AttributedString;
					string message = str.ToString();
					message += " | ";
					message = Bounds.Aggregate(message, (cur, bound) => cur + bound + ", ");
					message += " | ";
					var ranges = str.iv42().ToList();
					message += ranges.Aggregate($"Ranges: {ranges.Count()}: ", (cur, r) => cur + string.Format(" [Start: {0}, Length: {1}, Hyperlink: {2}", r.Start, r.Length, r.Hyperlink) + ", Sizes: " + Bounds.Aggregate("", (sizes, bound) => sizes + bound + ", ") + "], ");
					throw new Exception(message, ex);
				}
			}
		}
	}
}
