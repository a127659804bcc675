/*
 * Holds the state that drawing code reads during one render: the model being rendered, an
 * expression evaluator, a stack of reference diagrams, and mask, render and overlay flags along
 * with clip bounds, zoom and scale. PushReferenceDiagram adds a diagram to the end of that stack
 * and PopReferenceDiagram removes the newest one, so nested entries must unwind in reverse order.
 * While diagrams are on the stack, GetMasterOverrides resolves the overrides those diagrams apply
 * to an object. Only the model, the evaluator and the output-document flag are fixed at
 * construction; everything else is plain get/set storage. CreateRenderOptions copies part of this
 * state into a vA2o.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using EVXj;
using iygO;
using oM1j;
using pA5n = global::Geometry.Rect;
using rA2Q;
using rVaK;
using SOWk;
using xAkU;
using nycW;
using YVS5;

namespace cyNs
{
    public class RenderContext
    {
        /// <summary>
        /// Flags not passed here start false, except render option B, which is set true; zoom and
        /// scale both start at 1.0, so their product in CreateRenderOptions is 1.0 until either is
        /// changed.
        /// </summary>
        public RenderContext(PAk1 model, bool maskHiddenObjects = false, bool maskDynamicPanels = false,
            IxEvaluator evaluator = null)
        {
            ReferenceDiagrams = new List<ReferenceDiagramObject>();
            MaskHiddenObjects = maskHiddenObjects;
            MaskDynamicPanels = maskDynamicPanels;
            // A missing evaluator is replaced with a new one, so GetEvaluator never returns null.
            _evaluator = evaluator ?? new IxEvaluator();
            renderModel = model;
            // Whether the model's pFgw() result is an fM1T is evaluated once here and never
            // rechecked, unlike GetParentModel, which calls pFgw() on every call.
            parentIsOutputDocument = model.pFgw() is fM1T;
            SetRenderOptionB(true);
            SetZoom(1.0);
            SetScale(1.0);
            // Selection overlays show unless a caller turns them off (as in build C's twin).
            showSelection = true;
        }

        public IxEvaluator GetEvaluator()
        {
            return _evaluator;
        }

        public MasterOverrides GetMasterOverrides(Guid guid)
        {
            return GetMasterOverrides(guid, ReferenceDiagrams);
        }

        /// <summary>
        /// Each stack entry's bORZ() value, followed by guid, forms a path. Before an entry is
        /// checked, the first element of the path is dropped, so that entry's override keys are
        /// matched by Yygj against the part of the path below it. For diagrams [A, B] and guid G
        /// the path starts as [a, b, G]: A's overrides are checked against [b, G] and B's against
        /// [G].
        /// </summary>
        public static MasterOverrides GetMasterOverrides(Guid guid, List<ReferenceDiagramObject> referenceDiagramObjects)
        {
            var idPath = referenceDiagramObjects.Select((ReferenceDiagramObject x) => x.bORZ()).ToList();
            idPath.Add(guid);
            string text = null;
            CacheableImageSource image = default(CacheableImageSource);
            Guid? viewId = null;
            foreach (ReferenceDiagramObject referenceDiagramObject in referenceDiagramObjects)
            {
                idPath.RemoveAt(0);
                foreach (var keyValuePair in referenceDiagramObject.ObjectOverrides)
                {
                    AygU key = keyValuePair.Key;
                    MasterOverrides value = keyValuePair.Value;
                    // Outer entries are scanned first, so for each field the earliest match wins:
                    // text skips empty values, image skips the default value, and the view id is
                    // set by the first matching key whatever its value.
                    if (key.Yygj(idPath))
                    {
                        if (text == null && !StringExtensions.IsNullOrEmpty(value.Text))
                        {
                            text = value.Text;
                        }
                        if (image == default(CacheableImageSource))
                        {
                            image = value.Image;
                        }
                        if (viewId == null)
                        {
                            viewId = new Guid?(value.ViewId);
                        }
                    }
                }
            }

            // With an empty list no key is checked, and text, image and view id all stay null or
            // default.
            return new MasterOverrides(text, image, viewId);
        }

        /// <summary>
        /// Appends to the end of ReferenceDiagrams and passes PopReferenceDiagram to the returned
        /// object; because the pop removes the last entry, nested pushes must be released in
        /// reverse order.
        /// </summary>
        public IDisposable PushReferenceDiagram(ReferenceDiagramObject referenceDiagram)
        {
            ReferenceDiagrams.Add(referenceDiagram);
            return new dVSP(new dVau(PopReferenceDiagram), null);
        }

        public PAk1 GetRenderModel()
        {
            return renderModel;
        }

        /// <summary>
        /// Queries pFgw() again on each call instead of using the value cached for
        /// IsParentOutputDocument.
        /// </summary>
        public PAk1 GetParentModel()
        {
            return GetRenderModel().pFgw();
        }

        public bool MaskHiddenObjects
        {
            get
            {
                return maskHiddenObjects;
            }
            set
            {
                maskHiddenObjects = value;
            }
        }

        public bool GetMaskOptionA()
        {
            return maskOptionA;
        }

        public void SetMaskOptionA(bool value)
        {
            maskOptionA = value;
        }

        public bool MaskDynamicPanels
        {
            get
            {
                return maskDynamicPanels;
            }
            set
            {
                maskDynamicPanels = value;
            }
        }

        public bool MaskRepeaters
        {
            get
            {
                return maskRepeaters;
            }
            set
            {
                maskRepeaters = value;
            }
        }

        public bool MaskHyperlinks
        {
            get
            {
                return maskHyperlinks;
            }
            set
            {
                maskHyperlinks = value;
            }
        }

        public bool MaskImageMaps
        {
            get
            {
                return maskImageMaps;
            }
            set
            {
                maskImageMaps = value;
            }
        }

        public bool GetMaskOptionB()
        {
            return maskOptionB;
        }

        public void SetMaskOptionB(bool value)
        {
            maskOptionB = value;
        }

        public bool RepeaterMode
        {
            get
            {
                return repeaterMode;
            }
            set
            {
                repeaterMode = value;
            }
        }

        public bool GetRenderOptionA()
        {
            return renderOptionA;
        }

        public void SetRenderOptionA(bool value)
        {
            renderOptionA = value;
        }

        public bool GetRenderOptionB()
        {
            return renderOptionB;
        }

        public void SetRenderOptionB(bool value)
        {
            renderOptionB = value;
        }

        public bool GetRenderOptionC()
        {
            return renderOptionC;
        }

        public void SetRenderOptionC(bool value)
        {
            renderOptionC = value;
        }

        public bool GetRenderOptionD()
        {
            return renderOptionD;
        }

        public void SetRenderOptionD(bool value)
        {
            renderOptionD = value;
        }

        public pA5n? GetClipBounds()
        {
            return clipBounds;
        }

        public void SetClipBounds(pA5n? value)
        {
            clipBounds = value;
        }

        public double GetZoom()
        {
            return zoom;
        }

        public void SetZoom(double value)
        {
            zoom = value;
        }

        public double GetScale()
        {
            return scale;
        }

        public void SetScale(double value)
        {
            scale = value;
        }

        public bool GetRenderOptionE()
        {
            return renderOptionE;
        }

        public void SetRenderOptionE(bool value)
        {
            renderOptionE = value;
        }

        public bool GetRenderOptionF()
        {
            return renderOptionF;
        }

        public void SetRenderOptionF(bool value)
        {
            renderOptionF = value;
        }

        public bool IsParentOutputDocument()
        {
            return parentIsOutputDocument;
        }

        public bool GetRenderOptionG()
        {
            return renderOptionG;
        }

        public void SetRenderOptionG(bool value)
        {
            renderOptionG = value;
        }

        /// <summary>
        /// Flags read before objects are drawn (build C's twin holds the same ones): whether
        /// selection overlays show at all, the editor highlight overlay, whether forced-visible
        /// objects apply, and the layer isolation override that previews set.
        /// </summary>
        public bool lyNd()
        {
            return showSelection;
        }

        public bool VyNl()
        {
            return editorHighlight;
        }

        public void MyN6(bool value)
        {
            editorHighlight = value;
        }

        public bool yyc1()
        {
            return conditionStates;
        }

        public void hyN4(bool value)
        {
            conditionStates = value;
        }

        public bool uycV()
        {
            return isolationOverride;
        }

        public void jycI(bool value)
        {
            isolationOverride = value;
        }

        /// <summary>
        /// The values are copied at call time, so later setter calls do not change options that
        /// were already created. Zoom and scale are combined into one factor: zoom 2.0 and scale
        /// 0.5 give 1.0.
        /// </summary>
        public vA2o CreateRenderOptions()
        {
            return new vA2o
            {
                lA2f = GetRenderModel(),
                TA2v = IsParentOutputDocument(),
                xA2n = GetZoom() * GetScale(),
                PA2e = GetClipBounds(),
                JA20 = GetRenderOptionC()
            };
        }

        /// <summary>
        /// Calling RemoveAt(-1) on an empty list throws ArgumentOutOfRangeException, so every pop
        /// needs an earlier push to match it.
        /// </summary>
        private void PopReferenceDiagram()
        {
            ReferenceDiagrams.RemoveAt(ReferenceDiagrams.Count - 1);
        }

        private readonly IxEvaluator _evaluator;
        /// <summary>
        /// Public and mutable; GetMasterOverrides(Guid) reads whatever the list holds at call time,
        /// starting with the oldest entry pushed.
        /// </summary>
        public List<ReferenceDiagramObject> ReferenceDiagrams;
        private readonly PAk1 renderModel;
        private bool maskHiddenObjects;
        private bool maskOptionA;
        private bool maskDynamicPanels;
        private bool maskRepeaters;
        private bool maskHyperlinks;
        private bool maskImageMaps;
        private bool maskOptionB;
        private bool repeaterMode;
        private bool renderOptionA;
        private bool renderOptionB;
        private bool renderOptionC;
        private bool renderOptionD;
        private pA5n? clipBounds;
        private double zoom;
        private double scale;
        private bool renderOptionE;
        private bool renderOptionF;
        /// <summary>
        /// Left null by the constructor.
        /// </summary>
        public RichTextExporter TextExporter;
        private readonly bool parentIsOutputDocument;
        private bool renderOptionG;
        private bool showSelection;
        private bool editorHighlight;
        private bool conditionStates;
        private bool isolationOverride;
    }
}
