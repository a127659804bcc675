/*
 * Stores the settings of one widget move step and turns them into display text and boundary
 * expressions. GetText, Describe and GetInfoText all start from GetMoveText, which picks text by
 * MoveType. FormatDescription then adds the easing, the duration and the drag-boundary text.
 * BoundaryCondition is split into terms, each read as a BinaryExpr with a direction literal on its
 * left. GetBoundaryExpressions fills BoundaryVars from those terms, and BoundaryStoScope only
 * reads BoundaryVars, so it stays null until GetBoundaryExpressions has added variables.
 */
using Variables;
using dLvA;
using eLxi;
using eqzj;
using hLrm;
using nLx6;
using SLxn;
using aLrA;
using EVXj;
using lLQ0;
using lyIT;
using dAPE = global::Geometry.Vector2D;
using Quaratia.DocumentModel.Expressions;
using Quaratia.StringFunctionsParser;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using Type = Quaratia.StringFunctionsParser.Type;

namespace Quaratia.DocumentModel.Interaction
{
	/// <summary>
	/// Describes a widget move step: target values, move kind, easing and optional drag bounds;
	/// each setter except MoveType calls RaiseInfoChanged even when the value is unchanged.
	/// </summary>
	public class MoveWidgetInfo : ActionInfo
	{
		public AnimationEasing Easing
		{
			get
			{
				return this.easing;
			}
			set
			{
				this.easing = value;
				base.RaiseInfoChanged();
			}
		}

		/// <summary>
		/// Both constructors default this to 1000.0. FormatDescription prints it only when Easing
		/// is not None.
		/// </summary>
		public double Duration
		{
			get
			{
				return this.duration;
			}
			set
			{
				this.duration = value;
				base.RaiseInfoChanged();
			}
		}

		public MoveTrajectory Trajectory
		{
			get
			{
				return this.trajectory;
			}
			set
			{
				this.trajectory = value;
				base.RaiseInfoChanged();
			}
		}

		public StringLiteral XValue
		{
			get
			{
				return this.xValue;
			}
			set
			{
				this.xValue = value;
				base.RaiseInfoChanged();
			}
		}

		public string XValueText
		{
			get
			{
				return this.XValue.LiteralTextValue;
			}
		}

		public StringLiteral YValue
		{
			get
			{
				return this.yValue;
			}
			set
			{
				this.yValue = value;
				base.RaiseInfoChanged();
			}
		}

		public string YValueText
		{
			get
			{
				return this.YValue.LiteralTextValue;
			}
		}

		/// <summary>
		/// X and Y that fail to parse as doubles keep the values of dAPE.Zero, so an expression
		/// text yields no numeric offset here.
		/// </summary>
		public dAPE NoVarLocationOrDelta
		{
			get
			{
				dAPE result = dAPE.Zero;
				double x;
				double y;
				// double.TryParse uses the current culture, so whether "12.5" parses depends on
				// the culture's decimal mark. With X "12.5" and Y "w+4", the result has X 12.5 and
				// keeps dAPE.Zero's Y.
				if (double.TryParse(this.xValue.LiteralTextValue, out x))
				{
					result.X = x;
				}
				if (double.TryParse(this.yValue.LiteralTextValue, out y))
				{
					result.Y = y;
				}
				return result;
			}
		}

		public MoveBehavior MoveType
		{
			get
			{
				return this.moveType;
			}
			set
			{
				// Setting the same move kind again returns early and skips RaiseInfoChanged.
				if (this.moveType == value)
				{
					return;
				}
				this.moveType = value;
				base.RaiseInfoChanged();
			}
		}

		public Expr BoundaryCondition
		{
			get
			{
				return this.boundaryCondition;
			}
			set
			{
				this.boundaryCondition = value;
				base.RaiseInfoChanged();
			}
		}

		/// <summary>
		/// This constructor leaves xValue and yValue null, so XValueText, YValueText and
		/// RegisterRepeaterScope throw until both are assigned.
		/// </summary>
		public MoveWidgetInfo(gzw.qzn globalVars, Guid interactionId) : base(globalVars, interactionId)
		{
			this.easing = AnimationEasing.EaseOutBounce;
			this.duration = 1000.0;
			this.BoundaryVars = new IyIH();
		}

