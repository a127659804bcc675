using System;
using vxqL = global::Geometry.Vector2D;

namespace QxqT
{
    /// <summary>
    /// 缩放事件数据
    /// </summary>
    public class 缩放事件数据 : EventArgs
    {
        /// <summary>
        /// 缩放比例
        /// </summary>
        public double Scale { get; set; }

        /// <summary>
        /// 缩放之后新的原点的位置
        /// </summary>
        public vxqL NewOrigin { get; set; }

        /// <summary>
        /// 缩放的定位点的位置
        /// </summary>
        public vxqL Anchor { get; set; }

        /// <summary>
        /// 缩放是否已结束
        /// </summary>
        public bool IsFinish { get; set; }
    }
}
