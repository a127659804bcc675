/*
 * Implements editing commands on the current Selection: splitting vector shapes into one shape per
 * sub-path, merging several into one, converting, mirroring and flipping, resetting properties,
 * changing z-order, locking, and creating, moving, removing, locking and unlocking ruler guides.
 * Most commands call UGVW first, gather the selected VectorShape objects, build CL3.EditBase edits
 * without changing the shapes, and pass them as one yLB.CompositeEdit to SGpA with true, so each
 * command is applied as a single unit. The ruler guide region also computes the print extent along
 * each axis and collects the guide sets to show, each paired with an integer strength.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace sQP
{
    public partial class HQ4: GridDefinitions.GridDefinition
    {
        public void XGpb()
        {
            UGVW();
            List<Quaratia.DocumentModel.Objects.VectorShape> shapes=Selection.OfType<Quaratia.DocumentModel.Objects.VectorShape>().ToList();
            // Returns unless at least one shape has two or more sub-paths, but once past this
            // check every selected shape, including single-path ones, is passed to
            // BreakApartActions.
            if (!shapes.Any(shape => shape.WorldPoints().Count() > 1))
            {
                return;
            }
            List<CL3.EditBase> actions=new List<CL3.EditBase>(shapes.SelectMany(BreakApartActions));
            // Nothing is submitted when no edits were produced, so an empty composite never
            // reaches SGpA.
            if (!actions.Any())
            {
                return;
            }
            SGpA(new yLB.CompositeEdit(actions), true);
        }

        /// <summary>
        /// Builds the edits that split one shape. Given sub-paths A, B and C, the shape keeps only
        /// A, and B and C each become a new shape when they hold at least one point whose FromModel
        /// is IXwg. Sub-paths without such a point are not recreated.
        /// </summary>
        private IEnumerable<CL3.EditBase> BreakApartActions(Quaratia.DocumentModel.Objects.VectorShape shape)
        {
            mRL.NRt owner=shape.GetContainingDesign();
            List<List<prKE.frKT>> worldPoints=shape.WorldPoints().ToList();
            // A shape with no sub-paths yields no edits.
            if (!worldPoints.Any())
            {
                return new List<CL3.EditBase>();
            }
            List<CL3.EditBase> news = new List<CL3.EditBase>();
            List<Quaratia.DocumentModel.Objects.VectorShape> newShapes = new List<Quaratia.DocumentModel.Objects.VectorShape>();
            // The shape is switched to Vector first so the point edit below applies to a vector
            // shape.
            if (!l50.i5Q.oqiA(shape.Shape))
            {
                news.Add(Quaratia.DocumentModel.Objects.VectorShapeEdit.DoShapeChange(shape, Quaratia.Platform.Shape.Vector, false));
            }
            // ggjS is called on the shape itself rather than through an edit, so this change
            // happens as soon as the edits are built.
            shape.ggjS(0, 0);
            news.Add(Quaratia.DocumentModel.Objects.VectorShapeEdit.DoBezierPointsEdit(shape, new List<List<prKE.frKT>>{worldPoints[0]}));
            foreach (List<prKE.frKT> points in worldPoints.Skip(1))
            {
                if (points.Any(p=>p.FromModel==prKE.frKT.H4le.IXwg))
                {
                    // Each new shape is created in the same design as the original and takes its
                    // sub-path as its only control points before yg7x is applied with the
                    // original.
                    Quaratia.DocumentModel.Objects.VectorShape newShape = new Quaratia.DocumentModel.Objects.VectorShape (shape.GetContainingDesign().TngZ(), Quaratia.Platform.Shape.Vector, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
                    newShape.SetLocSizeAndControlPoints(new List<List<prKE.frKT>>{points }, false);
                    newShape.yg7x(shape, false);
                    newShapes.Add(newShape);
                    newShape.ggjS(0, 0);
                }
            }
            // These two edits are added even when no new shape was made. The second passes the
            // original's wgOr() value plus one.
            news.Add(iGvh(newShapes, shape.GetLayer(), default(irxv.srxh), null, false));
            news.Add(c1G.D1q.gq2x(owner, newShapes, shape.wgOr() + 1));
            return news;
        }

        /// <summary>
        /// A null points list selects the deleting branch. Otherwise combinedShape receives points
        /// as its Bezier points and every shape in Shapes gets a vGvQ edit.
        /// </summary>
        private void SetScreenPointsAndUndoMethod1(IEnumerable<Quaratia.DocumentModel.Objects.VectorShape> Shapes, List<List<prKE.frKT>> points, Quaratia.DocumentModel.Objects.VectorShape combinedShape)
        {
            bool deleting = points==null;
            List<CL3.EditBase> newActions=Shapes.Select<Quaratia.DocumentModel.Objects.VectorShape, CL3.EditBase>(shape =>
                                                    {
                                                        // When deleting, shapes for which isNotAttached is
                                                        // false produce null and are dropped by Nonnull.
                                                        if(deleting && !isNotAttached(shape))
                                                        {
                                                            return null;
                                                        }
                                                        return vGvQ(new[]{shape}, shape.GetLayer(), Quaratia.DocumentModel.RetainAnn.None);
                                                    }).Nonnull().ToList();
            if(deleting)
            {
                newActions.Add(vGvQ(new[]{combinedShape}, combinedShape.GetLayer(), Quaratia.DocumentModel.RetainAnn.None));
            }
            else
            {
                if (!l50.i5Q.oqiA(combinedShape.Shape))
                {
                    newActions.Add(Quaratia.DocumentModel.Objects.VectorShapeEdit.DoShapeChange(combinedShape, Quaratia.Platform.Shape.Vector, false));
                }
                newActions.Add(Quaratia.DocumentModel.Objects.VectorShapeEdit.DoBezierPointsEdit(combinedShape, points));
            }
            // All edits are submitted together, then DGv1 runs. qGvu is applied to combinedShape
            // only when points were given.
            SGpA(new yLB.CompositeEdit(newActions), true);
            DGv1(false, false);
            if(points!=null)
            {
                qGvu(combinedShape);
            }
        }

        /// <summary>
        /// Converts the selected shapes to vector shapes.
        /// </summary>
        public void SGpC()
        {
            UGVW();
            List<Quaratia.DocumentModel.Objects.VectorShape> localShapes=Selection.OfType<Quaratia.DocumentModel.Objects.VectorShape>().Where(s=>s.S5Ix()).ToList();
            // Nothing is submitted when no selected shape satisfies S5Ix.
            if (localShapes.Any())
            {
                SGpA(Quaratia.DocumentModel.Objects.VectorShapeEdit.DoShapeChange(localShapes, Quaratia.Platform.Shape.Vector, false), true);
            }
        }
        /// <summary>
        /// Shapes that satisfy S5Ix are first converted to Vector, then func is applied to every
        /// selected shape. Both steps go into one composite so they are applied together.
        /// </summary>
        private void ProcessMultipleShapesMethod2(Func<Quaratia.DocumentModel.Objects.VectorShape, CL3.EditBase> func)
        {
            UGVW();
            List<Quaratia.DocumentModel.Objects.VectorShape> shapes=Selection.OfType<Quaratia.DocumentModel.Objects.VectorShape>().ToList();
            if(shapes.Any())
            {
                yLB.CompositeEdit actions = new yLB.CompositeEdit(Array.Empty<CL3.EditBase>());
                List<Quaratia.DocumentModel.Objects.VectorShape> nonshapeInstances=shapes.Where(s => s.S5Ix()).ToList();
                if (nonshapeInstances.Any())
                {
                    actions.Add(Quaratia.DocumentModel.Objects.VectorShapeEdit.DoShapeChange(nonshapeInstances, Quaratia.Platform.Shape.Vector, false));
                }
                actions.Add(new yLB.CompositeEdit(shapes.Select(func)));
                SGpA(actions, true);
            }
        }
        public void qGpt()
        {
            UGVW();
            List<Quaratia.DocumentModel.Objects.VectorShape> shapes=Selection.OfType<Quaratia.DocumentModel.Objects.VectorShape>().ToList();
            if(!shapes.Any()){return;}
            yLB.CompositeEdit actions=new yLB.CompositeEdit(Array.Empty<CL3.EditBase>());
            // Only shapes whose ygzu() is not null get a DuUJ edit with the Default value. The
            // others produce null and are filtered out.
            actions.Add(new yLB.CompositeEdit(shapes.Select(shape=>shape.ygzu()==null ? null : Quaratia.DocumentModel.Objects.ObjectPropertiesEdit.DuUJ(shape,ecIy.OD8j.nCeG.Default)).Nonnull()));
            // The edit is submitted only when kg8Q() on the composite yields something.
            if(actions.kg8Q().Any()){SGpA(actions, true);}
        }
        public void UGpz(bool isHorizontal)
        {
            ProcessMultipleShapesMethod2(shape => SetHorizontalFunc3(shape, isHorizontal));
        }

        public void OGvr()
        {
            // Each shape receives the negation of its own current flag, so in a mixed selection
            // every shape flips independently.
            ProcessMultipleShapesMethod2(shape => VFnN(shape, !shape.MirroredHorizontally));
        }

        public void OGvj()
        {
            ProcessMultipleShapesMethod2(shape => SetVerticalFunc2(shape, !shape.CvxT));
        }

        public void CombineShapes()
        {
            UGVW();
            // ExpandLayers with false expands layers in the selection before vector shapes are
            // picked, so shapes inside selected layers take part.
            List<Quaratia.DocumentModel.Objects.VectorShape> newShapes=CRj.LogicExtensions.ExpandLayers(Selection, false).OfType<Quaratia.DocumentModel.Objects.VectorShape>().ToList();
            // At least two vector shapes are needed. The first one survives and receives all the
            // paths.
            if(newShapes.Count > 1)
            {
                List<Quaratia.DocumentModel.Objects.VectorShape> otherShapes=newShapes.Skip(1).ToList();
                Quaratia.DocumentModel.Objects.VectorShape combinedShape=newShapes.First();
                // Sub-paths are appended in selection order. For example, if the first shape has
                // one path and the second has two, the combined shape ends up with three.
                List<List<prKE.frKT>> points=combinedShape.WorldPoints().ToList();
                foreach(Quaratia.DocumentModel.Objects.VectorShape shape in otherShapes)
                {
                    points.AddRange(shape.WorldPoints());
                }
                SetScreenPointsAndUndoMethod1(otherShapes, points, combinedShape);
            }
        }

        public void PGvG(IEnumerable<RulerGuides.RulerGuideInfo> guides)
        {
            SGpA(new ecI.Hc9(Quaratia.DocumentModel.Edit.RulerGuideEditType.Add, Client.MF3x().agK7().DocumentReference, Diagram.Xgrr(), guides), true);
            // After adding, page or global guide display is switched on according to which kinds
            // were added, so the new guides are visible.
            if (guides.Any(guide=> guide.IsGlobal())){Wrkl.irkj.ShowGlobalGuides.Info.Value=true;}
            if (guides.Any(guide => !guide.IsGlobal())) { Wrkl.irkj.ShowPageGuides.Info.Value = true; }
        }

        public void EGvO(System.Collections.Generic.IEnumerable<ValueTypes.ValuePair<RulerGuides.RulerGuide, int>> moves)
        {
            // Each pair couples a guide with an integer value that is handed to the Move edit.
            SGpA(new ecI.Hc9(Quaratia.DocumentModel.Edit.RulerGuideEditType.Move, moves), true);
        }

        public void MGv2(IEnumerable<RulerGuides.RulerGuide> guides)
        {
            SGpA(new ecI.Hc9(Quaratia.DocumentModel.Edit.RulerGuideEditType.Remove, guides), true);
        }

        public void JGvg(IEnumerable<RulerGuides.RulerGuide> guides)
        {
            SGpA(new ecI.Hc9(Quaratia.DocumentModel.Edit.RulerGuideEditType.Lock, guides), true);
        }

        public void aGvq(IEnumerable<RulerGuides.RulerGuide> guides)
        {
            SGpA(new ecI.Hc9(Quaratia.DocumentModel.Edit.RulerGuideEditType.UnLock, guides), true);
        }


        #region RulerGuides

        bool Portrait => Client.DocumentSettings.IsPrintPortrait;

        public double eGCV()
        {
            // KYw is applied to the document settings before any of them are read.
            Gei.deX.KYw(Client.DocumentSettings);
            Quaratia.Core.Document settings=Client.DocumentSettings;
            // Portrait reads the print width and landscape reads the height. The margin width is
            // subtracted either way. For example, width 8.5, margin width 1 and resolution 96 give
            // (8.5 - 1) * 96 = 720.
            double length=Portrait ? settings.PrintSize.Width : settings.PrintSize.Height;
            return (length - settings.PrintMargins.Width) * settings.PrintResolution;
        }

        public double sGCp()
        {
            Gei.deX.KYw(Client.DocumentSettings);
            Quaratia.Core.Document settings=Client.DocumentSettings;
            // This mirrors eGCV on the other axis, subtracting the margin height.
            double length=Portrait ? settings.PrintSize.Height : settings.PrintSize.Width;
            return (length - settings.PrintMargins.Height) * settings.PrintResolution;
        }

        /// <summary>
        /// Collects the guide sets to show along one axis, each with an integer strength. The Y
        /// axis is used by default and the X axis when bXAxisGuide is true.
        /// </summary>
        BGc.IGt<int> AxisGuidesFromDocument(bool bXAxisGuide =false)
        {
            BGc.IGt<int> iementAndStrengths = new BGc.IGt<int>();
            olb.ElV scaleTransform =HGNS();
            dln.ulx rotationTransform =UGNy();

            double origin;
            if (!bXAxisGuide)
            {
                origin = Diagram.LFbL().Y;
            }
            else
            {
                origin = Diagram.LFbL().X;
            }
            // The diagram origin on the chosen axis is rounded away from zero to become the
            // strength of the global, adaptive and print sets. For example, 2.5 becomes 3 and -2.5
            // becomes -3.
            int adaptiveAspectGuideStrength = (int)Math.Round(origin, 0, MidpointRounding.AwayFromZero);

            if (ShowPageGuides)
            {
                // page guides
                iementAndStrengths.Add(AIP.HorizontalVerticalGuidesCollectionExtension.Lg5f(AIP.HorizontalVerticalGuidesCollectionExtension.Wg5K(AIP.HorizontalVerticalGuidesCollectionExtension.ForView(Diagram.Xgrr().vgyC(), scaleTransform, rotationTransform), bXAxisGuide), 0));
            }

            // global guides
            List<RulerGuides.RulerGuide> globalGuides=AIP.HorizontalVerticalGuidesCollectionExtension.Wg5K(AIP.HorizontalVerticalGuidesCollectionExtension.ForView(Diagram.pFVH().DocumentReference.vgyC(), scaleTransform, rotationTransform), bXAxisGuide).ToList();
            if (ShowGlobalGuides)
            {
                iementAndStrengths.Add(AIP.HorizontalVerticalGuidesCollectionExtension.Lg5f(AIP.HorizontalVerticalGuidesCollectionExtension.Regular(globalGuides), adaptiveAspectGuideStrength));
            }

            if (ShowAdaptiveGuides)
            {
                // The adaptive set is filtered again through Wg5K with false, whatever axis was
                // asked for.
                iementAndStrengths.Add(AIP.HorizontalVerticalGuidesCollectionExtension.Lg5f(AIP.HorizontalVerticalGuidesCollectionExtension.Wg5K(AIP.HorizontalVerticalGuidesCollectionExtension.Adaptive(globalGuides), false), adaptiveAspectGuideStrength));
            }

            if (ShowPrintGuides)
            {
                iementAndStrengths.Add(AIP.HorizontalVerticalGuidesCollectionExtension.Lg5f(AIP.HorizontalVerticalGuidesCollectionExtension.Print(globalGuides), adaptiveAspectGuideStrength));
            }

            return iementAndStrengths;
        }

        #endregion RulerGuides


        public void BGvn(Quaratia.DocumentModel.Edit.ZOrderEditAction action)
        {
            mRL.NRt diagram=CRj.LogicExtensions.Diagram(Selection);
            var actions=c1G.D1q.cq2m(action,diagram,Selection);
            // A null result from cq2m means there is nothing to reorder, so UGVW is not called and
            // no edit is submitted.
            if(actions!=null)
            {
                UGVW();
                SGpA(actions, true);
            }
        }

        public void LockObjects()
        {
            // Vc2 is built from the selection before any flag changes. The using block disposes
            // the scope even if setting a flag throws.
            using (xGp6(new CcW.Vc2(Selection), true))
            {
                foreach (FRF.sR1 selectable in Selection)
                {
                    selectable.IsLocked = true;
                }
            }
        }

        public void UnlockObjects()
        {
            // If no selected item is locked, bq5P is called with the message and nothing changes.
            if (!CRj.LogicExtensions.Locked(Selection).ToList().Any()) { B7o.O78.bq5P("Failed to find selection!"); return; }
            using (xGp6(new CcW.Vc2(Selection), true))
            {
                // Every selected item is unlocked, not only the ones that were locked.
                foreach (FRF.sR1 selectable in Selection)
                {
                    selectable.IsLocked = false;
                }
            }
        }
    }
}
