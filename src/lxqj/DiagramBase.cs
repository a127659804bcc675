/*
 * Holds a diagram's name, display and archive flags, scale and rendering container, and passes two
 * kinds of notification on to listeners. Zoom packs its arguments into a 缩放事件数据 and raises it
 * through ZoomEvent, which the Zoomed accessors fill. RaiseLabelEvent calls the label delegate
 * given to the constructor, passing it this diagram's RenderingContainer. Zoom never changes
 * Scale; its scale reaches subscribers only inside the event data.
 */
using System;
using UxuM = global::Quaratia.SizeD;
using gxqi;
using Hg3;
using Ix7j;
using global::Events;
using QxqT;
using rvy;
using tn0;
using vxqL = global::Geometry.Vector2D;

namespace lxqj
{
    public abstract class DiagramBase
    {
        /// <summary>
        /// Zoomed has no delegate field of its own, so every subscription is stored here and
        /// reached by Zoom's Raise call.
        /// </summary>
        private readonly global::Events.WeakEvent<缩放事件数据> ZoomEvent = new global::Events.WeakEvent<缩放事件数据>();

        /// <summary>
        /// 是否可显示
        /// </summary>
        public bool IsDisplayable { get; }

        public string ModelParagraph { get; set; }

        private bool _isArchived;

        /// <summary>
        /// 是否被归档
        /// </summary>
        public bool IsArchived
        {
            get => _isArchived;
            set
            {
                _isArchived = value;
            }
        }

        /// <summary>
        /// 呈现的环境容器
        /// </summary>
        public Qxqy RenderingContainer { get; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; }


        private double _scale;

        /// <summary>
        /// 缩放比例
        /// </summary>
        public double Scale
        {
            get => _scale;
            set
            {
                // Any value is stored without checks, and calling Zoom does not update it.
                _scale = value;
            }
        }

        /// <summary>
        /// 初始化一个新实例
        /// </summary>
        protected DiagramBase(string name, Vnt suiteCase, UxuM context, agl<object, pvb> raiseLabel, bool displayable = true, bool archived = false)
        {
            // Scale starts at 1 until a caller sets it.
            _scale = 1;
            Name = name;
            RenderingContainer = context.ToRect();
            // May be null; RaiseLabelEvent uses a null-conditional call, so label events are then
            // dropped without error.
            this.RaieLabel = raiseLabel;
            IsDisplayable = displayable;
            IsArchived = archived;
            // Runs last, so SCER receives an instance whose properties are all set; moving it up
            // would hand over a partly built object.
            suiteCase.SCER(this);
        }


        /// <summary>
        /// 缩放事件
        /// </summary>
        public event EventHandler<缩放事件数据> Zoomed
        {
            add => ZoomEvent.Add(value, true);
            remove => ZoomEvent.Remove(value);
        }


        /// <summary>
        /// 标签事件处理器
        /// </summary>
        private agl<object, pvb> RaieLabel { get; }


        /// <summary>
        /// 触发缩放事件
        /// </summary>
        public void Zoom(double scale, vxqL newOrgin, vxqL anchorPoint, bool finish = false)
        {
            //触发放缩事件
            ZoomEvent.Raise
                     (this, new 缩放事件数据
                     {
                         Scale = scale,
                         NewOrigin = newOrgin,
                         Anchor = anchorPoint,
                         IsFinish = finish
                     });
        }

        /// <summary>
        /// 触发标签事件
        /// </summary>
        public void RaiseLabelEvent(jx7C suiteCase)
        {
            //如果标签事件处理委托器不为null，则执行需要处理的标签事件
            RaieLabel?.Invoke(this, new pvb(suiteCase, RenderingContainer));
        }

        /// <summary>
        /// 返回名称
        /// </summary>
        /// <returns></returns>
        public override string ToString() => Name;
    }
}
