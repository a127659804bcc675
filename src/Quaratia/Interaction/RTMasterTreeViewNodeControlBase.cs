/*
 * Base tree-view node control that keeps a selection flag, a UI client and an icon drawer, takes
 * its node key from that drawer, and paints one fixed icon in the first icon slot only.
 */
using System;
using Quaratia.Drawing;
using RectangleD = global::Geometry.Rect;

namespace Quaratia.Interaction
{
    public class RTMasterTreeViewNodeControlBase : RTTreeViewNodeControl
    {
        private bool _select = false;
        private RTMasterTreeViewNodeUI _ui;
        private RTMasterTreeViewNodeControlIconDraw _iconDrawr;

        public bool Select
        {
            get => _select;
            set
            {
                _select = value;
            }
        }

        public virtual RTMasterTreeViewNodeUI Client { get => _ui; set { _ui = value; } }
        public RTMasterTreeViewNodeControlIconDraw IconDrawr
        {
            get => _iconDrawr;
            set
            {
                _iconDrawr = value;
            }
        }

        public override Guid NodeKey
        {
            get
            {
                // Without a drawer the key falls back to Guid.Empty.
                if (IconDrawr == null)
                    return Guid.Empty;
                return IconDrawr.GetKey();
            }
        }

        public override void DrawIcon(IGraphicsContext g, int index, bool hasIcon, int selectedIndex)
        {
            // Only slot 0 with an icon is painted; for example, index 1 returns at once.
            if (!hasIcon || index != 0)
                return;
            // The icon is highlighted when selectedIndex matches index.
            MasterIconRenderer.Current.Draw(g, new RectangleD(0d, 0d, 13d, 13d), selectedIndex == index);
        }
    }
}