		/// <summary>
		/// Easing ends as None after the defaults are overwritten, so FormatDescription leaves out
		/// the easing part for moves built here. Fields are assigned directly in both constructors,
		/// so no RaiseInfoChanged fires during construction.
		/// </summary>
		public MoveWidgetInfo(gzw.qzn globalVars, double duration, MoveBehavior moveType) : base(globalVars)
		{
			this.easing = AnimationEasing.EaseOutBounce;
			this.duration = 1000.0;
			this.BoundaryVars = new IyIH();
			this.xValue = new StringLiteral(base.Vmsi(), ELQe.ULf1(31112), null, null, null);
			this.yValue = new StringLiteral(base.Vmsi(), ELQe.ULf1(31112), null, null, null);
			this.moveType = moveType;
			this.duration = duration;
			this.easing = AnimationEasing.None;
		}

		/// <summary>
		/// Only the right side of each boundary term gets the scopes. Every term must be a
		/// BinaryExpr or the direct cast throws, whereas GetBoundaryExpressions skips other terms.
		/// </summary>
		public override void RegisterRepeaterScope(UJo.BJY repeaterScope, UJo.BJY targetRepeaterScope)
		{
			this.XValue.RepeaterScope = repeaterScope;
			this.XValue.TargetRepeaterScope = targetRepeaterScope;
			this.YValue.RepeaterScope = repeaterScope;
			this.YValue.TargetRepeaterScope = targetRepeaterScope;
			List<Expr> list = ExprFunctions.SplitConditions(this.BoundaryCondition);
			bool isEmpty = Wgh.zgc.qTOt(list);
			if (isEmpty)
			{
				return;
			}
			foreach (Expr expr in list)
			{
				BinaryExpr binaryExpr = (BinaryExpr)expr;
				binaryExpr.RightExpr.RepeaterScope = repeaterScope;
				binaryExpr.RightExpr.TargetRepeaterScope = targetRepeaterScope;
			}
		}

		public override string GetText(CF6.oFZ pageInfo = null)
		{
			string text = this.GetMoveText();
			return this.FormatDescription(text);
		}

		/// <summary>
		/// GetText passes the move text here, and Describe passes "", so Describe yields only the
		/// easing and boundary parts. The easing format receives html, the easing name and
		/// Duration. The boundary text is appended either way.
		/// </summary>
		public string FormatDescription(string html)
		{
			if (this.Easing != AnimationEasing.None)
			{
				html = string.Format(ELQe.ULf1(351064), new object[]
				{
					html,
					IxConstants.ToIxString(this.Easing),
					this.Duration
				});
			}
			html += this.GetDragBoundariesText();
			return html;
		}

		/// <summary>
		/// Adds neither easing nor boundary text. It joins the javascript, the ELQe.ULf1(3272)
		/// separator and the move text.
		/// </summary>
		public override string GetInfoText(string javascript, CF6.oFZ pageInfo)
		{
			return javascript + ELQe.ULf1(3272) + this.GetMoveText();
		}

		public override string Describe()
		{
			return this.FormatDescription("");
		}

		/// <summary>
		/// Location and Delta read XValueText and YValueText, so both literals must be set. The
		/// other kinds use fixed translated text and never touch them. A MoveType outside these
		/// cases gives "".
		/// </summary>
		private string GetMoveText()
		{
			string text = "";
			switch (this.MoveType)
			{
			case MoveBehavior.Location:
				text = Quaratia.Localization.Localizer.Format(ELQe.ULf1(352356), new object[]
				{
					this.XValueText,
					this.YValueText
				});
				break;
			case MoveBehavior.Delta:
				text = Quaratia.Localization.Localizer.Format(ELQe.ULf1(352384), new object[]
				{
					this.XValueText,
					this.YValueText
				});
				break;
			case MoveBehavior.Drag:
				text = Quaratia.Localization.Localizer.Translate(ELQe.ULf1(352412));
				break;
			case MoveBehavior.DragX:
				text = Quaratia.Localization.Localizer.Translate(ELQe.ULf1(352434));
				break;
			case MoveBehavior.DragY:
				text = Quaratia.Localization.Localizer.Translate(ELQe.ULf1(352460));
				break;
			case MoveBehavior.LocationBeforeDrag:
				text = Quaratia.Localization.Localizer.Translate(ELQe.ULf1(352486));
				break;
			case MoveBehavior.WithThis:
				text = Quaratia.Localization.Localizer.Translate(ELQe.ULf1(352526));
				break;
			case MoveBehavior.SizeDeltaX:
				text = Quaratia.Localization.Localizer.Translate(ELQe.ULf1(352548));
				break;
			case MoveBehavior.SizeDeltaY:
				text = Quaratia.Localization.Localizer.Translate(ELQe.ULf1(352598));
				break;
			}
			return text;
		}

