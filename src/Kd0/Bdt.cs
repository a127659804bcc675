using System;
using System.Collections.Generic;

namespace Kd0
{
    /// <summary>
    /// The view state of one tab (build C): the object it shows, the open diagram, the scroll
    /// position, zoom, the adaptive view and the selected objects, kept while another tab is shown.
    /// </summary>
    public class Bdt
    {
        private Guid objectId;

        private Guid openDiagramId;

        private global::Geometry.Vector2D scrollPosition;

        private bool editorFlag;

        private global::Geometry.Vector2D origin;

        private double zoom;

        private List<Guid> selection;

        public Guid AdaptiveViewId { get; set; }

        /// <summary>The object the tab shows.</summary>
        public Guid xOy()
        {
            return objectId;
        }

        public void COh(Guid value)
        {
            objectId = value;
        }

        public void BOT(Guid value)
        {
            openDiagramId = value;
        }

        public global::Geometry.Vector2D XOW()
        {
            return scrollPosition;
        }

        public void mOB(global::Geometry.Vector2D value)
        {
            scrollPosition = value;
        }

        public bool POu()
        {
            return editorFlag;
        }

        public void xOq(bool value)
        {
            editorFlag = value;
        }

        /// <summary>The editors' shared origin (PM6.RMZ.GMrN) when the state was kept.</summary>
        public global::Geometry.Vector2D nOO()
        {
            return origin;
        }

        public void SOR(global::Geometry.Vector2D value)
        {
            origin = value;
        }

        public double iOv()
        {
            return zoom;
        }

        public void YOs(double value)
        {
            zoom = value;
        }

        /// <summary>The ids of the objects that were selected.</summary>
        public List<Guid> WOg()
        {
            return selection;
        }

        public void AOP(List<Guid> value)
        {
            selection = value;
        }
    }
}
