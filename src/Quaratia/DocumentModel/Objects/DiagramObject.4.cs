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
        public new virtual string Name
        {
            get => tIpV ?? "";
            set => tIpV = value;
        }

        /// <summary>The default implementation returns null if no text is present; kinds with text override it.</summary>
        public override string Text
        {
            get => null;
            set => throw new NotImplementedException("Set Text for " + ActualTypeName + " is not yet supported");
        }

        public new string ToolTip { get; set; }

        public new string SelectedStyleGroup { get; set; }

        public override bool SnapToThis => true;

        public override bool CanAlwaysEdit => false;

        public override bool CanAnnotate => true;

        public override MovementFreedom SizingFreedoms => MovementFreedom.All;

        /// <summary>The style features the object supports; a plain object supports none.</summary>
        public override Capabilities Capabilities => Capabilities.None;

        /// <summary>The stored type name the object shows itself as; kinds that share a stored type override it.</summary>
        public override string ActualTypeName => TypeName;

        public override string StyleTypeName => TypeName;

        public override IEnumerable<InlineLink> InlineLinks => new List<InlineLink>();

        public override IEnumerable<IxEventType> SupportedIxEventTypes => NoIxEventTypes;

        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes => NoIxEventTypes;

        public new bool IsContained
        {
            get => EIpy;
            set => EIpy = value;
        }

        public override bool CanBeSelected => !IsContained;

        public new bool IsLocked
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
        public override bool IsBackground
        {
            get => false;
            set => throw new NotImplementedException();
        }

        /// <summary>
        /// Null unless the kind allows connection points (AllowConnectorPoints); the four side midpoints are made
        /// on first access.
        /// </summary>
        public new Dictionary<Guid, ConnectorPoint> ConnectorPoints
        {
            get
            {
                if (!AllowConnectorPoints())
                    return null;
                if (connectorPoints == null)
                    connectorPoints = CreateDefaultConnectorPoints();
                return connectorPoints;
            }
        }

        /// <summary>Whether the object takes connection points; off for a plain object.</summary>
        public override bool AllowConnectorPoints()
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