		/// <summary>
		/// Each term's left side must be a BoundaryDirectionLiteral and its right side a
		/// StringLiteral, or the casts throw.
		/// </summary>
		private string GetDragBoundariesText()
		{
			List<Expr> list = ExprFunctions.SplitConditions(this.BoundaryCondition);
			bool isEmpty = Wgh.zgc.qTOt(list);
			string result;
			if (isEmpty)
			{
				result = "";
			}
			else
			{
				// For terms (d1, op1, v1) and (d2, op2, v2), with s as ULf1(3272) and e as
				// ULf1(12766), the text grows to ULf1(352650) d1 s op1 s v1 e d2 s op2 s v2 e.
				// ReplaceLast then drops the last occurrence of ULf1(3172).
				string str = ELQe.ULf1(352650);
				foreach (Expr expr in list)
				{
					BinaryExpr binaryExpr = (BinaryExpr)expr;
					string directionString = ((BoundaryDirectionLiteral)binaryExpr.LeftExpr).DirectionString;
					string text = QJL.uJj.ITpv(binaryExpr.Operation);
					string literalTextValue = ((StringLiteral)binaryExpr.RightExpr).LiteralTextValue;
					str = string.Concat(new string[]
					{
						str,
						directionString,
						ELQe.ULf1(3272),
						text,
						ELQe.ULf1(3272),
						literalTextValue,
						ELQe.ULf1(12766)
					});
				}
				result = StringExtensions.ReplaceLast(str, ELQe.ULf1(3172), "");
			}
			return result;
		}

		private AnimationEasing easing;

		private double duration;

		private MoveTrajectory trajectory;

		private StringLiteral xValue;

		private StringLiteral yValue;

		private MoveBehavior moveType;

		private Expr boundaryCondition;

		/// <summary>
		/// A single readonly instance. GetBoundaryExpressions calls vyIb on it and then adds each
		/// generated Variable through iyIj.
		/// </summary>
		public readonly IyIH BoundaryVars;

		/// <summary>
		/// The boundary variables that GetBoundaryExpressions last made, as an expression scope:
		/// each name stands for its term's right-hand expression. Null when there are none.
		/// </summary>
		public lFX.aFp BoundaryStoScope
		{
			get
			{
				lFX.aFp scope = null;
				foreach (Variable boundVar in this.BoundaryVars)
				{
					scope = scope ?? new lFX.aFp();
					scope.P04A(new NFW.LFD(boundVar.Name, boundVar.GetExpression()));
				}
				return scope;
			}
		}

