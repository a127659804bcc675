using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Edit;
using Quaratia.DocumentModel.Objects;

namespace hhY
{
    /// <summary>
    /// Edit to change the AutoFit property of objects
    /// </summary>
    public class AutoFitEdit : Lhv.Hh2
    {
        /// <summary>
        /// Stays null until a group is added, so EditedOuterObjects yields null rather than an
        /// empty list when no group was registered.
        /// </summary>
        private List<gzw.qzn> editedGroups;

        private readonly Dictionary<YJv.oJ2, gxqi.Qxqy> originalRects;

        private readonly Dictionary<YJv.oJ2, gxqi.Qxqy?> originalLayerRects;

        private readonly Dictionary<YJv.oJ2, double> originalRotations;

        private readonly Dictionary<Connector, global::Geometry.Vector2D> originalStartPoints;

        private readonly Dictionary<Connector, global::Geometry.Vector2D> originalEndPoints;

        /// <summary>
        /// Creates an edit that modifies the AutoFit property of a group of objects
        /// </summary>
        public AutoFitEdit(IEnumerable<YJv.oJ2> objects = null)
            : base(objects, false)
        {
            // All originals are captured here, before any auto-fit change is applied, so the
            // getters report the pre-edit values.
            originalRects = new Dictionary<YJv.oJ2, gxqi.Qxqy>();
            originalLayerRects = new Dictionary<YJv.oJ2, gxqi.Qxqy?>();
            originalRotations = new Dictionary<YJv.oJ2, double>();
            originalStartPoints = new Dictionary<Connector, global::Geometry.Vector2D>();
            originalEndPoints = new Dictionary<Connector, global::Geometry.Vector2D>();
            objects = Wgh.zgc.ITqD(objects);
            // Every connector in the diagram of the edited objects is tracked, not just selected
            // ones, since resizing an object can move connectors attached to it.
            Lvy2 = Wgh.zgc.jTqX(Wgh.zgc.ATu5<Connector>(LJz.DiagramObjectExtensions.Diagram(objects).DiagramObjects));
            foreach (YJv.oJ2 item in objects)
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
                Dictionary<YJv.oJ2, gxqi.Qxqy?> dictionary = originalLayerRects;
                YJv.oJ2 key = item;
                Layer layer = item.X0TH();
                gxqi.Qxqy? value;
                if (layer != null)
                {
                    gxqi.Qxqy rect = layer.Rect;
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
        public override IEnumerable<gzw.qzn> EditedOuterObjects => editedGroups;

        /// <summary>
        /// Adds another group to those edited by this operation (not done automatically)
        /// </summary>
        /// <param name="group">The group info about the group being edited</param>
        public void AddEditedGroup(gzw.qzn group)
        {
            if (editedGroups == null)
            {
                editedGroups = new List<gzw.qzn>();
            }
            editedGroups.Add(group);
        }

        /// <summary>
        /// Gets the state of the GUI editors for the specified object
        /// </summary>
        /// <returns>The state</returns>
        public override OcY.acF GetState(YJv.oJ2 obj)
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
        public gxqi.Qxqy? GetOriginalLayerRect(YJv.oJ2 obj)
        {
            return originalLayerRects[obj];
        }

        /// <summary>
        /// Gets the original bounds of the specified object
        /// </summary>
        /// <returns>The original bounds</returns>
        public gxqi.Qxqy GetOriginalRect(YJv.oJ2 obj)
        {
            return originalRects[obj];
        }

        /// <summary>
        /// Gets the rotation of the specified object
        /// </summary>
        /// <returns>The original rotation</returns>
        public double GetOriginalRotation(YJv.oJ2 obj)
        {
            return originalRotations[obj];
        }

        /// <summary>
        /// Gets the original start point of the specified object
        /// </summary>
        /// <returns>The original start point</returns>
        public global::Geometry.Vector2D GetOriginalStartPoint(Connector connector)
        {
            return originalStartPoints[connector];
        }

        /// <summary>
        /// Gets the original end point of the specified object
        /// </summary>
        /// <returns>The original end point</returns>
        public global::Geometry.Vector2D GetOriginalEndPoint(Connector connector)
        {
            return originalEndPoints[connector];
        }
    }
}
