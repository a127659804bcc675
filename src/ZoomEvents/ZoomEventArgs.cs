/*
 * Carries one zoom step from ZoomableView.Zoom to the Zoomed subscribers: the new scale, the
 * origin, the anchor point and a finish flag. Every value is a plain field with no checks, so a
 * subscriber sees exactly what Zoom was given. Zoom fills the fields through the setters before
 * the event is raised.
 */
using System;

namespace ZoomEvents
{
    public class ZoomEventArgs : EventArgs
    {
        private double scale;
        public double Scale
        {
            get 
            { 
                return scale;
            }
            set
            {
                scale = value;
            }
        }
        private global::Quaratia.Geometry.Vector2D origin;
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::Quaratia.Geometry.Vector2D GetOrigin()
        {
            return origin;
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetOrigin(global::Quaratia.Geometry.Vector2D value)
        {
            origin = value;
        }

        public global::Quaratia.Geometry.Vector2D Anchor
        {
            get
            {
                return anchor;
            }
            set
            {
                anchor = value;
            }
        }
        private global::Quaratia.Geometry.Vector2D anchor;
        [global::System.Runtime.CompilerServices.SpecialName]
        public bool GetFinish()
        {
            return finish;
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetFinish(bool value)
        {
            finish = value;
        }
        /// <summary>
        /// False unless set; Zoom passes its own finish argument, which itself defaults to false.
        /// </summary>
        private bool finish;
        public ZoomEventArgs()
        {
            dLvA.DLvO.MTTr();
        }
    }
}
