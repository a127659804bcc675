/*
 * Holds the state of one object placed on a diagram: its package, id, type and name strings, a
 * base style, a map of styles keyed by id and its owning diagram, all kept as plain get/set
 * properties with no checks. The protected constructor lets only subclasses create instances, and
 * the internal Diagram setter lets only code in this assembly attach an object to a diagram.
 */
using System;
using System.Collections.Generic;
using ObjectModel;
using PackageModel;
using DiagramModel;
using Naming;
using ObjectStyle = MelsaVan.Model.Styles.Style;
using Packages;

namespace DiagramObjects
{
    public class DiagramObject : IDiagramObject
    {
        private Package package;

        private Guid id;

        private string typeName;

        private string name;

        private string displayName;

        private ObjectStyle style;

        private Dictionary<Guid, ObjectStyle> adaptiveStyles;

        private DiagramBase diagram;

        /// <summary>
        /// A zero-length array has no elements to change, so one instance can be shared by every
        /// object.
        /// </summary>
        public static readonly IDiagramObject[] EmptyObjects = new IDiagramObject[0];

        private IEnumerable<IDiagramObject> subObjects = EmptyObjects;

        protected DiagramObject()
        {
        }

        /// <summary>
        /// Returns the same instance as the public Package property, typed as IPackage for
        /// interface callers.
        /// </summary>
        IPackage IDiagramObject.Package
        {
            get { return Package; }
        }

        #region IDiagramObject interface
        public Package Package
        {
            get { return package; }
            set { package = value; }
        }

        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }
        #endregion

        public string TypeName
        {
            get { return typeName; }
            set { typeName = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
        public ObjectStyle Style
        {
            get { return style; }
            set { style = value; }
        }
        /// <summary>
        /// Null until assigned, and the setter replaces the whole dictionary.
        /// </summary>
        public Dictionary<Guid, ObjectStyle> AdaptiveStyles
        {
            get { return adaptiveStyles; }
            set { adaptiveStyles = value; }
        }

        public DiagramBase Diagram
        {
            get { return diagram; }
            internal set { diagram = value; }
        }

        #region Metadata
        /// <summary>
        /// Worked out from TypeName on each read and not stored.
        /// </summary>
        public string FriendlyTypeName { get { return hmT.NmG.XsAJ(TypeName); } }
        #endregion
    }
}
