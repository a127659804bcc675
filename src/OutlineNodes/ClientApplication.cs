/*
 * Defines three types: an outline node bound to a state object whose diagram it watches, a text
 * range that carries a tag, and an immutable spelling error record. The node keeps handlers
 * attached to its state's diagram and removes them whenever the state changes or the node is
 * disposed. When the diagram or its objects change, the handlers call nCS().aLXb(). Slot indexes
 * map to Edit, Duplicate or Trash modifiers, and the same mapping drives drawing, clicking and
 * tooltips.
 */
using System;
using AIVB;
using Quaratia.Client.SpellCheck;
using Quaratia.DocumentModel.Objects;
using B12G;
using C18p;
using cyM2;
using dLvA;
using Dra3;
using eI6b;
using eVaz;
using fAA5;
using fD0;
using grDX;
using gUig;
using HAA8;
using lLQ0;
using LVWU;
using nAMi;
using pA5n = global::Geometry.Rect;
using rVnT;
using SIc5;
using srlD;
using SyMy;
using T1Db;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace OutlineNodes
{
	public class PanelStateNode : rDe
	{
		private enum ModifierType
		{
			Empty,
			Edit,
			Duplicate,
			Trash
		}

		/// <summary>
		/// Set this only through State, so that handlers move from the old diagram to the new one.
		/// </summary>
		private KAAP state;

		private aVnH client;

		public ByMI StateObjectsDiagram => StateDiagram as ByMI;

		public syMJ StatePage => State as syMJ;

		public XAA4 StateDiagram => state?.Diagram;

		protected qraY Outline => (qraY)nCS();

		public override void ELZm()
		{
			Outline.Edit();
		}

		public KAAP State
		{
			get
			{
				return state;
			}
			set
			{
				// Handlers come off the previous diagram before the field is replaced; otherwise
				// the old diagram would keep calling this node.
				ByMI diagram = StateDiagram as ByMI;
				if (diagram != null)
				{
					diagram.zIR8(OnDiagramChanged);
					diagram.DiagramObjects.uyxz(OnDiagramObjectsChanged);
					diagram.DiagramObjects.xyrg(OnDiagramObjectsChanged);
					diagram.DiagramObjects.DyrV(OnDiagramObjectsMoved);
				}
				state = value;
				diagram = StateObjectsDiagram;
				if (diagram == null)
				{
					return;
				}
				// WLZG runs for any ByMI diagram. Handlers are attached only when the diagram
				// differs from the one Outline.Client.fLer() returns.
				bool isCurrentDiagram = Outline.Client.fLer().Equals(StateDiagram);
				WLZG(diagram.TypeName);
				if (isCurrentDiagram)
				{
					return;
				}
				diagram.UIR4(OnDiagramChanged);
				diagram.DiagramObjects.Tyxp(OnDiagramObjectsChanged);
				diagram.DiagramObjects.syrr(OnDiagramObjectsChanged);
				diagram.DiagramObjects.byrc(OnDiagramObjectsMoved);
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			// Setting State to null detaches every diagram handler, even after the base class has
			// disposed.
			State = null;
		}

		public override Guid XLZw()
		{
			// With no state this returns Guid.Empty instead of a package id.
			KAAP current = State;
			if (current != null)
			{
				return current.PackageId;
			}
			return Guid.Empty;
		}

		public DynamicPanel Panel => (DynamicPanel)PanelObject;

		public gAMb PanelObject => ((erl7)yLZt()).BrlP();

		public aVnH Client
		{
			get
			{
				return client;
			}
			set
			{
				client = value;
			}
		}

		public PanelStateNode()
		{
			DLvO.MTTr();
			YCO(true);
			qC6(1);
		}

		private void OnDiagramChanged(object sender, EventArgs e)
		{
			// The page is flagged through oyqI before the outline's aLXb runs.
			StatePage.oyqI = true;
			nCS().aLXb();
		}

		private void OnDiagramObjectsMoved(object sender, QuaratiaRP.Shapes.TooltipEventArgs<FI6j> e)
		{
			nCS().aLXb();
		}

		private void OnDiagramObjectsChanged(object sender, GVWy<FI6j> e)
		{
			nCS().aLXb();
		}

		public override void CLZn(string text)
		{
			gLZf(false);
			// Text that is empty after trimming goes to C123.u12S and never reaches tLXh. Example:
			// "  " is rejected.
			if (mVap.IsEmpty(text.Trim()))
			{
				C123.u12S(eIcP.DIVb);
				return;
			}
			nCS().tLXh(this, text);
		}

		private ModifierType GetModifierType(int index)
		{
			// When HrkJ() is false only slot 0 is used, as Duplicate. Index 2 then maps to Empty,
			// so nothing is drawn and the tooltip is empty. When HrkJ() is true, slots 0, 1 and 2
			// map to Edit, Duplicate and Trash.
			if (!Outline.HrkJ())
			{
				if (index == 0)
				{
					return ModifierType.Duplicate;
				}
				return ModifierType.Empty;
			}
			switch (index)
			{
			case 0:
				return ModifierType.Edit;
			case 1:
				return ModifierType.Duplicate;
			case 2:
				return ModifierType.Trash;
			default:
				return ModifierType.Empty;
			}
		}

		public override bool FLZj(int index, bool visible)
		{
			// A slot counts as shown only if the caller marks it visible and nLad() is true.
			if (!visible)
			{
				return false;
			}
			return nCS().nLad();
		}

		public override void hLZh(PAk1 graphics, int index, bool visible, int hotIndex)
		{
			if (!FLZj(index, visible))
			{
				return;
			}
			ModifierType modifierType = GetModifierType(index);
			// The icon is drawn highlighted when the hovered index maps to the same modifier. Each
			// modifier uses its own rectangle and offset.
			ModifierType hotModifierType = GetModifierType(hotIndex);
			switch (modifierType)
			{
			case ModifierType.Edit:
				yUir.Current.nUBl(graphics, new pA5n(0.0, 0.0, 13.0, 13.0), hotModifierType == modifierType, new dAPE(2.0, 2.0), false, false);
				break;
			case ModifierType.Duplicate:
				yUir.Current.yUBa(graphics, new pA5n(0.0, 2.0, 13.0, 13.0), hotModifierType == modifierType, new dAPE(2.0, 0.0), false, false);
				break;
			case ModifierType.Trash:
				yUir.Current.MUBk(graphics, new pA5n(0.0, 0.0, 13.0, 13.0), hotModifierType == modifierType, new dAPE(2.0, 1.0), false, false);
				break;
			}
		}

		public override void wLZo(int index, pA5n bounds)
		{
			qraY outline = Outline;
			// A read-only outline ignores clicks. Otherwise the node is passed to Cu9 when wZG
			// rejects its package id, and only then is a command run.
			if (outline.ReadOnly)
			{
				return;
			}
			if (!outline.wZG(XLZw()))
			{
				outline.Cu9(this);
			}
			switch (GetModifierType(index))
			{
			case ModifierType.Edit:
				// The command's Info.Value is set only when VMvM() on that command returns true.
				if (nCS().yKE.BMRs().VMvM())
				{
					nCS().yKE.BMRs().Info.Value = true;
				}
				break;
			case ModifierType.Duplicate:
				if (nCS().yKE.sMRL().VMvM())
				{
					nCS().yKE.sMRL().Info.Value = true;
				}
				break;
			case ModifierType.Trash:
				if (nCS().yKE.delete.VMvM())
				{
					nCS().yKE.delete.Info.Value = true;
				}
				break;
			}
		}

		public override string KLZZ(int index)
		{
			// Tooltips follow the same nLad() gate and slot mapping as drawing.
			if (!nCS().nLad())
			{
				return "";
			}
			switch (GetModifierType(index))
			{
			case ModifierType.Edit:
				return sIVi.UIVh(ELQe.ULf1(67382));
			case ModifierType.Duplicate:
				return sIVi.UIVh(ELQe.ULf1(67186));
			case ModifierType.Trash:
				return sIVi.UIVh(ELQe.ULf1(67416));
			default:
				return "";
			}
		}

		public override CompositeTextSpan RenderString
		{
			get
			{
				// The text span from the base class is recoloured with PanelUIColor.
				CompositeTextSpan renderString = base.RenderString;
				renderString.Color = yUir.zUBD().PanelUIColor;
				return renderString;
			}
		}
	}
}

namespace TextRanges
{
	[global::Reinforced.Typings.Attributes.TsInterface]
	public class TaggedTextRange : frDW
	{
		/// <summary>
		/// The tag is fixed at construction and exposed read-only alongside the base range's text,
		/// start and length.
		/// </summary>
		private readonly string tag;

		public TaggedTextRange(string tag, string text, int start, int length)
			: base(text, start, length)
		{
			DLvO.MTTr();
			this.tag = tag;
		}

		public string Tag => tag;
	}
}

namespace SpellChecking
{
	public class SpellingError
	{
		/// <summary>
		/// Every field is readonly, so an error keeps its type, position and word for its whole
		/// lifetime.
		/// </summary>
		private readonly SpellingErrorType errorType;

		private readonly int start;

		private readonly int length;

		private readonly string word;

		public SpellingErrorType ErrorType => errorType;

		public SpellingError(SpellingErrorType errorType, int start, int length, string word)
		{
			DLvO.MTTr();
			this.errorType = errorType;
			this.start = start;
			this.length = length;
			this.word = word;
		}

		public int Start => start;

		public int Length => length;

		public string Word => word;
	}
}
