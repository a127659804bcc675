/*
 * Represents an interaction case as a tree row. Setting IxCase moves the CaseChanged subscription,
 * and each change asks the tree to refresh this row by its id. A row counts as a header when it
 * has no case or map, or when its case is empty under the condition in GetIsHeader; header rows
 * have no text, zero height and a hidden view. Row height comes from the live FhH view when one
 * exists, otherwise from t7Re, which E7R7 fills and OnMeasureInvalidated clears.
 */
using System;
using System.Runtime.CompilerServices;
using bV0;
using irxv;
using Mkh;
using NkX;
using P5x;
using ph6;
using XrKJ;
using xrnm;

namespace hhU
{
	public class DhJ : Ykd<gkk>
	{
		private Quaratia.DocumentModel.Interaction.IxCase _case;

		private FhH _caseView;

		private bool _editing;

		public double? t7Re;

		[SpecialName]
		public WrKo o7RO()
		{
			if (!GetIsHeader())
			{
				return IxCase.MyColor;
			}
			return Quaratia.DocumentModel.Interaction.IxCase.DefaultDisplayColor;
		}

		public Quaratia.DocumentModel.Interaction.IxCase IxCase
		{
			get
			{
				return _case;
			}
			set
			{
				// Returning on the same case avoids a second subscription; the old case is
				// unhooked before the new one is hooked, so only the current case reaches
				// OnCaseChanged.
				if (_case == value)
				{
					return;
				}
				if (_case != null)
				{
					_case.CaseChanged -= OnCaseChanged;
				}
				_case = value;
				if (_case != null)
				{
					_case.CaseChanged += OnCaseChanged;
				}
			}
		}

		private void OnCaseChanged(object sender, EventArgs e)
		{
			GetTree().zTO(GetId());
		}

		public override void Dispose()
		{
			GetTree().GYhS(OnMeasureInvalidated);
			base.Dispose();
			// Assigning null through the property unhooks CaseChanged from the last case.
			IxCase = null;
		}

		public override int Indent => 1;

		public override string Text
		{
			get
			{
				if (GetIsHeader())
				{
					return "";
				}
				if (IxCase.IsEmpty)
				{
					return Quaratia.DocumentModel.Interaction.IxCase.EMPTY_CASE_TEXT;
				}
				string description = IxCase.Description;
				if (description != null)
				{
					return description;
				}
				return "";
			}
		}

		[SpecialName]
		public override string gFmJ()
		{
			return fraD.xraI.qESJ(92794);
		}

		[SpecialName]
		public override void IFmB(string a)
		{
			base.IFmB(a);
		}

		public override OwnedItem CreateAccessor()
		{
			// A missing view, or one for which CYQ4 is true, is replaced; otherwise the existing
			// view is kept and oFml is called on it.
			if (_caseView == null || _caseView.CYQ4())
			{
				_caseView = new FhH(this);
			}
			else
			{
				_caseView.oFml();
			}
			_caseView.Visible = !GetIsHeader();
			return _caseView;
		}

		public override void qFmr()
		{
			if (X7nb())
			{
				T7np().F7ge(IxCase, true);
				return;
			}
			base.qFmr();
		}

		public override void CommitEdit(string a)
		{
			SetIsRenaming(a: false);
			GetTree().RFdr(this, a);
		}

		[SpecialName]
		public override bool fFmN()
		{
			return _editing;
		}

		[SpecialName]
		public override void SetIsRenaming(bool a)
		{
			if (_editing == a)
			{
				return;
			}
			_editing = a;
			// Only entering rename mode on a non-header row hides the view's z7R9 element.
			if (!_editing || GetIsHeader())
			{
				return;
			}
			if (_caseView != null && !_caseView.CYQ4())
			{
				_caseView.z7R9.Visible = false;
			}
		}

		[SpecialName]
		public override bool GetIsHeader()
		{
			// Without a case or map the row is a header; a non-empty case never is, and an empty
			// one is a header only while tguf on X7nX().pjU0() is at most 1.
			if (IxCase == null || IxCase.IxMap == null)
			{
				return true;
			}
			if (!IxCase.IsEmpty)
			{
				return false;
			}
			return X7nX().pjU0()
				.tguf() <= 1;
		}

		[SpecialName]
		public override bool nFwF()
		{
			if (!IsExpanded() || GetIsHeader() || IsInView())
			{
				return false;
			}
			return !X7nb();
		}

		[SpecialName]
		public override int GFwh()
		{
			if (nFwF())
			{
				return PAh.lAk.wjBy(this);
			}
			// When X7nb holds and the row is out of view, it reports 1.
			if (X7nb() && !IsInView())
			{
				return 1;
			}
			return 0;
		}

		[SpecialName]
		public override bool aFwY()
		{
			if (base.aFwY())
			{
				return true;
			}
			return X7nX().aFwY();
		}

		[SpecialName]
		public int Q7RY()
		{
			// Example: width 300 and k7cc 20 give 300 - 20 - 13 = 267.
			return (int)GetTree().Width - k7cc() - 13;
		}

		public override double GetRowHeight()
		{
			if (GetIsHeader())
			{
				return 0.0;
			}
			if (_caseView != null && !_caseView.CYQ4())
			{
				return _caseView.F7R3();
			}
			// The cached height is used only when no usable view exists.
			if (!t7Re.HasValue)
			{
				t7Re = E7R7();
			}
			return t7Re.Value;
		}

		private void OnMeasureInvalidated(object sender, EventArgs e)
		{
			t7Re = null;
		}

		public double E7R7()
		{
			// Example: l7cY 0 and a condition height of 31.4 give 23 + 31 + 2 = 56.
			int height = 23 + l7cY();
			t5b conditionText = IxCase.GetConditionAttributedString(true);
			if (conditionText == null)
			{
				return height;
			}
			wrnp textSize = conditionText.vq13(Q7RY(), Quaratia.Platform.RichTextServices.LineHeightOptions.Default);
			height += (int)global::MathUtilities.MathExtensions.Round(textSize.Height, 0, MidpointRounding.AwayFromZero) + 2;
			return height;
		}

		public srxh c7RG()
		{
			FhH caseView = (FhH)T7np().ufq(this);
			double bottom;
			if (caseView != null)
			{
				// The bottom offset is the view's Bottom minus GFwh, and 0 when no view is found.
				bottom = caseView.Bottom - GFwh();
			}
			else
			{
				bottom = 0.0;
			}
			return new srxh(0.0, bottom);
		}
	}
}
