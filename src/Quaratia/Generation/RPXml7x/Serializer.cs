/*
 * Writes dynamic panels, layers, tree nodes, vector shapes, screenshots, placeholders,
 * diagram-object lists, diagrams and style data through an IXmlSerializer, with every property
 * name taken from StringTable. Named arrays and objects are written by calling WritePropertyName
 * and then opening a BeginArray or BeginObject scope in a using block, so the scope closes when
 * the block ends. ProjectSerializationConcept is the shared lookup for all methods: package names
 * by id, names for compact type ids, and style overrides for whole shapes or their parts. A
 * diagram is written as its id, name and type, then its propagated objects, its interactions and
 * its per-type styles.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace Quaratia.Generation.RPXml7x
{
    public static partial class Serializer
    {
        /// <summary>
        /// Pin settings are written only for fixed panels. The percent-width, scrollbar, fit and
        /// propagate values and the state array are written for every panel.
        /// </summary>
        private static void SerializeDynamicPanel(IXmlSerializer xmlSerializer, ProjectSerializationConcept projectSerializationConcept, DynamicPanel panel)
        {
            if (panel.IsFixed)
            {
                string horizontalAlignment;
                // Center and Far have their own strings, and Near or any other alignment falls to
                // the else branch.
                if (panel.HorizontalPinAlignment == PinAlignment.Center)
                {
                    horizontalAlignment = StringTable.Get(180428);
                }
                else if (panel.HorizontalPinAlignment == PinAlignment.Far)
                {
                    horizontalAlignment = StringTable.Get(80552);
                }
                else
                {
                    horizontalAlignment = StringTable.Get(80540);
                }
                xmlSerializer.WriteValue(StringTable.Get(284348), horizontalAlignment, false, false);
                // A non-Near alignment writes the pin margin, while Near writes the panel's
                // absolute X. For example, Far with margin 10 writes 10, and Near at X = 200
                // writes 200.
                xmlSerializer.WriteDouble(StringTable.Get(284382), panel.HorizontalPinAlignment != PinAlignment.Near ? panel.HorizontalPinMargin : panel.Location.X, false);

                string verticalAlignment;
                if (panel.VerticalPinAlignment == PinAlignment.Center)
                {
                    verticalAlignment = StringTable.Get(137784);
                }
                else if (panel.VerticalPinAlignment == PinAlignment.Far)
                {
                    verticalAlignment = StringTable.Get(80566);
                }
                else
                {
                    verticalAlignment = StringTable.Get(80530);
                }
                xmlSerializer.WriteValue(StringTable.Get(284428), verticalAlignment, false, false);
                // Same rule as the horizontal value: a non-Near alignment writes the margin, and
                // Near writes Location.Y.
                xmlSerializer.WriteDouble(StringTable.Get(284458), panel.VerticalPinAlignment != PinAlignment.Near ? panel.VerticalPinMargin : panel.Location.Y, false);

                xmlSerializer.WriteBool(StringTable.Get(284500), panel.KeepPinnedInFront, false);
            }

            // Percent width is marked with the integer 1 and is omitted otherwise, so a missing
            // value means fixed width.
            if (panel.IsPercentWidth)
            {
                xmlSerializer.WriteInt(StringTable.Get(284536), 1, false);
            }

            xmlSerializer.WriteValue(StringTable.Get(284564), PanelFunctions.BigName(panel.Scrollbars), false, false);
            xmlSerializer.WriteBool(StringTable.Get(283860), panel.FitToContent, false);
            xmlSerializer.WriteBool(StringTable.Get(284270), panel.Propagate, false);

            // The property name comes before BeginArray so the array becomes its value. States are
            // written in PanelStates order, and each state writes itself.
            xmlSerializer.WritePropertyName(StringTable.Get(284588), false);
            using (xmlSerializer.BeginArray())
            {
                foreach (var state in panel.PanelStates)
                {
                    state.Serialize(xmlSerializer, projectSerializationConcept);
                }
            }
        }

        /// <summary>
        /// Every object in the layer is written, whatever its Propagate flag, unlike the collection
        /// Serialize with its propagatedOnly default. The layer's own Propagate flag comes after
        /// the array.
        /// </summary>
        private static void SerializeLayer(IXmlSerializer xmlSerializer, ProjectSerializationConcept projectSerializationConcept, Layer layer)
        {
            xmlSerializer.WritePropertyName(StringTable.Get(284608), false);
            using (xmlSerializer.BeginArray())
            {
                foreach (var diagramObject in layer.DiagramObjects)
                {
                    SerializeDiagramObject(diagramObject, xmlSerializer, projectSerializationConcept);
                }
            }

            xmlSerializer.WriteBool(StringTable.Get(284270), layer.Propagate, false);
        }

        private static void SerializeTreeNode(IXmlSerializer xmlSerializer, TreeNodeObject treeNode)
        {
            xmlSerializer.WriteGuid(StringTable.Get(284620), treeNode.VectorShape.EmsJ(), false);

            // Leaf nodes omit the expanded flag, and it is written only when ChildNodes has at
            // least one element.
            if (Sequences.Any<TreeNodeObject>(treeNode.ChildNodes))
            {
                xmlSerializer.WriteBool(StringTable.Get(284650), treeNode.IsExpanded, false);
            }
        }

        private static void SerializeVectorShape(IXmlSerializer xmlSerializer, ProjectSerializationConcept projectSerializationConcept, VectorShape shape)
        {
            // This one result is written as a flag and also decides whether the part list and
            // style object below are written.
            bool generateCompound = shape.GenerateCompoundForStyle(true);
            xmlSerializer.WriteBool(StringTable.Get(284674), generateCompound, false);

            if (generateCompound)
            {
                // There is one part name per compound rectangle, made by formatting the
                // string-table pattern with the index. Three rectangles give names formatted with
                // 0, 1 and 2.
                var partNames = new string[shape.AllCompoundRectangles.Count];
                for (int i = 0; i < partNames.Length; i++)
                {
                    partNames[i] = string.Format(StringTable.Get(284710), i);
                }

                // The names array and the style object that follows use the same names in the same
                // order.
                xmlSerializer.WritePropertyName(StringTable.Get(284730), false);
                using (xmlSerializer.BeginArray())
                {
                    foreach (var partName in partNames)
                    {
                        xmlSerializer.WriteStringValue(partName, false);
                    }
                }

                xmlSerializer.WritePropertyName(StringTable.Get(265690), false);
                using (xmlSerializer.BeginObject())
                {
                    foreach (var partName in partNames)
                    {
                        xmlSerializer.WritePropertyName(partName, false);
                        // Every part gets an object, even one that stays empty because the concept
                        // returns null overrides for that part.
                        using (xmlSerializer.BeginObject())
                        {
                            var partOverrides = projectSerializationConcept.GetPartStyleOverrides(shape, partName);
                            if (partOverrides != null)
                            {
                                SerializeStyleOverrides(xmlSerializer, projectSerializationConcept, partOverrides);
                            }
                        }
                    }

                    // Overrides for the whole shape are written as direct keys of the same object,
                    // after all the part entries.
                    var overrides = projectSerializationConcept.GetStyleOverrides(shape);
                    if (overrides != null)
                    {
                        SerializeStyleOverrides(xmlSerializer, projectSerializationConcept, overrides);
                    }
                }
            }

            // Text-rectangle edges are written as values relative to the shape size. Each edge is
            // skipped when it matches its default within 1e-05: 0 for the top and left, 1 for the
            // bottom and right.
            if (ShapeFunctions.HasTextRectangle(shape.Shape))
            {
                var textRectangle = shape.RelativeRectangleForText();
                var topLeft = textRectangle.TopLeft() / shape.Size;
                var bottomRight = textRectangle.BottomRight() / shape.Size;

                // For example, a top of 0.000004 counts as zero and is not written, while 0.1 is
                // written.
                if (!Tolerance.IsZero(topLeft.Y, 1e-05))
                {
                    xmlSerializer.WriteDouble(StringTable.Get(284766), topLeft.Y, false);
                }
                if (!Tolerance.IsOne(bottomRight.Y, 1e-05))
                {
                    xmlSerializer.WriteDouble(StringTable.Get(284798), bottomRight.Y, false);
                }
                if (!Tolerance.IsZero(topLeft.X, 1e-05))
                {
                    xmlSerializer.WriteDouble(StringTable.Get(284836), topLeft.X, false);
                }
                if (!Tolerance.IsOne(bottomRight.X, 1e-05))
                {
                    xmlSerializer.WriteDouble(StringTable.Get(284870), bottomRight.X, false);
                }
            }

            // A reference is written only when the id is non-empty and is a key in the package
            // names. The value is the package name plus a fixed suffix, the same format Screenshot
            // uses.
            if (shape.ReferencePageOrFolderId != Guid.Empty && projectSerializationConcept.GetPackageNames().ContainsKey(shape.ReferencePageOrFolderId))
            {
                string packageReference = projectSerializationConcept.GetPackageNames()[shape.ReferencePageOrFolderId] + StringTable.Get(71792);
                xmlSerializer.WriteValue(StringTable.Get(284906), packageReference, false, false);
            }
        }

        /// <summary>
        /// Each tuple supplies the property (Item1), the object type (Item2), the value (Item3) and
        /// the state (Item4). The key is the optional state plus separator, then the property name,
        /// the separator and the type name.
        /// </summary>
        private static void SerializeStyleOverrides(IXmlSerializer xmlSerializer, ProjectSerializationConcept projectSerializationConcept, IEnumerable<(object, ObjectType, string, string)> overrides)
        {
            foreach (var entry in overrides)
            {
                // A null object type gives an empty type name, so the key ends with the separator.
                string typeName = !ObjectTypes.IsNull(entry.Item2) ? projectSerializationConcept.GetNameOfCompactId(entry.Item2.Id) : "";
                string state = entry.Item4;
                // With state S, property P and type T, the key is S, separator, P, separator, T.
                // Without a state it is P, separator, T.
                string prefix = !StringChecks.IsNullOrEmpty(state) ? state + StringTable.Get(105606) : "";
                string key = prefix + GetPropertyName(entry.Item1) + StringTable.Get(105606) + typeName;
                xmlSerializer.WriteValue(key, entry.Item3, false, false);
            }
        }

        private static void SerializeScreenshot(IXmlSerializer xmlSerializer, ProjectSerializationConcept projectSerializationConcept, Screenshot screenshot)
        {
            // Nothing is written without a referred package id and its info. An id missing from
            // the package names also writes nothing.
            if (screenshot.ReferredPackageId == Guid.Empty || screenshot.ReferredPackageInfo == null)
            {
                return;
            }

            if (projectSerializationConcept.GetPackageNames().ContainsKey(screenshot.ReferredPackageId))
            {
                string packageReference = projectSerializationConcept.GetPackageNames()[screenshot.ReferredPackageId] + StringTable.Get(71792);
                xmlSerializer.WriteValue(StringTable.Get(284906), packageReference, false, false);
            }
        }

        private static void SerializePlaceholder(IXmlSerializer xmlSerializer, PlainTextObject textObject)
        {
            // Only the first style of the Hint state is checked, and FirstOrDefault gives the
            // default value when there is none.
            var hintStyle = Sequences.FirstOrDefault<StyleMap>(textObject.GetStyles(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Hint));

            // The placeholder is written when hints are supported and either text or a non-empty
            // hint style exists. The written text can therefore lack content when only the hint
            // style is set.
            if (textObject.SupportsHint && (StringChecks.HasText(textObject.PlaceholderText) || StyleMaps.IsNotEmpty(hintStyle)))
            {
                xmlSerializer.WriteValue(StringTable.Get(284942), textObject.PlaceholderText, false, false);
            }
        }

        /// <summary>
        /// With the default propagatedOnly, objects whose Propagate is not true are skipped.
        /// Passing false writes every object in the order given.
        /// </summary>
        public static void Serialize(this IEnumerable<DiagramObject> self, IXmlSerializer xmlSerializer, ProjectSerializationConcept projectSerializationConcept, bool propagatedOnly = true)
        {
            xmlSerializer.WritePropertyName(StringTable.Get(284976), false);
            using (xmlSerializer.BeginArray())
            {
                IEnumerable<DiagramObject> diagramObjects;
                if (propagatedOnly)
                {
                    diagramObjects = Sequences.Where<DiagramObject>(self, p => p.Propagate == true);
                }
                else
                {
                    diagramObjects = self;
                }

                foreach (var diagramObject in diagramObjects)
                {
                    SerializeDiagramObject(diagramObject, xmlSerializer, projectSerializationConcept);
                }
            }
        }

        public static void Serialize(this ObjectSerializationConcept self, IXmlSerializer xmlSerializer, ProjectSerializationConcept projectSerializationConcept)
        {
            using (xmlSerializer.BeginObject())
            {
                xmlSerializer.WriteGuid(StringTable.Get(53298), self.Diagram.GetPersistentId(), false);
                xmlSerializer.WriteValue(StringTable.Get(214822), self.Diagram.Name, false, false);
                xmlSerializer.WriteValue(StringTable.Get(214688), self.Diagram.TypeName, false, false);

                // True is passed explicitly, so a diagram writes only its propagated objects.
                self.DiagramObjects.Serialize(xmlSerializer, projectSerializationConcept, true);

                xmlSerializer.WritePropertyName(StringTable.Get(265562), false);
                // The property name is written first, and SerializeInteractions supplies its value
                // in the Full format.
                SerializeInteractions(self.GetInteractionMetadata(), xmlSerializer, projectSerializationConcept, InteractionFormat.Full);

                xmlSerializer.WritePropertyName(StringTable.Get(265576), false);
                using (xmlSerializer.BeginObject())
                {
                    foreach (var referencesKeyValuePair in self.GetObjectTypeStyles())
                    {
                        string refTypeString;
                        // Style projects key each entry by formatting the key itself with a
                        // string-table format. Other projects look up the key's compact-id name in
                        // the concept.
                        if (self.GetProject() is StyleProject)
                        {
                            refTypeString = referencesKeyValuePair.Key.ToString(StringTable.Get(49976));
                        }
                        else
                        {
                            refTypeString = projectSerializationConcept.GetNameOfCompactId(referencesKeyValuePair.Key);
                        }

                        // Without a name, both the property name and its style are skipped, so an
                        // unknown type drops out of the output and the object stays well formed.
                        if (refTypeString != null)
                        {
                            xmlSerializer.WritePropertyName(refTypeString, false);
                            // Type styles are written with no property set, no id and no options.
                            referencesKeyValuePair.Value.Serialize(xmlSerializer, projectSerializationConcept, null, false, null);
                        }
                    }
                }
            }
        }

        public static void Serialize(this StyleData self, IXmlSerializer xmlSerializer, ProjectSerializationConcept projectSerializationConcept, IPropertySet<Quaratia.Constants.PName> properties = null, bool writeId = false, StyleWriteOptions options = null)
        {
            using (xmlSerializer.BeginObject())
            {
                if (writeId)
                {
                    xmlSerializer.WriteGuid(StringTable.Get(53298), self.Id, false);
                }

                // Properties is passed by ref, so the header step may replace the set before
                // SerializeProperties reads it. The header must therefore run first.
                SerializeStyleHeader(self, xmlSerializer, projectSerializationConcept, options, ref properties);
                SerializeProperties(StyleMaps.ToPropertyList(self.Props), xmlSerializer, projectSerializationConcept, properties);
            }
        }
    }
}
