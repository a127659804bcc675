/*
 * Shows a repeater diagram object as a panel and redraws that panel when the repeater's base
 * diagram reports a collection change or an object change. Setting Origin passes the three
 * handlers to the old diagram's object collection, then to the new one.
 */
using System;
using DiagramObjectCollection = global::nF8.qFa;

namespace RepeaterWidgets
{
    public class QuaratiaRepeater : QuaratiaPanel
    {
        /// <summary>
        /// The `as` cast yields null when Origin is not a Repeater, so Diagram, DiagramObjects and
        /// both handler blocks fall through to null or are skipped.
        /// </summary>
        private Quaratia.DocumentModel.Objects.Repeater Repeater => Origin as Quaratia.DocumentModel.Objects.Repeater;

        public QuaratiaDocument Diagram => Repeater?.BaseDiagram;

        public override DiagramObject Origin
        {
            set
            {
                if (Repeater != null)
                {
                    DiagramObjects.Y0WX(DiagramObjects_CollectionChanged);
                    DiagramObjects.a0WL(DiagramObjects_CollectionChanged);
                    DiagramObjects.h0Bt(DiagramObjects_ObjectChanged);
                }

                base.Origin = value;

                if (Repeater != null)
                {
                    DiagramObjects.w0Wp(DiagramObjects_CollectionChanged);
                    DiagramObjects.m0Wj(DiagramObjects_CollectionChanged);
                    DiagramObjects.J0Bw(DiagramObjects_ObjectChanged);
                }
            }
        }

        private DiagramObjectCollection DiagramObjects => Diagram?.DiagramObjects;
        /// <summary>
        /// Guid.Empty stands in when Origin is not a Repeater.
        /// </summary>
        public override Guid AssociatedPackageId => Repeater?.PackageId ?? Guid.Empty;

        private void DiagramObjects_ObjectChanged(object sender, uv8.Tvu<YJv.oJ2> e)
        {
            // Both handlers ignore their event data and refresh the whole view.
            Panel.RefreshView();
        }

        private void DiagramObjects_CollectionChanged(object sender, global::Events.IndexedValueEventArgs<YJv.oJ2> e)
        {
            Panel.RefreshView();
        }

        public override IconImage DisplayIcon => IconLibrary.Instance.RepeaterIcon;
    }
}
