using System;

namespace ZoomEvents
{
    /// <summary>
    /// Carries one zoom step: the new scale, origin, anchor point and whether the step is the last
    /// one.
    /// </summary>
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
        private xAPw.dAPE origin;
        [global::System.Runtime.CompilerServices.SpecialName]
        public xAPw.dAPE GetOrigin()
        {
            return origin;
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetOrigin(xAPw.dAPE value)
        {
            origin = value;
        }

        public xAPw.dAPE Anchor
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
        private xAPw.dAPE anchor;
        /// <summary>
        /// Finish marks the final step of a zoom sequence; it is false unless the caller sets it.
        /// </summary>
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
        private bool finish;
        public ZoomEventArgs()
        {
            dLvA.DLvO.MTTr();
        }
    }
}
