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
	/// InlineLink is the link or any other style in a rich text panel.
	/// </summary>
	public class InlineLink : DiagramObject, IHasText
	{
		/// <summary>One bound per text run the link covers, relative to the owning object.</summary>
		public List<SxqS.SxqM> Bounds;

		public InlineLink(gzw.qzn context) : this(context, Guid.NewGuid())
		{
		}

		public InlineLink(gzw.qzn context, Guid id)
			: base(context, id)
		{
			// Starts with one empty bound so SizingRect, Rect and Size can index element 0 before
			// the first layout update.
			Bounds = new List<SxqS.SxqM>() { new SxqS.SxqM(gxqi.Qxqy.rWyH, 0d) };
		}

		/// <summary>
		/// This should be overridden in the derived classes to return the name of the type, such as 'Shape' or 'Label'.
		/// This is for providing a name for error messages.
		/// </summary>
		public override string TypeName
		{
			get { return Strings.MenuItems.Hyperlink; }
		}

		public override Capabilities Capabilities
		{
			get
			{
				return Capabilities.FontFamily | Capabilities.FontSize | Capabilities.Bold | Capabilities.Italic | Capabilities.Underline | Capabilities.ListInfo | Capabilities.FontFill | Capabilities.StyleName | Capabilities.MouseOver | Capabilities.MouseDown | Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.Strikethrough;
			}
		}

		/// <summary>
		/// Subclasses use this to determine what events are supported.
		/// </summary>
		public override IEnumerable<IxEventType> SupportedIxEventTypes
		{
			get { return _supportedIxEventTypes; }
		}

		private static readonly IxEventType[] _supportedIxEventTypes = { IxEventType.OnClick, IxEventType.OnMouseOver, IxEventType.OnMouseOut, IxEventType.OnFocus, IxEventType.OnLostFocus };

		protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes
		{
			get { return _primaryInteractionEventTypes; }
		}

		private static readonly IxEventType[] _primaryInteractionEventTypes = { IxEventType.OnClick, IxEventType.OnMouseOver, IxEventType.OnMouseOut };

		public void UpdateStructuredLocation(IEnumerable<gxqi.Qxqy> points, double rotation)
		{
			// Each text-run rectangle is shifted by the panel location and rotated about the
			// center of the normalized owner rect. One rectangle per run, so a link that wraps
			// over several lines keeps several bounds.
			Bounds = points.Select(rect => { var newRect = rect + ContainingPanel.Location; var owner = ContainingObject.Rect.Normalized(); return new SxqS.SxqM(newRect, owner.Center, rotation); }).ToList();
		}

		protected override IEnumerable<nxqb.IPointQuad> EnclosingRectsInternal(bool ignoreFlipX, bool ignoreFlipY, bool isParentScalableVectorLayer, bool isBeingDragged, bool ignoreVisibility)
		{
			var ownerRect = ContainingObject.LocationInDiagram;
			// Stored bounds are relative to the owner, so they are offset by the owner's diagram
			// location here.
			return from l in Bounds select l + ownerRect;
		}

		public override nxqb.IPointQuad SizingRect
		{
			// Only the first bound is used for sizing, even when the link spans several runs.
			get { return Bounds[0]; }
		}

		public override gxqi.Qxqy Rect
		{
			get
			{
				return Bounds[0].RCh7();
			}
		}

		/// <summary>
		/// Location is fixed at zero; the real position lives in the bounds and is added in
		/// LocationInDiagram.
		/// </summary>
		public override global::Geometry.Vector2D Location { get { return global::Geometry.Vector2D.Zero; } }

		public override global::Quaratia.SizeD Size { get { return Bounds[0].Size; } }

		public override global::Geometry.Vector2D LocationInDiagram
		{
			get
			{
				return base.LocationInDiagram + Rect.Location;
			}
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

		private RichTextPanel _containingPanel;
		/// <summary>
		/// The containing RichTextPanel's container
		/// </summary>
		public RichTextObject ContainingObject
		{
			get { return _containingPanel?.RichTextParent; }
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
		private Y2a.I2u GetFilteredString(Y2a.I2u str)
		{
			// Throws InvalidOperationException when no range in the string resolves to this link.
			var range = str.iv42().First(r => r.Hyperlink.NvuA().Equals(this));
			return str.ev4b(range.Start, range.Length);
		}

		/// <summary>
		/// The text inside of the Link.
		/// </summary>
		public override string Text
		{
			get
			{
				return AttributedString.Text;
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

		internal void EditMasterAttrString(Y2a.I2u str)
		{
			ApplyStyleUpdate(new TextStyleUpdate(GetFilteredString(str), "text").WithResolver(GetStyleResolver()));
		}

		internal override IEnumerable<HxxX.lxxp> InternalDefaultChain()
		{
			// Own style first, then the type style, then the owner's chain, so nearer styles take
			// precedence.
			yield return MyStyle;
			yield return StyleSheet.GetTypeStyle(ActualTypeName, false);
			var owner = ContainingObject;
			if (owner != null)
			{
				foreach (var style in owner.InternalDefaultChain())
					yield return style;
			}
		}

		internal override IEnumerable<HxxX.lxxp> InternalFullAxChain(Jm8.Pma view)
		{
			// For views, the view styles come before the own style and the type style comes last,
			// after the owner's chain.
			foreach (var style in GetViewStyles(view))
				yield return style;
			yield return MyStyle;
			var owner = ContainingObject;
			if (owner != null)
			{
				foreach (var style in owner.InternalFullAxChain(view))
					yield return style;
			}
			yield return StyleSheet.jm1M(StyleTypeName, false);
		}

		public override bool SettingStateStyle
		{
			get { return ContainingObject.SettingStateStyle; }
		}

		private bool _addChildChain = false;
		public bool AddChildChain
		{
			get { return _addChildChain; }
			set
			{
				if (_addChildChain != value)
				{
					_addChildChain = value;
				}
			}
		}
		public override void SetStateStyle(IxStyleState state, bool forSelection = true, bool justAdd = false)
		{
			// AddChildChain keeps its current value only while the owner's SetStateStyle runs and
			// is restored on dispose; the owner may call back into BeginChangesInternal.
			using (RUk.lUN.kTWc(setTemp => { AddChildChain = setTemp; }, AddChildChain))
				ContainingObject.SetStateStyle(state, forSelection, justAdd);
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
	}
}
