/*
 * Abstract rectangular shape base whose constructor sets AcceptsInfo to true, BorderStyle to None
 * and DoubleBuffered to true, and which stores a nullable Host behind a virtual Configuration
 * property.
 */
using QuaratiaRP;
using QuaratiaRP.Elem;
using QuaratiaRP.Elem.ShapeBased.Parent.DynamicPanel;
using QuaratiaRP.Elem.ShapeBased.Parent.DynamicPanel.State;
using Quaratia;
using QuaratiaRP.Elem.ShapeBased;
using QuaratiaRP.Elem.ShapeBased.Separator;
using Quaratia.App;
using Quaratia.Composition;
using Quaratia.Platform;
using System.Collections.Immutable;


namespace QuaratiaRP.Composition
{
    public abstract class RepeatingPanelBase : RectShapeBase
    {
        private Host? host;

        protected RepeatingPanelBase()
        {
            AcceptsInfo = true;
            BorderStyle = BorderStyle.None;
            DoubleBuffered = true;
        }

        /// <summary>
        /// The base getter and setter only read and write the private host field, and null is
        /// accepted; subclasses may override either accessor.
        /// </summary>
        public virtual Host? Configuration
        {
            get => host;
            set => host = value;
        }
    }
}
