namespace hga3
{
    public class KgaY : YUlT.KUlH, Contracts.IFontSource
    {
        /// <summary>
        /// The context menu
        /// </summary>
        private readonly oOIL.zOIq contextMenu;
        /// <summary>
        /// The column
        /// </summary>
        private BAW8.BoundingBox column;
        /// <summary>
        /// The sort ascending flag
        /// </summary>
        private bool sortAscending;

        /// <summary>
        /// Gets or initializes the context menu.
        /// </summary>
        private oOIL.zOIq ContextMenu
        {
            get
            {
                return contextMenu;
            }
            init
            {
                contextMenu = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KgaY"/> class.
        /// </summary>
        public KgaY()
        {
            dLvA.DLvO.MTTr();
            oOIL.zOIq menu = new oOIL.zOIq(pU1q.HU1M.datagrid_menu, (global::Geometry.Size2D)(5d, 5d), false, false, null);
            menu.Visible = false;
            menu.eO1n(lLQ0.ELQe.ULf1(115720));
            ContextMenu = menu;
            // Subscribes after the menu is stored, since the handler reads ContextMenu for its
            // bounds.
            ContextMenu.GOLJ(new System.EventHandler<b14t.c14w>(OnContextMenuClick));
            vOFS(ContextMenu, true);
        }

        /// <summary>
        /// Gets the column.
        /// </summary>
        /// <returns>BAW8.BoundingBox.</returns>
        public BAW8.BoundingBox dgam()
        {
            return column;
        }

        /// <summary>
        /// Sets the column.
        /// </summary>
        public void Lgah(BAW8.BoundingBox value)
        {
            column = value;
        }

        /// <summary>
        /// Does the layout.
        /// </summary>
        protected override void cLWe(System.EventArgs e)
        {
            oOIL.zOIq menu = ContextMenu;
            // Recomputed on every layout, so the menu button shows only while all three conditions
            // hold and hides again as soon as any one fails.
            menu.Visible = xUlE() && YOs7() && CO95();
            base.cLWe(e);
        }

        /// <summary>
        /// Shows the owner's context menu below the menu button.
        /// </summary>
        private void OnContextMenuClick(object sender, b14t.c14w e)
        {
            hUXG.TUXY<YUlT.KUlH> owner = BUlY();
            global::Geometry.Rect bounds = ContextMenu.GO90();
            // The owner opens its menu at the point SFN2() gives for the button bounds, with this
            // header passed as the source.
            owner.ShowContextMenu(bounds.SFN2(), this);
        }

        /// <summary>
        /// Gets a value indicating whether the column is sorted ascending.
        /// </summary>
        public bool wgaQ()
        {
            return sortAscending;
        }

        /// <summary>
        /// Sets a value indicating whether the column is sorted ascending.
        /// </summary>
        public void sgaf(bool value)
        {
            sortAscending = value;
            // Redraws so that the sorted highlight follows the new flag at once.
            COF6(false, false);
        }

        /// <summary>
        /// Called when [paint].
        /// </summary>
        public override void OnPaint(f1JK.i1Ju e)
        {
            xAkU.PAk1 graphics = e.a1Jl();
            Quaratia.Platform.ControlState state = Quaratia.Platform.ControlState.Normal;
            // While the cursor is kUle, the header never draws as captured or hovered.
            if (kOsP() && ((object)Cursor != (object)YUlT.KUlH.kUle))
            {
                state |= Quaratia.Platform.ControlState.Captured;
            }

            if (YOs7() && OOyo() && ((object)Cursor != (object)YUlT.KUlH.kUle))
            {
                state |= Quaratia.Platform.ControlState.MouseOver;
            }

            if (!CO95())
                state |= Quaratia.Platform.ControlState.Disabled;

            global::Geometry.Rect bounds = wO9U();
            AUV7.yUVk info = new AUV7.yUVk();
            info.CUIN(bounds.lA5l(0));
            info.oUVC(Quaratia.Platform.ControlType.GridHeader);
            info.FUIq(false);
            info.State = state;
            info.Text = Text;
            uABq.BrushBase background;
            // The sort-ascending flag takes precedence: the full highlight color replaces any
            // background color set on the control.
            if (wgaQ())
            {
                KABK.fABu highlight = gUig.yUir.zUBD().DataGridFullHighlightColor;
                background = highlight.pABp();
            }
            else if (BackgroundColor == KABK.fABu.QAY8())
            {
                background = null;
            }
            else
            {
                background = pOHq();
            }
            info.kUII(background);
            gUig.yUir.gUBs(graphics, info, Font, false, false, dgam());

            // Runs after the header itself is drawn, so this output lands on top of the header.
            oUll.Raise(this, e);
            global::Prototype.Library.Core.ControlExtensions.Paint(mOsB(), e.a1Jl(), e.Q1Jk());
        }

        /// <summary>
        /// Called when [size changed].
        /// </summary>
        protected override void OnResize(m12L.X12q e)
        {
            base.OnResize(e);
            // Positions the button only when a menu exists and xUlE() holds.
            if (ContextMenu != null && xUlE())
            {
                oOIL.zOIq menu = ContextMenu;
                global::Geometry.Rect bounds = wO9U();
                global::Quaratia.Geometry.Vector2D anchor = bounds.aFcr();
                // Places the menu button left of the anchor point by its own width plus a 5-unit
                // gap and centers it vertically on the anchor; for a 16 by 16 button the offset is
                // (-21, -8).
                menu.Location = anchor.Offset(-(ContextMenu.Width + 5d), -ContextMenu.Height / 2d);
            }
        }

        /// <summary>
        /// Called when [left mouse down].
        /// </summary>
        public override void TL0C(q1JU.P1J1 e)
        {
            base.TL0C(e);
            UpdateCursor();
        }

        /// <summary>
        /// Called when [left mouse up].
        /// </summary>
        public override void zLWM(q1JU.P1J1 e)
        {
            base.zLWM(e);
            UpdateCursor();
        }

        /// <summary>
        /// Shows the hand cursor over a clickable header and the default cursor otherwise.
        /// </summary>
        private void UpdateCursor()
        {
            if (!CO95())
                return;
            // A kUle cursor is left as it is; pressing and releasing the mouse never replaces it.
            if ((object)Cursor == (object)YUlT.KUlH.kUle)
                return;

            // The hand cursor applies only when this header is the one BUlY() reports through
            // HUuA() and the owner is a dgaW whose lgDC() returns true; every other case falls
            // through to the default cursor.
            if ((object)BUlY().HUuA() == (object)this)
            {
                igaX.dgaW owner = BUlY() as igaX.dgaW;
                bool? clickable = owner != null ? new bool?(owner.lgDC()) : null;
                if (clickable.HasValue && clickable.GetValueOrDefault())
                {
                    // Assigns the cursor and redraws only when it actually changes, so repeated
                    // mouse events cause no extra repaints.
                    if ((object)Cursor != (object)BMwZ.mMwX.gMtM())
                    {
                        Cursor = BMwZ.mMwX.gMtM();
                        COF6(false, false);
                    }
                    return;
                }
            }

            // Same change check as above: no repaint when the cursor is already the default.
            if ((object)Cursor != (object)BMwZ.mMwX.Default)
            {
                Cursor = BMwZ.mMwX.Default;
                COF6(false, false);
            }
        }
    }
}