		/// <summary>
		/// Returns null when there are no terms. Otherwise it returns a two-entry dictionary, and
		/// an entry stays null when no term fed its group.
		/// </summary>
		public IDictionary<string, eLxi.mLxb> GetBoundaryExpressions()
		{
			this.BoundaryVars.vyIb();
			List<Expr> list = ExprFunctions.SplitConditions(this.BoundaryCondition);
			bool isEmpty = Wgh.zgc.qTOt(list);
			IDictionary<string, eLxi.mLxb> result;
			if (isEmpty)
			{
				result = null;
			}
			else
			{
				// index advances for every term, including terms that are not a BinaryExpr, so the
				// right side of term 2 is named ULf1(352690) plus "2".
				int index = 0;
				eLxi.mLxb firstBound = null;
				eLxi.mLxb secondBound = null;
				eLxi.mLxb firstOffset = null;
				eLxi.mLxb secondOffset = null;
				foreach (Expr expr in list)
				{
					BinaryExpr binaryExpr = expr as BinaryExpr;
					if (binaryExpr != null)
					{
						// The bound expressions refer to each right side only by name through
						// KLxR, and BoundaryStoScope maps those names back to the expressions.
						Variable boundVar = new Variable(ELQe.ULf1(352690) + index.ToString(), binaryExpr.RightExpr);
						this.BoundaryVars.iyIj(boundVar);
						nLx6.KLxR variable = new KLxR(boundVar.Name, Type.Unknown, boundVar.Name);
						// A direction matching none of the four strings still adds its right-side
						// Variable but changes no bound.
						string directionString = ((BoundaryDirectionLiteral)binaryExpr.LeftExpr).DirectionString;
						// The first term of a group seeds the bound with a variable for its own
						// left expression, named with that term's index. Later terms fold onto the
						// running bound through ApplyBoundary. For example, two terms at indexes 0
						// and 1 using >= and then <= give a lessFunction call over
						// [greaterFunction call over [L0, R0], R1].
						if (directionString == ELQe.ULf1(80002))
						{
							if (firstBound == null)
							{
								Variable leftVar = new Variable(ELQe.ULf1(352710) + index.ToString(), binaryExpr.LeftExpr);
								this.BoundaryVars.iyIj(leftVar);
								firstBound = new KLxR(leftVar.Name, Type.Unknown, leftVar.Name);
							}
							firstBound = MoveWidgetInfo.ApplyBoundary(binaryExpr.Operation, firstBound, variable);
						}
						else if (directionString == ELQe.ULf1(80038))
						{
							if (firstOffset == null)
							{
								// The offset is built once per group and shared. OLrd with yqzi
								// combines it with both the seeded left variable and each term's
								// right value. The first group reads property ULf1(79938) and the
								// second reads ULf1(79924), on the same base variable.
								nLx6.KLxR baseVariable = new KLxR(ELQe.ULf1(79896), Type.Unknown, ELQe.ULf1(79896));
								DLrI.jLrV sizeProperty = new DLrI.jLrV(ELQe.ULf1(79938), Type.Int, ELQe.ULf1(79938), Type.Unknown);
								firstOffset = new CLrB.RLri(ELQe.ULf1(297480), Type.Int, "", baseVariable, sizeProperty);
							}
							if (firstBound == null)
							{
								Variable leftVar = new Variable(ELQe.ULf1(352710) + index.ToString(), binaryExpr.LeftExpr);
								this.BoundaryVars.iyIj(leftVar);
								nLx6.KLxR leftVariable = new KLxR(leftVar.Name, Type.Unknown, leftVar.Name);
								firstBound = new OLrd(ELQe.ULf1(18804), "", NqzT.yqzi, leftVariable, firstOffset);
							}
							OLrd offsetValue = new OLrd(ELQe.ULf1(18804), "", NqzT.yqzi, variable, firstOffset);
							firstBound = MoveWidgetInfo.ApplyBoundary(binaryExpr.Operation, firstBound, offsetValue);
						}
						else if (directionString == ELQe.ULf1(80012))
						{
							if (secondBound == null)
							{
								Variable leftVar = new Variable(ELQe.ULf1(352710) + index.ToString(), binaryExpr.LeftExpr);
								this.BoundaryVars.iyIj(leftVar);
								secondBound = new KLxR(leftVar.Name, Type.Unknown, leftVar.Name);
							}
							secondBound = MoveWidgetInfo.ApplyBoundary(binaryExpr.Operation, secondBound, variable);
						}
						else if (directionString == ELQe.ULf1(80024))
						{
							if (secondOffset == null)
							{
								nLx6.KLxR baseVariable = new KLxR(ELQe.ULf1(79896), Type.Unknown, ELQe.ULf1(79896));
								DLrI.jLrV sizeProperty = new DLrI.jLrV(ELQe.ULf1(79924), Type.Int, ELQe.ULf1(79924), Type.Unknown);
								secondOffset = new CLrB.RLri(ELQe.ULf1(297480), Type.Int, "", baseVariable, sizeProperty);
							}
							if (secondBound == null)
							{
								Variable leftVar = new Variable(ELQe.ULf1(352710) + index.ToString(), binaryExpr.LeftExpr);
								this.BoundaryVars.iyIj(leftVar);
								nLx6.KLxR leftVariable = new KLxR(leftVar.Name, Type.Unknown, leftVar.Name);
								secondBound = new OLrd(ELQe.ULf1(18804), "", NqzT.yqzi, leftVariable, secondOffset);
							}
							OLrd offsetValue = new OLrd(ELQe.ULf1(18804), "", NqzT.yqzi, variable, secondOffset);
							secondBound = MoveWidgetInfo.ApplyBoundary(binaryExpr.Operation, secondBound, offsetValue);
						}
					}
					index++;
				}
				// Key ULf1(352730) holds secondBound and key ULf1(352742) holds firstBound.
				Dictionary<string, eLxi.mLxb> dictionary = new Dictionary<string, eLxi.mLxb>();
				dictionary.Add(ELQe.ULf1(352730), secondBound);
				dictionary.Add(ELQe.ULf1(352742), firstBound);
				result = dictionary;
			}
			return result;
		}

