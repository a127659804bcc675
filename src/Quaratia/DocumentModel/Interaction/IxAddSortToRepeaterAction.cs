using GO01;
using KvmD;
using System;
using System.Collections.Generic;
using tV0a;
using xIFu;
using iygO;
using lLQ0;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxAddSortToRepeaterAction : IxRepeaterAction<AddSortToRepeaterInfo>
    {
        public IxAddSortToRepeaterAction(gzw.qzn page)
            : base(page)
        {
        }

        public IxAddSortToRepeaterAction(gzw.qzn page, Guid setId)
            : base(page, setId)
        {
        }

        /// <summary>
        /// Every change to a sort is reported as needing the repeater to redraw.
        /// </summary>
        public override bool CausesRepeaterRefresh => true;

        protected override IEnumerable<string> SectionNames
        {
            get
            {
                yield return AIVB.sIVi.UIVh(ELQe.ULf1(373290));
            }
        }

        protected override string ULPJ(KeyValuePair<AygU, AddSortToRepeaterInfo> kvp)
        {
            return AIVB.sIVi.CIVm(ELQe.ULf1(340100), kvp.Value.GLPQ(), kvp.Key.pygT());
        }

        public override string TypeName => ELQe.ULf1(60558);

        public override string QLP2(AygU widget, string name)
        {
            if (mLPX(widget))
            {
                return AIVB.sIVi.CIVm(ELQe.ULf1(340124), name);
            }

            return name;
        }

        protected override AddSortToRepeaterInfo YLPp(AygU widget)
        {
            return new AddSortToRepeaterInfo(Vmsi());
        }

        public void U1rn(AygU widget, Guid colId)
        {
            PathsInfoMap[widget].ColId = colId;
            OnActionChanged();
        }

        public void k1re(AygU widget, string colName)
        {
            PathsInfoMap[widget].ColName = colName;
            OnActionChanged();
        }

        public void q1r0(AygU widget, bool value)
        {
            PathsInfoMap[widget].Ascending = value;
            OnActionChanged();
        }

        /// <summary>
        /// Unlike the other setters, changing Toggle does not call OnActionChanged.
        /// </summary>
        public void V1rW(AygU widget, bool toggle)
        {
            PathsInfoMap[widget].Toggle = toggle;
        }

        public void O1rX(AygU widget, SortType type)
        {
            PathsInfoMap[widget].Type = type;
            OnActionChanged();
        }

        public void q1rZ(AygU widget, bool removeAllSorts)
        {
            PathsInfoMap[widget].RemoveAllSorts = removeAllSorts;
            OnActionChanged();
        }

        public string c1rS(AygU widget)
        {
            return PathsInfoMap[widget].Label;
        }

        public Guid N1ru(AygU widget)
        {
            return PathsInfoMap[widget].ColId;
        }

        public string M1rK(AygU widget)
        {
            return PathsInfoMap[widget].ColName;
        }

        public bool q1rl(AygU widget)
        {
            return PathsInfoMap[widget].Ascending;
        }

        public bool E1ra(AygU widget)
        {
            return PathsInfoMap[widget].Toggle;
        }

        public SortType D1rk(AygU widget)
        {
            return PathsInfoMap[widget].Type;
        }

        public bool L1r7(AygU widget)
        {
            return PathsInfoMap[widget].RemoveAllSorts;
        }

        protected override string DLPz(TV0l ver)
        {
            return ELQe.ULf1(340176);
        }

        protected override string pL5x(TV0l ver)
        {
            return ELQe.ULf1(340734);
        }

        /// <summary>
        /// Registers each widget's legacy sort label against its current label so older references
        /// can be translated.
        /// </summary>
        public void E1rD(JO0c<Guid, Guid, string> translator)
        {
            // Documents loaded at or after xIFS.rIst are skipped; only earlier ones carry legacy
            // labels.
            if (LORJ() >= xIFS.rIst)
            {
                return;
            }

            foreach (var (widget, sortInfo) in PathsInfoMap)
            {
                // Widgets without a legacy label have nothing to translate.
                if (!string.IsNullOrEmpty(sortInfo.LegacyLabel))
                {
                    translator.Register(r1xa(widget).lygv(), AddSortToRepeaterInfo.P1rP, sortInfo.LegacyLabel, sortInfo.Label);
                }
            }
        }

        protected override TV0l LoadVersion => xIFS.aIsF;
    }
}
