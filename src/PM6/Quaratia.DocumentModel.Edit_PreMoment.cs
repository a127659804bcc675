/*
 * Implements the editor's selection, arrangement, ruler-guide and print-size commands on one
 * shared Selection. Most commands either build an edit object and pass it to mMUh with true, or
 * wrap direct property changes in an eMUM scope. Selection changes all go through Selection and
 * then call aMSj(EventArgs.Empty). Every path except ClearSelection without updateView also calls
 * XMNA() first. Adding to or replacing the selection runs the candidate items through
 * BuildSelection, which keeps only objects sharing one container and can re-map them onto a layer.
 */
namespace PM6
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quaratia;
    using Quaratia.DocumentModel;
    using Quaratia.DocumentModel.Edit;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;

    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        /// <summary>
        /// 转换选中的矢量形状
        /// </summary>
        public void ConvertToPoints()
        {
            iMSx();
            // iMSx() runs before the selection is read, even when the method then returns with
            // nothing to convert.
            List<VectorShape> shapes = Selection.OfType<VectorShape>().ToList();
            if (!shapes.Any())
            {
                return;
            }

            var edit = new gcD.wce(Array.Empty<global::MelsaVanLib.Edits.CommandEditBase>());
            edit.Add(Wgh.zgc.ATuf(shapes.Select(si.faa.fea)));
            // The edit is applied only when its collection is non-empty, so a selection whose
            // shapes give no changes leaves nothing to undo.
            if (edit.C0Lr().Any())
            {
                mMUh(edit, true);
            }
        }

        /// <summary>
        /// 翻转矢量形状
        /// </summary>
        public void FlipVectorShapes(bool isHorizontal)
        {
            // isHorizontal is captured by the lambda, so each shape that vMUC visits is flipped
            // the same way.
            vMUC(shape => VectorShapeEdit.DoFlipEdit(shape, isHorizontal));
        }

        public void CurveAllPoints()
        {
            vMUC(si.faa.feb);
        }

        public void SharpenAllPoints()
        {
            vMUC(si.faa.fec);
        }

        /// <summary>
        /// 合并形状
        /// </summary>
        public void CombineShapes()
        {
            iMSx();
            // Shapes inside grouped layers count too, because the selection is flattened before
            // filtering.
            List<VectorShape> shapes = LJz.DiagramObjectExtensions.FlattenLayers(Selection, false).OfType<VectorShape>().ToList();
            if (shapes.Count <= 1)
            {
                // Merging needs at least two shapes; zero or one leaves the document unchanged.
                return;
            }

            List<VectorShape> others = shapes.Skip(1).ToList();
            VectorShape first = shapes.First();
            // The first shape is the target. Its paths lead and the others follow in selection
            // order. For example, shapes with 2, 1 and 1 paths give a 4-item list whose first two
            // entries are the target's.
            List<List<CxA6.lxAZ>> paths = first.WorldPoints().ToList();
            foreach (VectorShape shape in others)
            {
                paths.AddRange(shape.WorldPoints().ToList());
            }

            QMUl(others, paths, first);
        }

        /// <summary>
        /// 新增参考线
        /// </summary>
        public void AddRulerGuides(IEnumerable<rYS.RulerGuideInfo> guides)
        {
            // guides is passed to the edit and then scanned twice more below, so it must yield the
            // same items on every enumeration.
            mMUh(new ChB.RulerGuideEdit(RulerGuideEditType.Add, Client.PCAU().Q09P().DefaultViewDefinitions, Diagram.e0tu(), guides), true);
            // The two checks are independent, so one call can switch on both display flags.
            // Neither flag is ever switched off here.
            if (Wgh.zgc.WTqi(guides, si.faa.fed))
            {
                uxCs.jxTz.ShowGlobalGuides.Info.Value = true;
            }

            if (Wgh.zgc.WTqi(guides, si.faa.fee))
            {
                uxCs.jxTz.ShowPageGuides.Info.Value = true;
            }
        }

        /// <summary>
        /// 移动参考线
        /// </summary>
        public void MoveRulerGuides(IEnumerable<ValueTypes.ValuePair<TYi.RulerGuide, int>> moves)
        {
            // Each pair couples a guide with the integer that the Move edit receives for it.
            mMUh(new ChB.RulerGuideEdit(RulerGuideEditType.Move, moves), true);
        }

        /// <summary>
        /// 删除参考线
        /// </summary>
        public void RemoveRulerGuides(IEnumerable<TYi.RulerGuide> guides)
        {
            mMUh(new ChB.RulerGuideEdit(RulerGuideEditType.Remove, guides), true);
        }

        /// <summary>
        /// 锁定参考线
        /// </summary>
        public void LockRulerGuides(IEnumerable<TYi.RulerGuide> guides)
        {
            mMUh(new ChB.RulerGuideEdit(RulerGuideEditType.Lock, guides), true);
        }

        /// <summary>
        /// 解锁参考线
        /// </summary>
        public void UnlockRulerGuides(IEnumerable<TYi.RulerGuide> guides)
        {
            mMUh(new ChB.RulerGuideEdit(RulerGuideEditType.UnLock, guides), true);
        }

        private bool Portrait
        {
            get
            {
                return Client.DocumentSettings.IsPrintPortrait;
            }
        }

        /// <summary>
        /// 获取物理宽度
        /// </summary>
        public double GetPrintableWidth()
        {
            pdN.Yd3.Ysf(Client.DocumentSettings);
            var document = Client.DocumentSettings;
            var size = document.PrintSize;
            // In landscape the page's height is used as the printable width, so the two axes swap
            // with orientation.
            double length = Portrait ? size.Width : size.Height;
            var printMargins = document.PrintMargins;
            // The margin total is subtracted before scaling. For example, a length of 8.5 with
            // margin width 1 and resolution 96 gives (8.5 - 1) * 96 = 720.
            return (length - printMargins.Width) * document.PrintResolution;
        }

        /// <summary>
        /// 获取物理高度
        /// </summary>
        public double GetPrintableHeight()
        {
            // Ysf is given the settings before any of them are read, the same order
            // GetPrintableWidth uses.
            pdN.Yd3.Ysf(Client.DocumentSettings);
            var document = Client.DocumentSettings;
            var size = document.PrintSize;
            double length = Portrait ? size.Height : size.Width;
            var printMargins = document.PrintMargins;
            return (length - printMargins.Height) * document.PrintResolution;
        }

        /// <summary>
        /// 获取参考线位置
        /// </summary>
        private Jr9.brh<int> GetGuidePositions(bool vertical = false)
        {
            // Results from each enabled guide kind are merged with UnionWith, so a position shared
            // by several guides appears once.
            var hashList = new Jr9.brh<int>();
            var componentSize = EMpp();
            var componentOffset = wMpA();
            // AwayFromZero sends halves outward: 12.5 becomes 13 and -12.5 becomes -13. For
            // vertical guides the X coordinate is taken, otherwise Y.
            int origin = (int)Math.Round(vertical ? Diagram.xCFm().X : Diagram.xCFm().Y, 0, MidpointRounding.AwayFromZero);
            if (ShowPageGuides)
            {
                // Page guides are offset by 0, while global, adaptive and print guides below are
                // offset by origin.
                hashList.UnionWith(Guides.GuideExtensions.Values(Guides.GuideExtensions.ByOrientation(Guides.GuideExtensions.ForView(Diagram.e0tu().RulerGuides, componentSize, componentOffset), vertical), 0));
            }

            // The global guide list is built once, whatever the flags, and shared by the three
            // branches that follow.
            List<TYi.RulerGuide> global = Guides.GuideExtensions.ByOrientation(Guides.GuideExtensions.ForView(((VJc.ProjectDocument)Diagram.uCEn()).DefaultViewDefinitions.RulerGuides, componentSize, componentOffset), vertical).ToList();
            if (ShowGlobalGuides)
            {
                hashList.UnionWith(Guides.GuideExtensions.Values(Guides.GuideExtensions.Regular(global), origin));
            }

            if (ShowAdaptiveGuides)
            {
                hashList.UnionWith(Guides.GuideExtensions.Values(Guides.GuideExtensions.ByOrientation(Guides.GuideExtensions.Adaptive(global), false), origin));
            }

            if (ShowPrintGuides)
            {
                hashList.UnionWith(Guides.GuideExtensions.Values(Guides.GuideExtensions.Print(global), origin));
            }

            return hashList;
        }

        /// <summary>
        /// 顺序编辑
        /// </summary>
        public void ChangeZOrder(ZOrderEditAction o)
        {
            var diagram = LJz.DiagramObjectExtensions.Diagram(Selection);
            var edit = wEP.uEl.mv0Y(o, diagram, Selection);
            // A null edit means the order change has no effect; then neither iMSx nor mMUh runs.
            if (edit != null)
            {
                iMSx();
                mMUh(edit, true);
            }
        }

        /// <summary>
        /// 锁定对象
        /// </summary>
        public void LockObjects()
        {
            // The locking assignments happen inside the eMUM scope created for the current
            // selection.
            using (eMUM(new Jhw.ihn(Selection), true))
            {
                foreach (YJv.oJ2 item in Selection)
                {
                    item.IsLocked = true;
                }
            }
        }

        /// <summary>
        /// 解锁对象
        /// </summary>
        public void UnlockObjects()
        {
            // The unlock scope is opened only when at least one selected item is locked. Otherwise
            // the user gets an information message instead.
            if (LJz.DiagramObjectExtensions.Locked(Selection).ToList().Any())
            {
                using (eMUM(new Jhw.ihn(Selection), true))
                {
                    foreach (YJv.oJ2 item in Selection)
                    {
                        item.IsLocked = false;
                    }
                }
            }
            else
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(189522)));
            }
        }

        /// <summary>
        /// 分布
        /// </summary>
        public void DistributeObjects(Orientation orientation)
        {
            // With an empty selection the method returns before any edit is built.
            if (Selection.Count == 0)
            {
                return;
            }
            mMUh(eh0.dht.svyS(Selection, LJz.DiagramObjectExtensions.Diagram(Selection), orientation), true);
        }

        /// <summary>
        /// 对齐
        /// </summary>
        public void AlignObjects(Alignment horizontal, Alignment vertical)
        {
            if (Selection.Count == 0)
            {
                return;
            }
            mMUh(eh0.dht.jvyc(Selection, LJz.DiagramObjectExtensions.Diagram(Selection), horizontal, vertical), true);
        }

        /// <summary>
        /// 选中该元素
        /// </summary>
        public void SelectObject(YJv.oJ2 item, bool inCurrentLayer = false)
        {
            // The single item is wrapped, reduced to top-level objects, and then goes through the
            // normal SetSelection path.
            SetSelection(LJz.DiagramObjectExtensions.TopLevel(new nF8.qFa(item)), inCurrentLayer);
        }

        /// <summary>
        /// 设置选中元素
        /// </summary>
        public void SetSelection(IEnumerable<YJv.oJ2> items, bool inCurrentLayer = false)
        {
            // With inCurrentLayer, only top-level objects of the active layer survive. Otherwise
            // items are taken as given.
            List<YJv.oJ2> list = inCurrentLayer ? LJz.DiagramObjectExtensions.TopLevelObjects(items, GetActiveLayer(), false).ToList() : items.ToList();
            Selection.T0Wy(list);
            XMNA();
            aMSj(EventArgs.Empty);
        }

        /// <summary>
        /// 取消选中
        /// </summary>
        public void ClearSelection(bool resetDiagram = false, bool updateView = false)
        {
            Selection.Clear();
            if (updateView)
            {
                XMNA();
            }

            if (resetDiagram)
            {
                // When FMzQ() is true, the panel's current diagram is passed to eM6m instead of
                // Diagram.
                eM6m(FMzQ() ? zMzx().CurrentPanelDiagram : Diagram, null);
            }

            // Listeners are notified even if updateView is false and XMNA was skipped.
            aMSj(EventArgs.Empty);
        }

        /// <summary>
        /// 追加选中元素
        /// </summary>
        public void AddObjectToSelection(YJv.oJ2 item)
        {
            AddToSelection(Wgh.zgc.WTqS(item));
        }

        /// <summary>
        /// 追加选中多个元素
        /// </summary>
        public void AddToSelection(IEnumerable<YJv.oJ2> items)
        {
            // The active layer is used only when the selection starts empty. Otherwise
            // BuildSelection maps to the layer common to the combined items, keeping the selection
            // on one layer.
            Selection.n0WT(BuildSelection(items, true, Selection.IsEmpty(), true));
            XMNA();
            aMSj(EventArgs.Empty);
        }

        /// <summary>
        /// 选中按钮形状，没有时创建新元素
        /// </summary>
        public void SelectOrCreateButton()
        {
            // An already-selected single vector shape is left as it is.
            if (Selection.Count == 1 && Selection[0] is VectorShape)
            {
                return;
            }

            // Any existing vector shape is reused, not only one created by this method. A new 140
            // by 40 rectangle at (200, 200) with corner radius 5 is made only when none exists.
            VectorShape vectorShape = DiagramObjects.OfType<VectorShape>().FirstOrDefault();
            if (vectorShape == null)
            {
                vectorShape = new VectorShape(Diagram.Vmsi(), Quaratia.Platform.Shape.Rectangle, "", VectorLegacyType.None, true);
                vectorShape.Text = hVv.VV2.DT1g("按钮文本");
                vectorShape.SyncAttrStringToStyle();
                vectorShape.G0hG(new global::Quaratia.SizeD(140d, 40d), true, true);
                vectorShape.q0h3(new global::Geometry.Vector2D(200d, 200d), true, true);
                vectorShape.CornerRadius = 5d;
                qMYv(vectorShape);
            }

            SelectOnlyObject(vectorShape, false, true);
        }

        /// <summary>
        /// 创建图片元素
        /// </summary>
        public bool EnsureImageBox()
        {
            // Returns true only when a new placeholder image box was added. The new box is 140 by
            // 140 at (200, 250), has ForceVisible off, and is not selected.
            var item = DiagramObjects.OfType<ImageBox>().FirstOrDefault();
            if (item == null)
            {
                ImageBox newItem = new ImageBox(Diagram.Vmsi());
                newItem.Image = BmV.ImageAsset.Placeholder;
                newItem.Text = hVv.VV2.DT1g("");
                item = newItem;
                item.SyncAttrStringToStyle();
                item.G0hG(new global::Quaratia.SizeD(140d, 140d), true, true);
                item.q0h3(new global::Geometry.Vector2D(200d, 250d), true, true);
                item.ForceVisible = false;
                qMYv(item);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 只选中该元素
        /// </summary>
        public void SelectOnlyObject(YJv.oJ2 item, bool scrollIntoView = false, bool mapToLayer = true)
        {
            SelectOnly(Wgh.zgc.WTqS(item), scrollIntoView, mapToLayer);
        }

        /// <summary>
        /// 只选中这些元素
        /// </summary>
        public void SelectOnly(IEnumerable<YJv.oJ2> items, bool scrollIntoView = false, bool mapToLayer = true)
        {
            // Materialised because items is compared, filtered and measured several times below.
            items = items.ToList();
            // The current selection is cleared only when LTqb reports false. Otherwise it is kept
            // and the new items are merged into it.
            if (!Wgh.zgc.LTqb(Selection, items, false))
            {
                Selection.Clear();
            }

            items = BuildSelection(items, mapToLayer, true, true).ToList();
            // Scrolling uses the bounds of the filtered items, so nothing scrolls when every
            // candidate was dropped.
            if (scrollIntoView && items.Any())
            {
                CMYc(LJz.DiagramObjectExtensions.SizingBounds(items));
            }

            Selection.n0WT(items);
            XMNA();
            aMSj(EventArgs.Empty);
        }

        private IEnumerable<YJv.oJ2> BuildSelection(IEnumerable<YJv.oJ2> items, bool mapToLayer = true, bool useCurrentLayer = true, bool keepExisting = true)
        {
            // With keepExisting, the current selection seeds the list, and its container decides
            // which new items can join.
            hF7.SameContainerObjectList newSelection = keepExisting ? new hF7.SameContainerObjectList(Selection) : new hF7.SameContainerObjectList();
            // Items are filtered and mapped, null results are dropped, and an item is added only
            // when HasSameContainer accepts it. Items from another container are skipped without
            // notice.
            foreach (YJv.oJ2 item in items.Where(si.faa.fef).Select(si.faa.feg).Where(o => o != null ? newSelection.HasSameContainer(o) : false))
            {
                newSelection.Add(item);
            }

            // Without layer mapping, or when nothing qualified, the container-checked list is
            // returned as is.
            if (!mapToLayer || newSelection.IsEmpty())
            {
                return newSelection;
            }

            Layer layer = useCurrentLayer ? GetActiveLayer() : LJz.DiagramObjectExtensions.CommonLayer(newSelection);
            List<YJv.oJ2> result = Wgh.zgc.KTqA(Wgh.zgc.ATuf(newSelection.Select(o => o.R0M0(layer)))).ToList();
            // When R0M0 yields nothing for the layer, the Y0MT mapping is used instead. That
            // fallback result is lazy, so callers materialise it.
            if (!result.Any())
            {
                return Wgh.zgc.KTqA(Wgh.zgc.ATuf(newSelection.Select(o => o.Y0MT(layer))));
            }

            return result;
        }
    }
}