		/// <summary>
		/// Returns null for any comparison other than the four handled. The caller stores that
		/// null, so the next term of the same group seeds a fresh left variable. Both operands must
		/// be mLxb, or the casts throw.
		/// </summary>
		private static eLxi.mLxb ApplyBoundary(LogicalComparison compareOp, object leftOperand, object rightOperand)
		{
			DLrI.jLrV greaterFunction = new DLrI.jLrV(ELQe.ULf1(130522), Type.Float, ELQe.ULf1(130522), Type.Class);
			DLrI.jLrV lessFunction = new DLrI.jLrV(ELQe.ULf1(342628), Type.Float, ELQe.ULf1(342628), Type.Class);
			nLx6.KLxR variable = new KLxR(ELQe.ULf1(79604), Type.Unknown, ELQe.ULf1(79604));
			eLxi.mLxb result = null;
			switch (compareOp)
			{
			case LogicalComparison.LessThan:
			{
				// Strict comparisons combine rightOperand with the integer 1 and then build the
				// same call as the non-strict ones. LessThan uses yqzb, while GreaterThan uses
				// yqzi, the same operator that applies the offsets.
				OLrd shifted = new OLrd(ELQe.ULf1(80964), "", NqzT.yqzb, (eLxi.mLxb)rightOperand, new xLxv(Type.Int, 1));
				result = new xLrO(ELQe.ULf1(297366), Type.Float, "", variable, lessFunction, new eLxi.mLxb[]
				{
					(eLxi.mLxb)leftOperand,
					shifted
				});
				break;
			}
			case LogicalComparison.GreaterThan:
			{
				OLrd shifted = new OLrd(ELQe.ULf1(18804), "", NqzT.yqzi, (eLxi.mLxb)rightOperand, new xLxv(Type.Int, 1));
				result = new xLrO(ELQe.ULf1(297366), Type.Float, "", variable, greaterFunction, new eLxi.mLxb[]
				{
					(eLxi.mLxb)leftOperand,
					shifted
				});
				break;
			}
			case LogicalComparison.LessThanEqualTo:
				result = new xLrO(ELQe.ULf1(297366), Type.Float, "", variable, lessFunction, new eLxi.mLxb[]
				{
					(eLxi.mLxb)leftOperand,
					(eLxi.mLxb)rightOperand
				});
				break;
			case LogicalComparison.GreaterThanEqualTo:
				result = new xLrO(ELQe.ULf1(297366), Type.Float, "", variable, greaterFunction, new eLxi.mLxb[]
				{
					(eLxi.mLxb)leftOperand,
					(eLxi.mLxb)rightOperand
				});
				break;
			}
			return result;
		}

		public override string TypeName
		{
			get
			{
				return ELQe.ULf1(305374);
			}
		}
	}
}
