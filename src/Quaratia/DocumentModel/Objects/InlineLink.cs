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
	public partial class InlineLink : DiagramObject, IHasText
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

		private RichTextPanel _containingPanel;
		/// <summary>
		/// The containing RichTextPanel's container
		/// </summary>
		public RichTextObject ContainingObject
		{
			get { return _containingPanel?.RichTextParent; }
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


		internal override IEnumerable<HxxX.lxxp> InternalDefaultChain()
		{
			// Own style first, then the type style, then the owner's chain, so nearer styles take
			// precedence.
			yield return MyStyle;
			yield return StyleSheet.jm1M(ActualTypeName, false);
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
			foreach (var style in GetViewRules(view))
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
			using (Disposables.DisposableAction.Guard(setTemp => { AddChildChain = setTemp; }, AddChildChain))
				ContainingObject.SetStateStyle(state, forSelection, justAdd);
		}
	}
}
