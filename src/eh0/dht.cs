using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace eh0
{
    /// <summary>
    /// 修改图元属性的编辑器，同时保存相关连线的状态。
    /// </summary>
    public class dht : Lhv.Hh2
    {
        /// <param name="objects">要编辑的图元，可为 null 之后再 Add。</param>
        /// <param name="flag">是否只是辅助编辑。</param>
        /// <param name="connectors">面板中的连线，可为 null。</param>
        public bool MvyU;

        public dht(IEnumerable<YJv.oJ2> objects, bool flag, Jr9.brh<Connector> connectors) : base(objects, flag)
        {
            Lvy2 = connectors;
            // Whether this edit may merge is fixed at construction from DvI.Yv1.CvK0.
            MvyU = DvI.Yv1.CvK0;
        }

        public override MelsaVanLib.Edits.CommandEditBase Combine(MelsaVanLib.Edits.CommandEditBase edit)
        {
            if (!DvI.Yv1.Iv1Z() && MvyU)
            {
                dht other = edit as dht;
                if (other != null && other.MvyU)
                {
                    // The other edit is folded into this one, so a single undo step covers both.
                    Add(other);
                    return this;
                }
            }
            // Once a merge is refused, this edit never merges again.
            MvyU = false;
            return base.Combine(edit);
        }

        public override void Commit()
        {
            DvI.Yv1.ov1C(false);
            base.Commit();
        }

        public override void RollBack()
        {
            // An edit that has been undone must not absorb later edits.
            MvyU = false;
            base.RollBack();
        }

        public override OcY.acF GetState(YJv.oJ2 obj)
        {
            return new Phh.shc(obj);
        }

        /// <summary>
        /// 为一个图元建立编辑，再把样式修改写到图元上。
        /// </summary>
        public static dht jvye(YJv.oJ2 obj, List<dxd7.PropertyValue> edits)
        {
            // The edit is built before the style changes, so it captures the old state.
            dht edit = new dht(new[] { obj }, false, null);
            obj.InvalidateArea();
            obj.SetStyle(edits, false);
            return edit;
        }

        /// <summary>
        /// Moves the groups of the objects (tJh.M0w5) so they line up with the first group's
        /// sizing bounds; null when there is no group or no group moves.
        /// </summary>
        public static dht jvyc(IEnumerable<YJv.oJ2> objects, pJE.tJh diagram, Quaratia.Platform.Alignment horizontal, Quaratia.Platform.Alignment vertical)
        {
            objects = Wgh.zgc.ITqD<YJv.oJ2>(objects);
            dht edit = new dht(objects, false, null);
            List<List<YJv.oJ2>> groups = Wgh.zgc.ITqD<List<YJv.oJ2>>(diagram.M0w5(objects));
            if (!Wgh.zgc.PTqx<List<YJv.oJ2>>(groups))
            {
                return null;
            }
            gxqi.Qxqy target = LJz.DiagramObjectExtensions.SizingBounds(groups[0]);
            bool moved = false;
            foreach (List<YJv.oJ2> group in groups)
            {
                gxqi.Qxqy bounds = LJz.DiagramObjectExtensions.SizingBounds(group);
                global::Geometry.Vector2D offset = global::Geometry.Vector2D.Zero;
                switch (vertical)
                {
                    case Quaratia.Platform.Alignment.Top: offset.Y = target.Top - bounds.Top; break;
                    case Quaratia.Platform.Alignment.Middle: offset.Y = target.Center.Y - bounds.Center.Y; break;
                    case Quaratia.Platform.Alignment.Bottom: offset.Y = target.Bottom - bounds.Bottom; break;
                }
                switch (horizontal)
                {
                    case Quaratia.Platform.Alignment.Middle: offset.X = target.Center.X - bounds.Center.X; break;
                    case Quaratia.Platform.Alignment.Left: offset.X = target.Left - bounds.Left; break;
                    case Quaratia.Platform.Alignment.Right: offset.X = target.Right - bounds.Right; break;
                }
                if (!offset.IsZero())
                {
                    moved = true;
                    foreach (YJv.oJ2 obj in group)
                    {
                        obj.Move(offset, objects, diagram.uCEn().EditAllAdaptive, false, true);
                    }
                }
            }
            return moved ? edit : null;
        }

        /// <summary>
        /// Spaces the groups of the objects evenly along the orientation, sorted by centre; the
        /// first and last groups stay where they are.
        /// </summary>
        public static dht svyS(IEnumerable<YJv.oJ2> objects, pJE.tJh diagram, Quaratia.Platform.Orientation orientation)
        {
            objects = Wgh.zgc.ITqD<YJv.oJ2>(objects);
            dht edit = new dht(objects, false, null);
            bool horizontal = G2e.a2K.Horizontal(orientation);
            // Insertion sort by centre: equal centres keep their input order.
            List<List<YJv.oJ2>> groups = new List<List<YJv.oJ2>>();
            foreach (List<YJv.oJ2> group in diagram.M0w5(objects))
            {
                global::Geometry.Vector2D center = LJz.DiagramObjectExtensions.SizingBounds(group).Center;
                int index = groups.FindIndex(sorted => horizontal
                    ? center.X < LJz.DiagramObjectExtensions.SizingBounds(sorted).Center.X
                    : center.Y < LJz.DiagramObjectExtensions.SizingBounds(sorted).Center.Y);
                groups.Insert(index < 0 ? groups.Count : index, group);
            }
            gxqi.Qxqy first = LJz.DiagramObjectExtensions.SizingBounds(groups[0]);
            gxqi.Qxqy last = LJz.DiagramObjectExtensions.SizingBounds(groups[groups.Count - 1]);
            // The free space between the outer groups, less the size of each inner group, is split
            // into equal gaps.
            double space = horizontal ? last.Left - first.Right : last.Top - first.Bottom;
            for (int i = 1; i <= groups.Count - 2; i++)
            {
                gxqi.Qxqy bounds = LJz.DiagramObjectExtensions.SizingBounds(groups[i]);
                space -= horizontal ? bounds.Width : bounds.Height;
            }
            double gap = space / (groups.Count - 1);
            double position = 0.0;
            bool moved = false;
            foreach (List<YJv.oJ2> group in groups)
            {
                gxqi.Qxqy bounds = LJz.DiagramObjectExtensions.SizingBounds(group);
                global::Geometry.Vector2D offset;
                // A position of 0.0 marks the first group: it stays put and its far edge becomes
                // the running position.
                if (position == 0.0)
                {
                    position = horizontal ? bounds.Right : bounds.Bottom;
                    offset = global::Geometry.Vector2D.Zero;
                }
                else if (horizontal)
                {
                    double left = position + gap;
                    offset = new global::Geometry.Vector2D(left - bounds.X, 0.0);
                    position = left + bounds.Width;
                }
                else
                {
                    double top = position + gap;
                    offset = new global::Geometry.Vector2D(0.0, top - bounds.Y);
                    position = top + bounds.Height;
                }
                if (!offset.IsZero())
                {
                    moved = true;
                    foreach (YJv.oJ2 obj in group)
                    {
                        obj.Move(offset, objects, diagram.uCEn().EditAllAdaptive, false, true);
                    }
                }
            }
            return moved ? edit : null;
        }
    }
}
