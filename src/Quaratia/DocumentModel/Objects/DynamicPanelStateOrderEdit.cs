/*
 * Moves a group of states to a new position in a dynamic panel's state order, and can undo the
 * move. The first Commit records the current order as name and state pairs, then builds the new
 * order by removing the moved states and inserting them back as one block. Every Commit applies
 * the cached order with ApplyNewValues, then re-reads the panel's actual order into that cache.
 * RollBack applies the recorded original order. Commit must run before RollBack, because the
 * original order is only captured on the first Commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelsaVanLib.Edits;
using oP8;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// 动态面板状态顺序编辑
    /// </summary>
    public class DynamicPanelStateOrderEdit : CommandEditBase
    {
        // 所在的动态面板
        private readonly DynamicPanel _panel;

        // 被移动的状态
        private readonly List<PanelState> _states;
        // 插入位置
        private readonly int _index;

        // 编辑前的状态名字和状态的顺序
        private List<ValueTypes.ValuePair<string, PanelState>> _before;
        // 编辑后的状态名字和状态的顺序
        private List<ValueTypes.ValuePair<string, PanelState>> _after;

        protected List<PanelState> States
        {
            get
            {
                return this._states;
            }
        }
            
        protected int Index
        {
            get
            {
                return this._index;
            }
             
        }

        public DynamicPanelStateOrderEdit(DynamicPanel a, List<PanelState> b, int c) : base(true)
        {
            this._panel = a;
            this._states = b;
            this._index = c;
        }

        public override void Commit()
        {
            // The new order is computed only on the first Commit; later Commits reuse the cached
            // pairs.
            if (this._after == null)
            {
                this._before = new List<ValueTypes.ValuePair<string, PanelState>>();
                using (var enumerator = this._panel.PanelStates.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PanelState panelState = enumerator.Current;
                        this._before.Add(new ValueTypes.ValuePair<string, PanelState>(panelState.Name, panelState));
                    }
                }

                List<PanelState> result = this.States.ToList();
                // Moved states that already sit before Index are subtracted, since removing them
                // shifts the target left. For example, with [A,B,C,D], moving [A] to Index 3 gives
                // 3-1=2, and the remaining [B,C,D] becomes [B,C,A,D].
                int num = this.Index - result.Intersect(this._panel.PanelStates.Take(this.Index)).Count();
                List<PanelState> collection = this._panel.PanelStates.Except(result).ToList();
                // The position is clamped to the range 0 to the remaining count. The block keeps
                // the order of the given list, not the panel's order.
                collection.InsertRange(Math.Min(Math.Max(num, 0), collection.Count), result);
                this._after = new List<ValueTypes.ValuePair<string, PanelState>>();
                using (List<PanelState>.Enumerator enumerator = collection.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PanelState panelState = enumerator.Current;
                        this._after.Add(new ValueTypes.ValuePair<string, PanelState>(panelState.Name, panelState));
                    }
                }

            }

            this._panel.ApplyNewValues(this._after, out _, false);
            // The cache is rebuilt from what the panel actually holds after applying, so later
            // Commits reproduce that result.
            this._after.Clear();
            using (var enumerator = this._panel.PanelStates.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PanelState panelState = enumerator.Current;
                    this._after.Add(new ValueTypes.ValuePair<string, PanelState>(panelState.Name, panelState));
                }
            }

            base.Commit();
        }
            
        public override void RollBack()
        {
            // The names restored are those captured at the first Commit.
            this._panel.ApplyNewValues(this._before, out _, false);
            base.RollBack();
        }

        public override IEnumerable<YJv.oJ2> YCYr()
        {
            yield return this._panel;
        }
        
        // 动态面板所在的容器对象
        public override IEnumerable<gzw.qzn> EditedOuterObjects
        {
            get
            {
                yield return this._panel.Vmsi();
            }
        }
    }
}
