/*
 * Records a change to how a dynamic panel is pinned, so the change can be applied and undone. The
 * constructor stores the requested fixed flag, horizontal and vertical pin alignment and margin,
 * and keep-in-front flag. It also snapshots the panel's current values of those same six
 * properties. Commit writes the requested values onto the panel and RollBack writes the snapshot
 * back, each before calling the base class.
 */
using System.Collections.Generic;
using MelsaVanLib.Edits;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// 动态面板图钉编辑
    /// </summary>
    public class DynamicPanelPinEdit : CommandEditBase
    {
        // 所在的动态面板
        private readonly DynamicPanel _panel;

        // 目标动态面板的水平固定对齐方式
        private readonly PinAlignment _hPinAlign;
        // 目标动态面板离Viewport左或右侧的距离
        private readonly double _hPinDist;
        // 是否被钉住且总在顶层
        private readonly bool _keepSelf;
        
        // 目标动态面板是否固定
        private readonly bool _fixed;
        // 目标动态面板的垂直固定对齐方式
        private readonly PinAlignment _vPinAlign;
        // 目标动态面板离Viewport上或下侧的距离
        private readonly double _vPinDist;

        // 编辑前的水平固定对齐方式
        private readonly PinAlignment _oldHPinAlign;

        // 编辑前离Viewport上或下侧的距离
        private readonly double _oldVPinDist;

        private readonly PinAlignment _oldVPinAlign;

        private readonly double _oldHPinDist;

        private readonly bool _oldFixed;

        private readonly bool _oldKeepSelf;

        /// <summary>
        /// Parameters map in order: a is the panel, b the fixed flag, c and d the horizontal
        /// alignment and margin, e and f the vertical alignment and margin, g the keep-in-front
        /// flag.
        /// </summary>
        public DynamicPanelPinEdit(DynamicPanel a, bool b, PinAlignment c, double d, PinAlignment e, double f, bool g) : base(true)
        {
            this._panel = a;
            this._fixed = b;
            this._hPinAlign = c;
            this._hPinDist = d;
            this._vPinAlign = e;
            this._vPinDist = f;
            this._keepSelf = g;
            // The old values are read once, here, so the edit must be built before the panel is
            // changed; RollBack restores exactly what the panel held at construction.
            this._oldFixed = a.IsFixed;
            this._oldHPinAlign = a.HorizontalPinAlignment;
            this._oldHPinDist = a.HorizontalPinMargin;
            this._oldVPinAlign = a.VerticalPinAlignment;
            this._oldVPinDist = a.VerticalPinMargin;
            this._oldKeepSelf = a.KeepPinnedInFront;
        }

        /// <summary>
        /// Nothing is recaptured here, so a Commit after a RollBack reapplies the same stored
        /// target values.
        /// </summary>
        public override void Commit()
        {
            this._panel.IsFixed = this._fixed;
            this._panel.HorizontalPinAlignment = this._hPinAlign;
            this._panel.VerticalPinAlignment = this._vPinAlign;
            this._panel.HorizontalPinMargin = this._hPinDist;
            this._panel.VerticalPinMargin = this._vPinDist;
            this._panel.KeepPinnedInFront = this._keepSelf;
            base.Commit();
        }

        /// <summary>
        /// Restores all six properties from the constructor snapshot, then lets the base class
        /// finish the rollback.
        /// </summary>
        public override void RollBack()
        {
            this._panel.IsFixed = this._oldFixed;
            this._panel.HorizontalPinAlignment = this._oldHPinAlign;
            this._panel.VerticalPinAlignment = this._oldVPinAlign;
            this._panel.HorizontalPinMargin = this._oldHPinDist;
            this._panel.VerticalPinMargin = this._oldVPinDist;
            this._panel.KeepPinnedInFront = this._oldKeepSelf;
            base.RollBack();
        }

        public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool toSelectIfEmpty = false)
        {
            // An edit that is not the current state lists no edited objects, though its container
            // is still reported below.
            if (!this.IsNotCurrentState)
            {
                yield return this._panel;
            }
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
