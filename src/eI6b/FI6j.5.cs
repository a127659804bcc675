/*
 * Part of an abstract widget class. It builds shared brushes and a size once, routes three
 * interface members to the widget's own accessors, and finds, counts and creates notes whose
 * OwnerId equals the widget's Guid from bORZ. It returns a link action only for a click handler
 * with one unconditional case holding one action. A disposable scope sets sI2R for its lifetime.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;

namespace eI6b
{
	public abstract partial class FI6j : wORE.RORG, BIpd.yIpt, VIph.eIpm, YAA2.NAAJ
	{
		/// <summary>
		/// Holds five display flags plus a master reference id and Guid; the flags are readonly
		/// after construction, the two master fields are not.
		/// </summary>
		[DebuggerDisplay("Shadow:{_Shadow.ToLetter()}, Border:{_Border.ToLetter()}, Footnote:{_Footnote.ToLetter()}, Hidden:{_Hidden.ToLetter()}, Fixed:{_Fixed.ToLetter()}")]
		internal struct X1nk
		{
			public X1nk(bool shadow, bool border, bool footnote, bool hidden, bool fixedValue, string id, System.Guid masterGuid)
			{
				_Shadow = shadow;
				_Border = border;
				_Footnote = footnote;
				_Hidden = hidden;
				_Fixed = fixedValue;
				_MasterReferenceGID = id;
				_MasterGuid = masterGuid;
			}

			private readonly bool _Shadow;
			private readonly bool _Border;
			private readonly bool _Footnote;
			private readonly bool _Hidden;
			private readonly bool _Fixed;
			private string _MasterReferenceGID;
			private System.Guid _MasterGuid;
		}

		static FI6j()
		{
			TI28 = new global::Geometry.Size2D(14d, 14d);
			var color = gUig.yUir.zUBD().vUNZ();
			// The faded color is kept both as a raw value in EI2J and wrapped as brush sI22.
			EI2J = color.WithAlpha(25);
			sI22 = new oABs.ColorBrush(EI2J);
			color = KABK.fABu.OAtR();
			yI2p = new oABs.ColorBrush(color.WithAlpha(48));
			color = KABK.fABu.Edit;
			LI2z = new oABs.ColorBrush(color.WithAlpha(85));
			color = KABK.fABu.Edit;
			QIpx = new oABs.ColorBrush(color.WithAlpha(85));
			// Both event-type arrays start empty rather than null.
			kIpY = new IxEventType[0];
			PIp3 = new IxEventType[0];
		}

		cOam.GOad BIpd.yIpt.dLRx() => FORD();

		cOam.GOad VIph.eIpm.dLRx() => FORD();

		System.Guid YAA2.NAAJ.FL6b() => bORZ();

		/// <summary>
		/// Notes owned by this widget.
		/// </summary>
		public IEnumerable<mIKp.QIK2> wIJ2()
		{
			var diagram = OI4z();
			// With no diagram the result is an empty array instead of null; otherwise only notes
			// whose OwnerId matches this widget's Guid are kept.
			var notes = diagram == null ? null : eVaz.mVap.CVkx<mIKp.QIK2>(diagram.LLCS(), note => note.OwnerId == bORZ());
			return notes ?? new mIKp.QIK2[0];
		}

		/// <summary>
		/// Returns the link action of an unconditional OnClick with a single case and a single action, or null.
		/// </summary>
		public IxLinkAction fIJ8()
		{
			var handlers = QL6A();
			var cases = handlers == null ? null : eVaz.mVap.lVD1<IxCase>(handlers.RyVN(IxEventType.OnClick));
			// Exactly one case is required, so no handlers, no cases or two cases all give null.
			if (cases == null || eVaz.mVap.Count(cases) != 1) return null;

			var onlyCase = eVaz.mVap.First<IxCase>(cases);
			if (onlyCase.Condition != null) return null;

			var actions = QL6A().qyVU(onlyCase);
			if (eVaz.mVap.Count(actions) != 1) return null;

			IxAction theAction = eVaz.mVap.First<IxAction>(actions);

			var winAction = theAction as IxLinkWindowAction;
			var frameAction = theAction as IxLinkFrameAction;

			// A frame action counts only when it does not target a child frame, and a window
			// action only when its single-basic-link flag is set; any other action type gives
			// null.
			if (frameAction != null && !frameAction.IsChildFrame)
				return frameAction;

			if (winAction != null && winAction.hasSingleBasicLinkInOnClick)
				return winAction;

			return null;
		}

		public virtual bool CL69()
		{
			return false;
		}

		public bool CL6H()
		{
			var diagram = OI4z();
			var baseDiagram = diagram == null ? null : diagram.BaseDiagram;
			// Without a base diagram this returns false even if owned notes exist.
			if (baseDiagram == null)
				return false;

			return eVaz.mVap.AV7e<mIKp.QIK2>(OI4z().LLCS(), note => note.OwnerId == bORZ());
		}

		public List<mIKp.QIK2> SIJz()
		{
			var diagram = OI4z();
			var notes = diagram == null ? null : diagram.oIC5(this);
			// A null note list from the diagram becomes a new empty list.
			return notes ?? new List<mIKp.QIK2>();
		}

		public bool FL6T() => CL6H();

		public mIKp.QIK2 cL6j()
		{
			var b = new mIKp.QIK2(FORD());
			// Stamping the owner Guid is what lets wIJ2 and CL6H find this note later; unlike
			// those methods, OI4z is not null-checked here.
			b.OwnerId = bORZ();
			b.vIlO(lLQ0.ELQe.ULf1(51804));
			OI4z().MICk(b);
			return b;
		}

		public class k1nl : IDisposable
		{
			private readonly FI6j control;

			/// <summary>
			/// Dispose resets sI2R to the fixed default, not to the value held before; after new
			/// k1nl(w, 5) is disposed, sI2R is -3.702276E+07.
			/// </summary>
			public k1nl(FI6j owner, double value = -3.702276E+07)
			{
				control = owner;
				control.sI2R = value;
			}

			public void Dispose()
			{
				control.sI2R = -3.702276E+07;
			}
		}
	}
}
