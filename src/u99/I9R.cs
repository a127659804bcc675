/*
 * Turns a type name into document-model work. IFiz reads a type name, an id, a reference id and a
 * version from its source and constructs the matching object. uFso returns the capability flags
 * for a type name. Both methods compare the name against strings looked up by integer key through
 * xraI.qESJ, testing keys one after another in a fixed chain and acting on the first match. The
 * methods share no state and only reuse some of the same keys, so one name can select both an
 * object type in IFiz and a flag set in uFso.
 */
using DfF;
using fraD;
using System;
using Capabilities = Quaratia.Platform.Controls.Capabilities;
using Expr = Quaratia.DocumentModel.Expressions;
using Ix = Quaratia.DocumentModel.Interaction;
using Obj = Quaratia.DocumentModel.Objects;

namespace u99 {
    /// <summary>
    /// The class has no fields, so one instance can serve any number of IFiz and uFso calls in any
    /// order.
    /// </summary>
    public class I9R : rzK.QzN {
        /// <summary>
        /// Each construction runs Lraj.eraw.uYtZJ6 before the instance is returned, and nothing in
        /// this class keeps or uses a value from that call.
        /// </summary>
        public I9R() {
            Lraj.eraw.uYtZJ6();
        }

        /// <summary>
        /// Returns a new object for the type name in source. Depending on the type, it is built
        /// either with (id, referenceId) or with (context, id), so context reaches only the second
        /// shape and referenceId only the first. The version decides the outcome for one key alone.
        /// A name that matches no key ends in an InvalidOperationException, and one known key
        /// throws a plain Exception instead of building anything.
        /// </summary>
        public MryA.pryg IFiz(nzb.TzV source, SzW.rz2 context) {
            // All four values are read from source before any key is tested, so every call
            // performs the reference-id and version reads even when the matched type ignores them.
            string typeName = source.HYtZ();
            Guid id = source.OYth();
            Guid referenceId = source.cYtm().Pn7D();
            Platform.Versioning.VersionNumber version = source.dYtQ();

            // String == is an ordinal, case-sensitive comparison, so a name that differs only by
            // case matches nothing and falls through to the exception. The lookup runs again on
            // every test, so a name matched near the end of the chain costs about one lookup per
            // earlier key.
            bool Is(int key) => typeName == xraI.qESJ(key);

            // Tests run top to bottom and the first match returns. Key 291694 is checked first and
            // costs a single lookup, while an unrecognized name is compared against every key
            // below before the final throw.
            if (Is(291694)) return new CRD.DesignDocument(id, referenceId);
            // From here on, most entries pass context and id, and context is handed unchanged to
            // each constructor.
            if (Is(296666)) return new Quaratia.Core.Document(context, id);
            if (Is(296714)) return new XDE.oDT(context, id);
            if (Is(13500)) return new K95.f9F(id, referenceId);
            if (Is(29354)) return new XLx.eLb(id, referenceId);
            if (Is(29440)) return new GLh.IconInstanceDefinition(id, referenceId);
            if (Is(29542)) return new ELT.WikiLinkInstanceDefinition(id, referenceId);
            if (Is(29256)) return new oLN.jLe(id, referenceId);
            if (Is(29644)) return new NIg.PrintConfigReader(id, referenceId);
            if (Is(296756)) return new hrNL.erNt(context, id);
            if (Is(296808)) return new Xre0.zreQ(context, id);
            if (Is(296844)) return new glq.ylu(context, id);
            if (Is(296894)) return new AId.mI3(context, id);
            if (Is(296924)) return new AIX.CIf(context, id);
            if (Is(296968)) return new KIJ.gIo(context, id);
            if (Is(66524)) return new a9G.P9q(context, id);
            if (Is(290122)) return new rR8.URa(context, id);
            if (Is(295734)) return new y90.h9Q(context, id);

            // Several keys below map to the same Ix class and differ only in an extra constructor
            // argument or initializer, so the type name alone fixes the preset. For example,
            // 58088, 58160, 58230 and 58298 give IxLinkWindowAction with Current, New, Popup and
            // Parent, while 58018 uses the constructor without a link type.
            if (Is(297006)) return new Ix.IxEvent(context, id);
            if (Is(297054)) return new Ix.IxCase(context, id);
            if (Is(58018)) return new Ix.IxLinkWindowAction(context, id);
            if (Is(58088)) return new Ix.IxLinkWindowAction(context, id, Ix.LinkType.Current);
            if (Is(58160)) return new Ix.IxLinkWindowAction(context, id, Ix.LinkType.New);
            if (Is(58230)) return new Ix.IxLinkWindowAction(context, id, Ix.LinkType.Popup);
            if (Is(297100)) return new Ix.IxPopup(context, id);
            if (Is(58298)) return new Ix.IxLinkWindowAction(context, id, Ix.LinkType.Parent);
            if (Is(58368)) return new Ix.IxCloseCurrentAction(context, id);
            if (Is(58442)) return new Ix.IxLinkFrameAction(context, id);
            if (Is(58510)) return new Ix.IxLinkFrameAction(context, id, Ix.LinkType.Frame);
            if (Is(58588)) return new Ix.IxLinkFrameAction(context, id, Ix.LinkType.ParentFrame);
            if (Is(297148)) return new Ix.IxTarget(context, id);
            if (Is(58668)) return new Ix.IxSetPanelStateAction(context, id);
            if (Is(297198)) return new Ix.SetPanelStateInfo(context, id);
            if (Is(4638)) return new Ix.IxFadeWidgetAction(context, id);
            // Object initializers run after the constructor, so Show, Hide or Toggle replace
            // whatever DefaultFadeAction the constructor leaves, while key 4638 keeps that
            // constructor default.
            if (Is(58920)) return new Ix.IxFadeWidgetAction(context, id) { DefaultFadeAction = Ix.FadeActionType.Show };
            if (Is(58988)) return new Ix.IxFadeWidgetAction(context, id) { DefaultFadeAction = Ix.FadeActionType.Hide };
            if (Is(59056)) return new Ix.IxFadeWidgetAction(context, id) { DefaultFadeAction = Ix.FadeActionType.Toggle };
            if (Is(297248)) return new Ix.FadeWidgetInfo(context, id);
            if (Is(4708)) return new Ix.IxMoveWidgetAction(context, id);
            if (Is(4778)) return new Ix.IxRotateWidgetAction(context, id);
            if (Is(297292)) return new Ix.MoveWidgetInfo(context, id);
            if (Is(297336)) return new Ix.RotateWidgetInfo(context, id);
            if (Is(59148)) return new Ix.IxSetPanelOrderAction(context, id);
            // Key 59224 passes true and 59308 passes false, while 59148 uses the constructor
            // without the flag. The expand/collapse keys further down follow the same pattern.
            if (Is(59224)) return new Ix.IxSetPanelOrderAction(context, id, true);
            if (Is(59308)) return new Ix.IxSetPanelOrderAction(context, id, false);
            if (Is(297384)) return new Ix.SetPanelOrderInfo(context, id);
            if (Is(4852)) return new Ix.IxSetWidgetSizeAction(context, id);
            if (Is(297434)) return new Ix.SetWidgetSizeInfo(context, id);
            if (Is(4928)) return new Ix.IxSetOpacityAction(context, id);
            if (Is(297484)) return new Ix.SetOpacityInfo(context, id);
            if (Is(285630)) return new Ix.IxExprAction(context, id);
            if (Is(92418)) return new Ix.IxActionSetFunction(context, id);
            if (Is(59606)) return new Ix.IxSetImageAction(context, id);
            if (Is(297528)) return new Ix.SetImageStatesInfo(context, id);
            if (Is(297580)) return new Ix.SetImageStateInfo(context, id);
            if (Is(59672)) return new Ix.IxScrollToWidgetAction(context, id);
            if (Is(59750)) return new Ix.IxSetAdaptiveViewAction(context, id);
            if (Is(59818)) return new Ix.IxEnableDisableWidgetsAction(context, id);
            if (Is(59908)) return new Ix.IxEnableDisableWidgetsAction(context, id, Ix.EnableActionType.Enable);
            if (Is(59984)) return new Ix.IxEnableDisableWidgetsAction(context, id, Ix.EnableActionType.Disable);
            if (Is(297630)) return new Ix.EnableDisableWidgetsInfo(context, id);
            if (Is(297694)) return new MLr.oLy(context, id);
            if (Is(60062)) return new Ix.IxSetFocusOnWidgetAction(context, id);
            if (Is(60144)) return new Ix.IxExpandCollapseTreeAction(context, id);
            if (Is(60230)) return new Ix.IxExpandCollapseTreeAction(context, id, true);
            if (Is(60306)) return new Ix.IxExpandCollapseTreeAction(context, id, false);
            if (Is(297790)) return new Ix.ExpandCollapseTreeInfo(context, id);
            if (Is(91430)) return new Ix.IxModifyDataSetEditItemsAction(context, id);
            if (Is(297850)) return new Ix.ModifyEditItemsInfo(context, id);
            if (Is(60600)) return new Ix.IxAddItemsToDataSetAction(context, id);
            if (Is(297904)) return new Ix.AddItemsToDataSetInfo(context, id);
            // Two distinct keys produce the same delete action, so either stored name reads back
            // as one type.
            if (Is(297962) || Is(60684)) return new Ix.IxDeleteItemsFromDataSetAction(context, id);
            if (Is(298064)) return new Ix.DeleteItemsFromDataSetInfo(context, id);
            if (Is(60778)) return new Ix.IxUpdateItemsInDataSetAction(context, id);
            if (Is(298132)) return new Ix.UpdateItemsInDataSetInfo(context, id);
            if (Is(60876)) return new Ix.IxSetRepeaterToDataSetAction(context, id);
            // This info type is nested inside its action class, whereas most info types sit
            // directly in Ix. The remove-filter and remove-sort entries below are nested the same
            // way.
            if (Is(298204)) return new Ix.IxSetRepeaterToDataSetAction.SetRepeaterToDataSetInfo(context, id);
            if (Is(60966)) return new Ix.IxAddFilterToRepeaterAction(context, id);
            if (Is(298268)) return new Ix.AddFilterToRepeaterInfo(context, id);
            if (Is(61054)) return new Ix.IxRemoveFilterFromRepeaterAction(context, id);
            if (Is(298330)) return new Ix.IxRemoveFilterFromRepeaterAction.RemoveFilterFromRepeaterInfo(context, id);
            if (Is(61152)) return new Ix.IxAddSortToRepeaterAction(context, id);
            if (Is(298402)) return new Ix.AddSortToRepeaterInfo(context, id);
            if (Is(61236)) return new Ix.IxRemoveSortFromRepeaterAction(context, id);
            if (Is(298460)) return new Ix.IxRemoveSortFromRepeaterAction.RemoveSortFromRepeaterInfo(context, id);
            if (Is(61330)) return new Ix.IxSetRepeaterToPageAction(context, id);
            if (Is(298528)) return new Ix.SetRepeaterToPageInfo(context, id);
            if (Is(61414)) return new Ix.IxSetItemsPerRepeaterPageAction(context, id);
            if (Is(298586)) return new Ix.SetItemsPerRepeaterPageInfo(context, id);
            if (Is(61508)) return new Ix.IxRefreshRepeaterAction(context, id);
            if (Is(2280)) return new Ix.IxWaitAction(context, id);
            if (Is(61588)) return new Ix.IxOtherAction(context, id);
            if (Is(61720)) return new Ix.IxFireEventsAction(context, id);
            if (Is(298654)) return new Ix.FireEventsActionInfo(context, id);
            if (Is(298710)) return new Ix.IxRaisedEventInfo(context, id);
            if (Is(298778)) return new Ix.IxOnLoadVariableAction(context, id);
            if (Is(298856)) return new Ix.IxOnLoadVariableCondition(context, id);
            if (Is(298940)) return new Ix.IxOnChangeValueCondition(context, id);
            if (Is(18258)) return new mRL.NRt(context, id);
            if (Is(18288)) return new EIy.G9z(context, id);
            if (Is(18328)) return new XIe.CIr(context, id);
            if (Is(296642)) return new s9X.g9f(context, id);
            if (Is(296414)) return new u9d.B93(context, id);
            if (Is(289638)) return new AnnotationModel.Annotation(context, id);
            if (Is(299022)) return new eIb.YIV(context, id);
            if (Is(290246)) return new FRJ.cRo(context, id);
            if (Is(295666)) return new B9m.k9p(context, id);

            // These form-control keys are the same ones uFso gives capability sets to; for
            // example, 16166 appears here and in uFso's text-box branch.
            if (Is(16738)) return new Obj.Checkbox(context, id);
            if (Is(16166)) return new Obj.TextBox(context, id);
            if (Is(17722)) return new Obj.Button(context, id);
            if (Is(16554)) return new Obj.ListBox(context, id);
            if (Is(16612)) return new Obj.ComboBox(context, id);
            if (Is(17840)) return new Obj.ImageBox(context, id);
            if (Is(16672)) return new Obj.RadioButton(context, id);
            if (Is(299056)) return new Obj.LegacyRichTextPanel(context, id);
            // Key 17900 is the only case decided by version. At or above xiV.HiK.f2m3 it yields an
            // InlineLink, and below it a LegacyRichTextPanel flagged LegacyHyperlink, so the same
            // stored name loads as different types depending on the version recorded with it.
            if (Is(17900)) {
                if (version >= xiV.HiK.f2m3) {
                    return new Obj.InlineLink(context, id);
                }
                return new Obj.LegacyRichTextPanel(context, id) { LegacyHyperlink = true };
            }
            if (Is(16798)) return new Obj.TextArea(context, id);
            if (Is(299126)) return new Obj.VectorShape(context, id);
            if (Is(16288)) return new Obj.ImageMapRegion(context, id);
            if (Is(16360)) return new Obj.InlineFrame(context, id);
            if (Is(16486)) return new Obj.DynamicPanel(context, id);
            if (Is(18186)) return new Obj.Layer(context, id);
            if (Is(16426)) return new Obj.Repeater(context, id);
            if (Is(299188)) return new Trru.orr6(context, id);
            if (Is(299230)) return new hrrJ.Yrro(context, id);
            if (Is(299280)) return new DocumentDataNames.PropertyNameData(context, id);
            if (Is(299320)) return new DocumentDataItems.DocumentDataEntry(context, id);
            if (Is(299366)) return new OldDocumentDatas.DocumentDataList(context, id);
            if (Is(299404)) return new jryD.SelectableObject(context, id);
            if (Is(299444)) return new Obj.ReferenceDiagramObject(context, id);
            if (Is(299506)) return new olb.ElV(context, id);
            if (Is(299552)) return new dln.ulx(context, id);
            if (Is(299592)) return new Err8.rrra(context, id);
            if (Is(209008)) return new Obj.Table(context, id);
            if (Is(83576)) return new Obj.TableCell(context, id);
            if (Is(17962)) return new Obj.MenuObject(context, id);
            // This key is recognized yet never produces an object. It throws a plain Exception
            // with a looked-up message rather than the InvalidOperationException used for unknown
            // names, so a caller catching only the latter will not intercept it.
            if (Is(83638)) throw new Exception(xraI.qESJ(301280));
            // These three keys build a VectorShape with LegacyType preset by initializer. By
            // contrast, 17656, 299820 and 299126 above build one with no LegacyType set.
            if (Is(299618)) return new Obj.VectorShape(context, id) { LegacyType = Obj.VectorLegacyType.VerticalLine };
            if (Is(299686)) return new Obj.VectorShape(context, id) { LegacyType = Obj.VectorLegacyType.HorizontalLine };
            if (Is(299758)) return new Obj.VectorShape(context, id) { LegacyType = Obj.VectorLegacyType.FlowShape };
            if (Is(17656) || Is(299820)) return new Obj.VectorShape(context, id);
            if (Is(299886)) return new MzC.xzO(context, id);
            if (Is(299924)) return new uze.pzr(context, id);
            // Like the opening block, this entry uses the (id, referenceId) constructor, so
            // context is not passed to it.
            if (Is(2338)) return new P9J.f9o(id, referenceId);
            // This builds the same type as key 299444 above, so either name yields a
            // ReferenceDiagramObject.
            if (Is(18026)) return new Obj.ReferenceDiagramObject(context, id);
            if (Is(16224)) return new Obj.Screenshot(context, id);
            if (Is(299974)) return new hrN1.hrNc(context, id);
            if (Is(300028)) return new C9D.LibraryActionFolder(context, id);
            if (Is(17778)) return new Obj.Connector(context, id);
            if (Is(300074)) return new Obj.ConnectorSegment(context, id);
            if (Is(300122)) return new Qlo.Ml8(context, id);
            if (Is(300170)) return new KryN.Jrye(context, id);
            if (Is(294964)) return new J9E.k9T(context, id);
            if (Is(300218)) return new ql6.llH(context, id);

            // These are expression node keys in the same first-match chain; where a key sits
            // changes only how many lookups run before it.
            if (Is(288010)) return new Expr.BinaryExpr(context, id);
            if (Is(288056)) return new Expr.Block(context, id);
            if (Is(288346)) return new Expr.FCall(context, id);
            if (Is(288382)) return new Expr.DummyFCall(context, id);
            if (Is(288552)) return new Expr.StringLiteral(context, id);
            if (Is(288604)) return new Expr.BoundaryDirectionLiteral(context, id);
            if (Is(288092)) return new Expr.BooleanLiteral(context, id);
            if (Is(288194)) return new Expr.DiagramObjectPathLiteral(context, id);
            if (Is(288268)) return new Expr.DynamicPanelDiagramLiteral(context, id);
            if (Is(288428)) return new Expr.GlobalVariableLiteral(context, id);
            if (Is(288496)) return new Expr.RichTextLiteral(context, id);
            if (Is(300262)) return new Expr.JsonLiteral(context, id);
            if (Is(288678)) return new Expr.KeyPressLiteral(context, id);
            if (Is(288734)) return new Expr.AdaptiveViewLiteral(context, id);
            if (Is(288798)) return new Expr.OptionLiteral(context, id);
            if (Is(300310)) return new TrND.prNI(context, id);
            if (Is(287966)) return new Expr.ArrayExpr(context, id);
            // Either of these two keys yields a VarIdentifier.
            if (Is(300368) || Is(300438)) return new Expr.VarIdentifier(context, id);
            if (Is(288146)) return new Expr.NullLiteral(context, id);
            if (Is(296126)) return new m9H.C9U(context, id);
            if (Is(300506)) return new ttG.qtq(context, id);
            if (Is(300538)) return new FrN9.brNR(context, id);
            if (Is(300588)) return new LrNX.QrNf(context, id);
            if (Is(300644)) return new vrNY.ArNi(context, id);
            if (Is(300712)) return new yDb.TDV(context, id);
            if (Is(300772)) return new GIl.YIj(context, id);
            if (Is(300854)) return new YDK.SpecGenPrefs(context, id);
            if (Is(300926)) return new YDg.ODS(context, id);
            if (Is(300988)) return new pDn.JDx(context, id);
            if (Is(18114)) return new Obj.TreeNodeObject(context, id);
            if (Is(301042)) return new errH.zrrU(context, id);
            if (Is(301076)) return new FIZ.BIB(context, id);
            if (Is(301118)) return new RulerGuides.RulerGuide(context, id);
            if (Is(301154)) return new Nryr.kryy(context, id);
            if (Is(301198)) return new xrNm.XrNp(context, id);
            if (Is(291372)) return new OR9.TRR(context, id);
            if (Is(290368)) return new pRH.CRU(context, id);
            if (Is(290538)) return new oRG.Column(context, id);
            if (Is(290684)) return new ERd.ColumnCollection(context, id);
            // These last two entries, like the opening block and key 2338, take (id, referenceId)
            // and never see context.
            if (Is(301246)) return new OIE.Folder(id, referenceId);
            if (Is(18378)) return new global::Quaratia.Diagram.Interface.PanelState(id, referenceId);

            // This is reached only when no key matched. The message comes from nf1.K2JI, given a
            // looked-up string and typeName as its single argument, so the unmatched name travels
            // with the exception.
            throw new InvalidOperationException(nf1.K2JI(xraI.qESJ(301350), new object[] { typeName }));
        }

