using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Containment, locking, connection points and the overridable traits of a diagram object
    /// (the readable side of build A's eI6b.FI6j, whose field names the other halves use).
    /// </summary>
    public abstract partial class DiagramObject
    {
        private static readonly IxEventType[] NoIxEventTypes = new IxEventType[0];

        private IDiagramObjectContainer SIpN;
        private Layer cIpg;
        private bool EIpy;
        private bool oIpI;
        private Dictionary<Guid, ConnectorPoint> connectorPoints;

        private string tIpV;

        /// <summary>The object's name; a missing name reads as an empty string, never null.</summary>
        public virtual string Name
        {
            get => tIpV ?? "";
            set => tIpV = value;
        }

        /// <summary>The default implementation returns null if no text is present; kinds with text override it.</summary>
        public virtual string Text
        {
            get => null;
            set => throw new NotImplementedException("Set Text for " + ActualTypeName + " is not yet supported");
        }

        public string ToolTip { get; set; }

        public string SelectedStyleGroup { get; set; }

        public virtual bool SnapToThis => true;

        public virtual bool CanAlwaysEdit => false;

        public virtual bool CanAnnotate => true;

        public virtual bool NaturalFocus => false;

        public virtual MovementFreedom SizingFreedoms => MovementFreedom.All;

        /// <summary>The style features the object supports; a plain object supports none.</summary>
        public virtual Capabilities Capabilities => Capabilities.None;

        /// <summary>The stored type name the object shows itself as; kinds that share a stored type override it.</summary>
        public virtual string ActualTypeName => TypeName;

        public virtual string StyleTypeName => TypeName;

        public virtual IEnumerable<InlineLink> InlineLinks => new List<InlineLink>();

        public virtual IEnumerable<IxEventType> SupportedIxEventTypes => NoIxEventTypes;

        protected virtual IEnumerable<IxEventType> PrimaryInteractionEventTypes => NoIxEventTypes;

        public virtual IEnumerable<(IxEventType eventType, string label)> CommonInteractions => new (IxEventType, string)[0];

        public virtual IEnumerable<IxStyleState> CommonStyleEffects => new IxStyleState[0];

        /// <summary>
        /// Refits the object's rectangle to its content after a style or text change; only kinds
        /// that lay out text (text rectangles, connector labels) have anything to refit.
        /// </summary>
        public virtual void UpdateRect(bool remeasureLines = true)
        {
        }

        public bool IsContained
        {
            get => EIpy;
            set => EIpy = value;
        }

        public virtual bool CanBeSelected => !IsContained;

        public bool IsLocked
        {
            get => Locked();
            // The setter stores only the object's own flag; the getter may still report true
            // through the background or layer rules.
            set => oIpI = value;
        }

        /// <summary>Returns true if this object is locked.</summary>
        /// <param name="backgroundOverridesLayer">If true, the value of IsBackground will override the lock status of the parent layer.</param>
        public bool Locked(bool backgroundOverridesLayer = true, bool isSelectedInEditor = false)
        {
            if (backgroundOverridesLayer && IsBackground)
                return true;
            // An editor selection looks only at this object's own flag, ignoring the layer.
            if (isSelectedInEditor)
                return oIpI;
            // When the layer is not the current layer, its lock state wins over the own flag.
            if (cIpg != null && !cIpg.IsCurrentLayer)
                return cIpg.IsLocked;
            return oIpI || IsBackground;
        }

        /// <summary>Only kinds that can be background objects (references) take a value.</summary>
        public virtual bool IsBackground
        {
            get => false;
            set => throw new NotImplementedException();
        }

        /// <summary>
        /// Null unless the kind allows connection points (ILC2); the four side midpoints are made
        /// on first access.
        /// </summary>
        public Dictionary<Guid, ConnectorPoint> ConnectorPoints
        {
            get
            {
                if (!ILC2())
                    return null;
                if (connectorPoints == null)
                    connectorPoints = CreateDefaultConnectorPoints();
                return connectorPoints;
            }
        }

        /// <summary>Whether the object takes connection points; off for a plain object.</summary>
        public virtual bool ILC2()
        {
            return false;
        }

        private Dictionary<Guid, ConnectorPoint> CreateDefaultConnectorPoints()
        {
            var points = new Dictionary<Guid, ConnectorPoint>();
            points.Add(ConnectorPoint.North, new ConnectorPoint(new UnitPoint(0.5, 0.0)));
            points.Add(ConnectorPoint.West, new ConnectorPoint(new UnitPoint(0.0, 0.5)));
            points.Add(ConnectorPoint.East, new ConnectorPoint(new UnitPoint(1.0, 0.5)));
            points.Add(ConnectorPoint.South, new ConnectorPoint(new UnitPoint(0.5, 1.0)));
            return points;
        }
    }
}
