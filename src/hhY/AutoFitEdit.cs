using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Edit;
using Quaratia.DocumentModel.Objects;

namespace hhY
{
    /// <summary>
    /// Edit to change the AutoFit property of objects
    /// </summary>
    public class AutoFitEdit : MultiCmd
    {
        /// <summary>
        /// Stays null until a group is added, so EditedOuterObjects yields null rather than an
        /// empty list when no group was registered.
        /// </summary>
        private List<GroupInfo> editedGroups;

        private readonly Dictionary<ObjectBase, Rect> originalRects;

        private readonly Dictionary<ObjectBase, Rect?> originalLayerRects;

        private readonly Dictionary<ObjectBase, double> originalRotations;

        private readonly Dictionary<Connector, Point> originalStartPoints;

        private readonly Dictionary<Connector, Point> originalEndPoints;

        /// <summary>
        /// Creates an edit that modifies the AutoFit property of a group of objects
        /// </summary>
        public AutoFitEdit(IEnumerable<ObjectBase> objects = null)
            : base(objects, false)
        {
            // All originals are captured here, before any auto-fit change is applied, so the
            // getters report the pre-edit values.
            originalRects = new Dictionary<ObjectBase, Rect>();
            originalLayerRects = new Dictionary<ObjectBase, Rect?>();
            originalRotations = new Dictionary<ObjectBase, double>();
            originalStartPoints = new Dictionary<Connector, Point>();
            originalEndPoints = new Dictionary<Connector, Point>();
            objects = Wgh.zgc.ITqD(objects);
            // Every connector in the diagram of the edited objects is tracked, not just selected
            // ones, since resizing an object can move connectors attached to it.
            Lvy2 = Wgh.zgc.jTqX(Wgh.zgc.ATu5<Connector>(LJz.DiagramObjectExtensions.Diagram(objects).DiagramObjects));
            foreach (ObjectBase item in objects)
            {
                Connector connector = item as Connector;
                if (connector != null)
                {
                    // Only free endpoints are recorded; an end attached to an object follows that
                    // object. GetOriginalStartPoint and GetOriginalEndPoint throw for ends that
                    // were attached or for non-edited connectors.
                    if (connector.StartObj == null)
                    {
                        originalStartPoints[connector] = connector.StartPoint;
                    }
                    if (connector.EndObj == null)
                    {
                        originalEndPoints[connector] = connector.EndPoint;
                    }
                }
                originalRects[item] = item.Rect;
                originalRotations[item] = item.Rotation;
                // Null is stored for objects without a layer, so GetOriginalLayerRect returns null
                // for them, while an object not passed in throws.
                Dictionary<ObjectBase, Rect?> dictionary = originalLayerRects;
                ObjectBase key = item;
                Layer layer = item.X0TH();
                Rect? value;
                if (layer != null)
                {
                    Rect rect = layer.Rect;
                    value = rect;
                }
                else
                {
                    value = null;
                }
                dictionary[key] = value;
            }
        }

        /// <summary>
        /// Groups of objects that are edited by this operation
        /// </summary>
        public override IEnumerable<GroupInfo> EditedOuterObjects => editedGroups;

        /// <summary>
        /// Adds another group to those edited by this operation (not done automatically)
        /// </summary>
        /// <param name="group">The group info about the group being edited</param>
        public void AddEditedGroup(GroupInfo group)
        {
            if (editedGroups == null)
            {
                editedGroups = new List<GroupInfo>();
            }
            editedGroups.Add(group);
        }

        /// <summary>
        /// Gets the state of the GUI editors for the specified object
        /// </summary>
        /// <returns>The state</returns>
        public override State GetState(ObjectBase obj)
        {
            // Connectors keep their endpoints in a connector state; every other object uses the
            // auto-fit state.
            Connector connector = obj as Connector;
            if (connector == null)
            {
                return new OhJ.AutoFitState(obj);
            }
            return new Quaratia.DocumentModel.Objects.ConnEdit.ConnState(connector);
        }

        /// <summary>
        /// Gets the original bounds of the layer containing the specified object
        /// </summary>
        /// <returns>The original layer bounds, or null if the object has no layer</returns>
        public Rect? GetOriginalLayerRect(ObjectBase obj)
        {
            return originalLayerRects[obj];
        }

        /// <summary>
        /// Gets the original bounds of the specified object
        /// </summary>
        /// <returns>The original bounds</returns>
        public Rect GetOriginalRect(ObjectBase obj)
        {
            return originalRects[obj];
        }

        /// <summary>
        /// Gets the rotation of the specified object
        /// </summary>
        /// <returns>The original rotation</returns>
        public double GetOriginalRotation(ObjectBase obj)
        {
            return originalRotations[obj];
        }

        /// <summary>
        /// Gets the original start point of the specified object
        /// </summary>
        /// <returns>The original start point</returns>
        public Point GetOriginalStartPoint(Connector connector)
        {
            return originalStartPoints[connector];
        }

        /// <summary>
        /// Gets the original end point of the specified object
        /// </summary>
        /// <returns>The original end point</returns>
        public Point GetOriginalEndPoint(Connector connector)
        {
            return originalEndPoints[connector];
        }
    }
}
