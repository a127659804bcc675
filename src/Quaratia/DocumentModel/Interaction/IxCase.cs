using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;

using Quaratia.Platform;
using Quaratia.Constants;
using Quaratia.Localization;
using DiagramObjectPath = global::CF6.oFZ;
using WidgetModelObject = global::pxsC.gxsT;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxCase : WidgetModelObject
    {
        private Expr _condition;
        private string _description;
        private bool _bIsNewIfGroup;
        public static readonly String s_OnLoadVariableConditionName = Localizer.GetString(WidgetModelStrings.OnLoadVariableCondition);
        public static readonly String s_onChangeValueConditionName = Localizer.GetString(WidgetModelStrings.OnChangeValueCondition);
        /// <summary>The text shown for a case with neither a description nor a condition.</summary>
        public static readonly String EMPTY_CASE_TEXT = Localizer.GetString(WidgetModelStrings.EmptyCase);

        private IFe.lFK _ixMap;

        private readonly global::pIyO.SimpleWeakEvent _caseChangedHandlers = new global::pIyO.SimpleWeakEvent();

        public static List<uint> DefaultDisplayColors = new List<uint>()
        {
            0xFFAB68FF,
            0xFFE953AE,
            0xFFFF705B,
            0xFFF9CC40,
            0xFF9AC3EF,
            0xFF6A7C9B,
            0xFF6BDBF6,
            0xFF4BB944,
            0xFFFF90B3
        };
        private nxAg.NxAU _myColor;


        public IxCase(gzw.qzn p) : base(p) { }

        public IxCase(gzw.qzn p, Guid g) : base(p, g) { }

        /* Public properties */
        public IFe.lFK IxMap
        {
            get { return _ixMap; }
            set
            {
                _ixMap = value;
            }
        }

        public override string TypeName { get { return WidgetModelStrings.IxCase; } }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnCaseConditionChanged(EventArgs.Empty);
                }
            }
        }

        public string GetDefaultDescription(bool bUseExpressionDefault)
        {
            if (Condition != null)
            {
                if (bUseExpressionDefault)
                {
                    return Localizer.Format("CaseCondition", ExprFunctions.ToDisplayString(Condition, false, false, true));
                }
                else
                {
                    return ExprFunctions.ToDisplayString(Condition, false, false, true);
                }
            }
            else if (bUseExpressionDefault)
            {
                // With no condition, the expression-default form yields nothing instead of the
                // placeholder text.
                return "";
            }
            else
            {
                return Localizer.GetString(WidgetModelStrings.EmptyCaseDescriptionFirst);
            }
        }

        /// <summary>
        /// The condition as display text, the part the interaction map puts in parentheses after
        /// the description ("Case 1 (If x > 1)"). The two flags go to ToDisplayString as its
        /// resolveLiteral and strWithQuote. A case without a condition gives an empty string.
        /// </summary>
        public string GetFullConditionDescription(bool includeConditionText, bool usesSameCaseFormatting = false)
        {
            if (Condition == null)
            {
                return "";
            }
            return ExprFunctions.ToDisplayString(Condition, includeConditionText, usesSameCaseFormatting);
        }

        private string DefaultDescription_Parenthetical_GrayOut()
        {
            if (IxMap == null)
            {
                return "";
            }
            else if (!IxMap.P0q2(IxMap.H01Y(this)))
            {
                return "";
            }
            else if (IsNewIfGroup)
            {
                return Localizer.GetString(WidgetModelStrings.EmptyCaseDescriptionDefault);
            }
            else if (IxMap.isLastElseInIfSequence(this))
            {
                return Localizer.GetString(WidgetModelStrings.EmptyCaseDescriptionDefault);
            }
            else
            {
                return Localizer.GetString(WidgetModelStrings.EmptyCaseDescriptionElse);
            }
        }


        public Y2a.I2u GetConditionAttributedString(bool bUseExpressionDefault = true)
        {
            // The coloured lead text is only produced for cases inside an if/else grouping; when
            // it is empty no paragraph is built and callers get null.
            string descr = DefaultDescription_Parenthetical_GrayOut();
            string condition = GetDefaultDescription(false);

            if (!string.IsNullOrEmpty(descr))
            {
                // The runs once took the comment typeface and size of the user preferences, which
                // build C does not have; they keep x2q.j27's defaults.
                x2q.j27 text = new x2q.j27(descr + " ", null)
                {
                    Color = MyColor
                };

                return Y2a.I2u.fv4T(new C9f.z9O[] { text,
                                              new x2q.j27(condition, null)
                                              {
                                                  Color = !bUseExpressionDefault
                                                  ? norratra.HtN.avcn().DisabledTextColor
                                                  : norratra.HtN.avcn().IxTreeNodeTextColor
                                              }});
            }

            return null;
        }

        public bool IsEmpty
        {
            get
            {
                // A case counts as empty only when it has neither a description nor a condition.
                if (!String.IsNullOrEmpty(Description)) return false;

                if (Condition != null) return false;

                return true;
            }
        }

        public bool IsNewIfGroup
        {
            get
            {
                return _bIsNewIfGroup;
            }
            set
            {
                if (_bIsNewIfGroup != value)
                {
                    _bIsNewIfGroup = value;

                    OnCaseConditionChanged(EventArgs.Empty);
                }
            }
        }


        public Expr Condition
        {
            get { return _condition; }
            set
            {
                if (_condition != value)
                {
                    _condition = value;
                    OnCaseConditionChanged(EventArgs.Empty);
                }
            }
        }


        /* Events that IxCase notifies */
        #region IxCase events as publisher

        public event EventHandler CaseChanged
        {
            add
            {
                _caseChangedHandlers.Add(value, true);
            }
            remove
            {
                _caseChangedHandlers.Remove(value);
            }
        }

        private void OnCaseConditionChanged(EventArgs e)
        {
            _caseChangedHandlers.Raise(this, e);
        }

        #endregion

        public IxEvent ParentEvent()
        {
            return IxMap.i0qp(this);
        }

        public IEnumerable<IxAction> IxActions()
        {
            return IxMap.u0qn(this);
        }

        public string ToString(bool bUseExprDefault, bool bDevDescription = false)
        {
            return Localizer.Format("Case", ExprFunctions.ToDisplayString(_condition, bDevDescription, bUseExprDefault, false));
        }

        public void UpdateDataSet()
        {
            // References inside the condition are refreshed only when the map's member object
            // has a data set (its repeater's, or a repeater's own); otherwise this is a no-op.
            YJv.oJ2 member = IxMap.MemberDiagramObjectReference as YJv.oJ2;
            UJo.BJY data = member == null ? null : member.Data;
            if (data != null)
            {
                if (Condition != null)
                {
                    var refs = ExprFunctions.FindAllExprs(Condition);
                    foreach (var reference in refs)
                        reference.RepeaterScope = data;
                }
            }
        }

        public static nxAg.NxAU DefaultDisplayColor
        {
            get { return norratra.HtN.avcn().MediumUiColor; }
        }

        public nxAg.NxAU MyColor
        {
            get
            {
                if (HasColor())
                {
                    return _myColor;
                }

                // The colour is picked lazily and cached, so the first read needs IxMap and a
                // parent event; afterwards HasColor short-circuits.
                List<IxCase> cases = ParentEvent().GetCaseEvents().ToList();
                // Only siblings that already hold a colour count, and this case is excluded, so
                // its own cached value cannot block itself; the query is lazy and re-evaluated on
                // every loop test.
                IEnumerable<nxAg.NxAU> existingColors = cases.Where(IsOtherColoredCase).Select(eachCase => eachCase.MyColor);
                int c = cases.IndexOf(this);

                // Start from the palette slot matching the case's position: with nine colours, the
                // tenth case (index 9) wraps back to slot 0.
                _myColor = nxAg.NxAU.vm72(IxCase.DefaultDisplayColors[c % IxCase.DefaultDisplayColors.Count]);

                // make sure the new color is different from the existing colors
                int attempt = 0;
                // The empty (all-zero) colour also means "no colour yet" to HasColor, so it must never be kept;
                // the loop retries until the colour is non-empty and unused by any sibling.
                while (_myColor == default(nxAg.NxAU) || existingColors.Contains(_myColor))
                {
                    // Rotate through darken, lighten, hue shift and a fully random colour so
                    // repeated collisions keep moving away from the palette value.
                    switch (attempt % 4)
                    {
                        case 0: _myColor = _myColor.rmom(norratra.HtN.vvUx.NextDouble())[0]; break;
                        case 1: _myColor = _myColor.bmos(norratra.HtN.vvUx.NextDouble())[1]; break;
                        case 2: _myColor = _myColor.rmoT(); break;
                        case 3: _myColor = norratra.HtN.CvcK(60); break;
                    }
                    attempt++;
                }

                return _myColor;
            }
            set
            {
                _myColor = value;
            }
        }

        public bool HasColor()
        {
            return _myColor != default(nxAg.NxAU);
        }

        private bool IsOtherColoredCase(IxCase eachCase)
        {
            return eachCase != this && eachCase.HasColor();
        }

        // This once also upgraded older files in OnVersionUpdate (list-selection comparisons to option
        // literals, split fire-events actions, the legacy on-load and on-change conditions to
        // expressions); build C's stored object has no such hook and its format versions for those
        // steps are not known in this tree.

    }
}
