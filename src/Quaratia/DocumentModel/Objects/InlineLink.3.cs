using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Quaratia.DocumentModel.Objects
{
	/// <summary>
	/// The members of InlineLink that wait on pieces build C's model lacks: the old style chain
	/// API (StyleChain, ChildStyleChain, WithChildChain, GetStyleResolver,
	/// ApplyStyleUpdate/TextStyleUpdate, the base BeginChangesInternal, PropertySet with
	/// ChangeMyStyle, StyleChangeSet with ClearStyle), RichTextPanel's BeginStyleChange and
	/// IsSyncingStyle, and the mask painting (MaskRenderContext, MaskPainter,
	/// FrameObject.MaskBrush); out of build until those exist.
	/// </summary>
	public partial class InlineLink
	{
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
				using (Disposables.DisposableAction.Guard(setTemp => panel.IsSyncingStyle = setTemp, panel.IsSyncingStyle))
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
	}
}