        /// <summary>
        /// Returns the Capabilities flags for a type name. Most types get named members combined
        /// with |, while three get raw long values cast to the enum, and names sharing a branch get
        /// identical flags. Only the names listed here are handled. Any other name throws,
        /// including some that IFiz can build, such as 299126.
        /// </summary>
        public Capabilities uFso(string typeName) {
            bool Is(int key) => typeName == xraI.qESJ(key);

            // Fourteen names share the broadest named set, among them the five keys that IFiz
            // turns into VectorShape: 299618, 299686, 299758, 17656 and 299820.
            if (Is(208290) || Is(299618) || Is(17656) || Is(301558) || Is(299686) || Is(301702) || Is(294326)
                || Is(299758) || Is(301798) || Is(301750) || Is(301606) || Is(294394) || Is(301654) || Is(299820)) {
                return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.PaddingAll | Capabilities.AllStates | Capabilities.Links | Capabilities.Rotation | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.TextShadow | Capabilities.CornerVisibility | Capabilities.AllBackImage | Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.Strikethrough;
            }
            // Compared with the shape set above, this one drops AllFill, InnerShadow and
            // AllBackImage and adds Image and ImageFilter.
            if (Is(17840)) {
                return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllBorders | Capabilities.PaddingAll | Capabilities.AllStates | Capabilities.Image | Capabilities.Links | Capabilities.Rotation | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.TextShadow | Capabilities.CornerVisibility | Capabilities.ImageFilter | Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.Strikethrough;
            }
            // These are text-run flags only: individual font members instead of AllFont, with
            // ListInfo, no fill, borders or Visible, and MouseOver and MouseDown in place of a
            // full state set.
            if (Is(17900) || Is(301398) || Is(301478)) {
                return Capabilities.FontFamily | Capabilities.FontSize | Capabilities.Bold | Capabilities.Italic | Capabilities.Underline | Capabilities.ListInfo | Capabilities.FontFill | Capabilities.StyleName | Capabilities.MouseOver | Capabilities.MouseDown | Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.Strikethrough;
            }
            // Button gets no state flags. The text-box set below is this same base plus AllStates,
            // CornerVisibility, CharacterSpacing and LetterCase.
            if (Is(17722)) {
                return Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.PaddingAll | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.BorderVisibility;
            }
            if (Is(16166)) {
                return Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.PaddingAll | Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.BorderVisibility | Capabilities.CornerVisibility | Capabilities.CharacterSpacing | Capabilities.LetterCase;
            }
            // This is the text-box set plus Hint and Strikethrough.
            if (Is(16798)) {
                return Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.PaddingAll | Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Hint | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.BorderVisibility | Capabilities.CornerVisibility | Capabilities.CharacterSpacing | Capabilities.LetterCase | Capabilities.Strikethrough;
            }
            // This set is member for member identical to the text-box set.
            if (Is(16612) || Is(16554)) {
                return Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.PaddingAll | Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.BorderVisibility | Capabilities.CornerVisibility | Capabilities.CharacterSpacing | Capabilities.LetterCase;
            }
            // Compared with the shape set, this one adds ButtonSize and drops Links, Rotation and
            // CornerVisibility.
            if (Is(16738) || Is(16672)) {
                return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.PaddingAll | Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.TextShadow | Capabilities.AllBackImage | Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.ButtonSize | Capabilities.Strikethrough;
            }
            // StatesNoDisabled replaces AllStates here, and the set carries no padding, opacity or
            // Visible flag.
            if (Is(18114)) {
                return Capabilities.FontBasics | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.StatesNoDisabled | Capabilities.Links | Capabilities.TextShadow;
            }
            // These three names get the empty set. In the next branches, 16360, 16486 and 18186
            // get Visible alone, and 18026 gets Visible plus MasterView.
            if (Is(16288) || Is(16426) || Is(16224)) {
                return Capabilities.None;
            }
            if (Is(16360) || Is(16486) || Is(18186)) {
                return Capabilities.Visible;
            }
            if (Is(18026)) {
                return Capabilities.Visible | Capabilities.MasterView;
            }
            if (Is(209008)) {
                // Raw long values are cast straight to Capabilities, so what these sets contain
                // depends on the enum's bit layout. Changing member values changes these sets
                // without touching this code.
                return (Capabilities)8277695451716911039L;
            }
            if (Is(83576)) {
                return (Capabilities)8277686655623888831L;
            }
            if (Is(17962)) {
                return Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Visible;
            }
            if (Is(17778)) {
                // The same raw-cast rule as the table entries applies here.
                return (Capabilities)8796194705055L;
            }
            // Unlike IFiz, the failure here is a plain Exception, with the type name appended to a
            // looked-up string by concatenation.
            throw new Exception(xraI.qESJ(301846) + typeName);
        }
    }
}
