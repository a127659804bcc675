/*
 * Builds a document-model object from a stored project object reference, and reports the
 * capability flags for a widget kind. Both lookups are keyed by the object's type-name string.
 * SL6t reads the reference's type name, id, owning package id and version. It then tests the name
 * against a long chain of strings returned by ELQe.ULf1 and returns a new instance for the first
 * key that matches. rL6d does the same kind of lookup but returns a Capabilities flag set, and its
 * keys overlap SL6t's only in part. Neither method keeps state between calls; the static hsDR
 * field is only read, through WsD6 and LsDP.
 */
using System;
using lLQ0;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform.Controls;

namespace UyyK
{
    /// <summary>
    /// Pyyu declares no instance fields, so every result of SL6t and rL6d depends only on the
    /// arguments passed in.
    /// </summary>
    public class Pyyu : LOSn.QOSv
    {
        /// <summary>
        /// Static slot read by WsD6, which tests it for null, and by LsDP, which returns it as it
        /// is.
        /// </summary>
        private static Pyyu hsDR;

        /// <summary>
        /// Each key is tested with string ==, an ordinal, case-sensitive comparison, and the first
        /// match returns at once. A name that differs from a key only in letter case falls through
        /// to the InvalidOperationException at the end. Every match builds a new object, and
        /// nothing is cached or reused between calls. Most types receive (parent, id). A few
        /// root-level types instead receive (id, contextId), and for those the parent argument is
        /// ignored.
        /// </summary>
        public wORE.RORG SL6t(hOS0.ProjectObjectReference source, cOam.GOad parent)
        {
            // If GetTypeName gives null, every == test below is false, and control reaches the
            // final throw with null as the formatted argument.
            string type = source.GetTypeName();
            Guid id = source.GetId();
            // All four values are read before any key is tested, so every call queries the project
            // ref and the version, even for types that use only parent and id. contextId is used
            // only by the constructors that take (id, contextId).
            Guid contextId = source.GetProjRef().OwnerPackageId;
            // version is consulted by just one branch, the key ELQe.ULf1(16954) further down.
            tV0a.TV0l version = source.LOSD();

            // Basic widgets
            if (type == ELQe.ULf1(15792)) return new Checkbox(parent, id);
            // Basic widgets are constructed with their parent and id only; any other settings come
            // from each class's own constructor.
            if (type == ELQe.ULf1(15220)) return new TextBox(parent, id);
            if (type == ELQe.ULf1(16776)) return new Button(parent, id);
            if (type == ELQe.ULf1(15608)) return new ListBox(parent, id);
            if (type == ELQe.ULf1(15666)) return new ComboBox(parent, id);
            if (type == ELQe.ULf1(16894)) return new ImageBox(parent, id);
            if (type == ELQe.ULf1(15726)) return new RadioButton(parent, id);
            // The LegacyRichTextPanel built here keeps its default byRo. The version-dependent
            // branch below builds the same class but sets byRo to true.
            if (type == ELQe.ULf1(307138)) return new LegacyRichTextPanel(parent, id);
            if (type == ELQe.ULf1(15852)) return new TextArea(parent, id);
            if (type == ELQe.ULf1(15342)) return new ImageMapRegion(parent, id);
            if (type == ELQe.ULf1(15414)) return new InlineFrame(parent, id);
            if (type == ELQe.ULf1(15540)) return new DynamicPanel(parent, id);
            if (type == ELQe.ULf1(17240)) return new Layer(parent, id);
            if (type == ELQe.ULf1(15480)) return new Repeater(parent, id);
            if (type == ELQe.ULf1(214416)) return new Table(parent, id);
            if (type == ELQe.ULf1(83048)) return new TableCell(parent, id);
            if (type == ELQe.ULf1(17016)) return new MenuObject(parent, id);
            if (type == ELQe.ULf1(17168)) return new TreeNodeObject(parent, id);
            if (type == ELQe.ULf1(15278)) return new Screenshot(parent, id);
            if (type == ELQe.ULf1(16832)) return new Connector(parent, id);
            if (type == ELQe.ULf1(308156)) return new ConnectorSegment(parent, id);
            // Two distinct keys build ReferenceDiagramObject. The second key, ELQe.ULf1(17080), is
            // also the one rL6d answers with the MasterView capability.
            if (type == ELQe.ULf1(307526)) return new ReferenceDiagramObject(parent, id);
            if (type == ELQe.ULf1(17080)) return new ReferenceDiagramObject(parent, id);
            // Three keys build a plain VectorShape and leave r1x3 at whatever its constructor
            // sets. The next three branches construct the same class and then overwrite r1x3.
            if (type == ELQe.ULf1(307902)) return new VectorShape(parent, id);
            if (type == ELQe.ULf1(307208)) return new VectorShape(parent, id);
            if (type == ELQe.ULf1(16710)) return new VectorShape(parent, id);
            // r1x3 is set after construction, so the constructor's default is replaced for this
            // key only; here it becomes VerticalLine.
            if (type == ELQe.ULf1(307700))
            {
                VectorShape verticalLine = new VectorShape(parent, id);
                verticalLine.r1x3 = VectorLegacyType.VerticalLine;
                return verticalLine;
            }
            if (type == ELQe.ULf1(307768))
            {
                VectorShape horizontalLine = new VectorShape(parent, id);
                horizontalLine.r1x3 = VectorLegacyType.HorizontalLine;
                return horizontalLine;
            }
            if (type == ELQe.ULf1(307840))
            {
                VectorShape flowShape = new VectorShape(parent, id);
                flowShape.r1x3 = VectorLegacyType.FlowShape;
                return flowShape;
            }
            // This key builds a different class depending on the stored version, and the test is
            // >=. A version equal to xIFu.xIFS.TIsO, or any later one, yields an InlineLink. An
            // earlier version yields a LegacyRichTextPanel with byRo set to true.
            if (type == ELQe.ULf1(16954))
            {
                if (version >= xIFu.xIFS.TIsO)
                {
                    return new InlineLink(parent, id);
                }
                LegacyRichTextPanel legacyPanel = new LegacyRichTextPanel(parent, id);
                legacyPanel.byRo = true;
                return legacyPanel;
            }
            // This key is recognized but refused. It throws a plain Exception with a fixed
            // message, not the InvalidOperationException used for unknown names. A caller that
            // catches only InvalidOperationException will therefore not stop this one.
            if (type == ELQe.ULf1(83110)) throw new Exception(ELQe.ULf1(309362));

            // Other document objects
            if (type == ELQe.ULf1(307968)) return new uOlo.mOlh(parent, id);
            if (type == ELQe.ULf1(308006)) return new kOSb.MasterBlobLink(parent, id);
            // MasterRootObject gets (id, contextId) rather than a parent, so the owning package id
            // read above is what ties it to its context.
            if (type == ELQe.ULf1(2338)) return new MasterEvents.MasterRootObject(id, contextId);
            if (type == ELQe.ULf1(308056)) return new tA9I.jA9V(parent, id);
            // Two different keys build the same Fyya.fyyl type; nothing distinguishes the results
            // afterwards.
            if (type == ELQe.ULf1(17342)) return new Fyya.fyyl(parent, id);
            if (type == ELQe.ULf1(308110)) return new Fyya.fyyl(parent, id);
            if (type == ELQe.ULf1(308204)) return new RO0i.wO0b(parent, id);
            if (type == ELQe.ULf1(308252)) return new HO7S.oO7Z(parent, id);
            if (type == ELQe.ULf1(303046)) return new iygO.AygU(parent, id);
            if (type == ELQe.ULf1(308300)) return new NOWU.GOW1(parent, id);
            if (type == ELQe.ULf1(307270)) return new aOzC.eOzD(parent, id);
            if (type == ELQe.ULf1(307312)) return new JOzB.eOzi(parent, id);
            if (type == ELQe.ULf1(307362)) return new aAHd.DAHt(parent, id);
            if (type == ELQe.ULf1(307402)) return new qAHq.TAHM(parent, id);
            if (type == ELQe.ULf1(307448)) return new RA9f.tA9Q(parent, id);
            if (type == ELQe.ULf1(307486)) return new SOPd.IOPt(parent, id);
            if (type == ELQe.ULf1(307588)) return new iOnT.AdaptiveViewSet(parent, id);
            if (type == ELQe.ULf1(307634)) return new COnD.eOn7(parent, id);
            if (type == ELQe.ULf1(307674)) return new UO8i.zO8b(parent, id);
            if (type == ELQe.ULf1(304208)) return new NyIZ.tyIX(parent, id);
            if (type == ELQe.ULf1(308588)) return new FynD.Hyn7(parent, id);
            if (type == ELQe.ULf1(308620)) return new xAsb.uAsj(parent, id);
            if (type == ELQe.ULf1(308670)) return new eAsN.hAsg(parent, id);
            if (type == ELQe.ULf1(308726)) return new nAsF.TAsL(parent, id);
            if (type == ELQe.ULf1(308794)) return new RyGS.FyGZ(parent, id);
            if (type == ELQe.ULf1(308854)) return new YyTz.tyTp(parent, id);
            if (type == ELQe.ULf1(308936)) return new Wybt.zybw(parent, id);
            if (type == ELQe.ULf1(309008)) return new ayEt.GyEw(parent, id);
            if (type == ELQe.ULf1(309070)) return new EyGR.VyGC(parent, id);
            if (type == ELQe.ULf1(309124)) return new OOzw.gOzE(parent, id);
            if (type == ELQe.ULf1(309158)) return new IysG.pys3(parent, id);
            // RulerGuide is reached through its full namespace path, and is built like the others
            // from parent and id.
            if (type == ELQe.ULf1(309200)) return new MelsaVan.Project.PageGuides.RulerGuide(parent, id);
            if (type == ELQe.ULf1(309236)) return new UO7f.QO7Q(parent, id);
            if (type == ELQe.ULf1(309280)) return new TALo.AALh(parent, id);
            if (type == ELQe.ULf1(299454)) return new RIkh.WIkm(parent, id);
            if (type == ELQe.ULf1(298450)) return new CIaT.wIaH(parent, id);
            if (type == ELQe.ULf1(298620)) return new AIaf.XIaQ(parent, id);
            if (type == ELQe.ULf1(298766)) return new LIaD.YIa7(parent, id);
            // This run of branches, as far as LyLG.vyL3, takes (id, contextId) apart from
            // cywb.aywj and PrintSetup, which take (parent, id). For each (id, contextId)
            // constructor, the parent argument of SL6t is not used.
            if (type == ELQe.ULf1(309328)) return new xyLz.oyLp(id, contextId);
            if (type == ELQe.ULf1(17432)) return new cyM2.syMJ(id, contextId);
            if (type == ELQe.ULf1(299776)) return new dIDy.DesignDocument(id, contextId);
            if (type == ELQe.ULf1(304748)) return new cywb.aywj(parent, id);
            if (type == ELQe.ULf1(304796)) return new DocumentPrinting.PrintSetup(parent, id);
            if (type == ELQe.ULf1(12554)) return new qyUr.IyUx(id, contextId);
            if (type == ELQe.ULf1(28190)) return new D1Fz.b1Fp(id, contextId);
            if (type == ELQe.ULf1(28276)) return new c1iL.l1iq(id, contextId);
            if (type == ELQe.ULf1(28378)) return new Q1iz.O1ip(id, contextId);
            if (type == ELQe.ULf1(28092)) return new L1LY.R1LB(id, contextId);
            if (type == ELQe.ULf1(28480)) return new LyLG.vyL3(id, contextId);
            // This run returns to the (parent, id) form used by most widgets and document objects.
            if (type == ELQe.ULf1(304838)) return new FAsQ.FAso(parent, id);
            if (type == ELQe.ULf1(304890)) return new vAUD.LAU7(parent, id);
            if (type == ELQe.ULf1(304926)) return new QOW3.iOWY(parent, id);
            if (type == ELQe.ULf1(304976)) return new FyHT.hyHH(parent, id);
            if (type == ELQe.ULf1(305006)) return new pyHf.hyHQ(parent, id);
            if (type == ELQe.ULf1(305050)) return new ay9O.Ry9U(parent, id);
            if (type == ELQe.ULf1(65936)) return new IyyN.Byyg(parent, id);
            if (type == ELQe.ULf1(298204)) return new pIlu.rIlS(parent, id);
            if (type == ELQe.ULf1(303816)) return new TycJ.pyc8(parent, id);
            if (type == ELQe.ULf1(305776)) return new x1xh.m1xm(parent, id);
            if (type == ELQe.ULf1(17312)) return new SIDp.xID2(parent, id);
            if (type == ELQe.ULf1(17382)) return new uyMC.ayMD(parent, id);
            if (type == ELQe.ULf1(304724)) return new byyy.NyyI(parent, id);
            if (type == ELQe.ULf1(304496)) return new eyyV.Tyyc(parent, id);
            if (type == ELQe.ULf1(297720)) return new mIKp.QIK2(parent, id);
            if (type == ELQe.ULf1(307104)) return new ayq1.iyqy(parent, id);
            if (type == ELQe.ULf1(298328)) return new OIar.UIax(parent, id);
            if (type == ELQe.ULf1(303748)) return new bycR.UycC(parent, id);
            if (type == ELQe.ULf1(308392)) return new UAsG.gAs3(parent, id);

            // Expressions
            if (type == ELQe.ULf1(296092)) return new BinaryExpr(parent, id);
            // Expression nodes all take (parent, id); none of them depends on version or
            // contextId.
            if (type == ELQe.ULf1(296138)) return new Block(parent, id);
            if (type == ELQe.ULf1(296428)) return new FCall(parent, id);
            if (type == ELQe.ULf1(296464)) return new DummyFCall(parent, id);
            if (type == ELQe.ULf1(296634)) return new StringLiteral(parent, id);
            if (type == ELQe.ULf1(296686)) return new BoundaryDirectionLiteral(parent, id);
            if (type == ELQe.ULf1(296174)) return new BooleanLiteral(parent, id);
            if (type == ELQe.ULf1(296276)) return new DiagramObjectPathLiteral(parent, id);
            if (type == ELQe.ULf1(296350)) return new DynamicPanelDiagramLiteral(parent, id);
            if (type == ELQe.ULf1(296510)) return new GlobalVariableLiteral(parent, id);
            if (type == ELQe.ULf1(296578)) return new RichTextLiteral(parent, id);
            if (type == ELQe.ULf1(308344)) return new JsonLiteral(parent, id);
            if (type == ELQe.ULf1(296760)) return new KeyPressLiteral(parent, id);
            if (type == ELQe.ULf1(296816)) return new AdaptiveViewLiteral(parent, id);
            if (type == ELQe.ULf1(296880)) return new OptionLiteral(parent, id);
            if (type == ELQe.ULf1(296048)) return new ArrayExpr(parent, id);
            // Two keys produce a VarIdentifier with identical arguments, so a caller cannot tell
            // from the result which key was stored.
            if (type == ELQe.ULf1(308450)) return new VarIdentifier(parent, id);
            if (type == ELQe.ULf1(308520)) return new VarIdentifier(parent, id);
            if (type == ELQe.ULf1(296228)) return new NullLiteral(parent, id);

            // Interactions
            if (type == ELQe.ULf1(305088)) return new IxEvent(parent, id);
            if (type == ELQe.ULf1(305136)) return new IxCase(parent, id);
            // The two-argument IxLinkWindowAction leaves the link type to its constructor. The
            // keys that follow pass Current, New, Popup or Parent explicitly.
            if (type == ELQe.ULf1(57424)) return new IxLinkWindowAction(parent, id);
            if (type == ELQe.ULf1(57494)) return new IxLinkWindowAction(parent, id, LinkType.Current);
            if (type == ELQe.ULf1(57566)) return new IxLinkWindowAction(parent, id, LinkType.New);
            if (type == ELQe.ULf1(57636)) return new IxLinkWindowAction(parent, id, LinkType.Popup);
            // IxPopup sits among the link-window keys. Since each test compares against its own
            // key string, its position only changes how many comparisons run before it is reached.
            if (type == ELQe.ULf1(305182)) return new IxPopup(parent, id);
            if (type == ELQe.ULf1(57704)) return new IxLinkWindowAction(parent, id, LinkType.Parent);
            if (type == ELQe.ULf1(57774)) return new IxCloseCurrentAction(parent, id);
            // IxLinkFrameAction follows the same pattern: one key uses the constructor default,
            // and two pass Frame or ParentFrame.
            if (type == ELQe.ULf1(57848)) return new IxLinkFrameAction(parent, id);
            if (type == ELQe.ULf1(57916)) return new IxLinkFrameAction(parent, id, LinkType.Frame);
            if (type == ELQe.ULf1(57994)) return new IxLinkFrameAction(parent, id, LinkType.ParentFrame);
            if (type == ELQe.ULf1(305230)) return new IxTarget(parent, id);
            if (type == ELQe.ULf1(58074)) return new IxSetPanelStateAction(parent, id);
            if (type == ELQe.ULf1(305280)) return new SetPanelStateInfo(parent, id);
            // The base fade key gives an IxFadeWidgetAction with its constructor's
            // DefaultFadeAction. The three keys after it set Show, Hide or Toggle after
            // construction.
            if (type == ELQe.ULf1(4638)) return new IxFadeWidgetAction(parent, id);
            if (type == ELQe.ULf1(58326))
            {
                IxFadeWidgetAction showAction = new IxFadeWidgetAction(parent, id);
                showAction.DefaultFadeAction = FadeActionType.Show;
                return showAction;
            }
            if (type == ELQe.ULf1(58394))
            {
                IxFadeWidgetAction hideAction = new IxFadeWidgetAction(parent, id);
                hideAction.DefaultFadeAction = FadeActionType.Hide;
                return hideAction;
            }
            if (type == ELQe.ULf1(58462))
            {
                IxFadeWidgetAction toggleAction = new IxFadeWidgetAction(parent, id);
                toggleAction.DefaultFadeAction = FadeActionType.Toggle;
                return toggleAction;
            }
            if (type == ELQe.ULf1(305330)) return new FadeWidgetInfo(parent, id);
            if (type == ELQe.ULf1(4708)) return new IxMoveWidgetAction(parent, id);
            if (type == ELQe.ULf1(4778)) return new IxRotateWidgetAction(parent, id);
            if (type == ELQe.ULf1(305374)) return new MoveWidgetInfo(parent, id);
            if (type == ELQe.ULf1(305418)) return new RotateWidgetInfo(parent, id);
            if (type == ELQe.ULf1(58554)) return new IxSetPanelOrderAction(parent, id);
            // These two keys pass true and false as the third constructor argument; the key above
            // passes nothing and takes the default.
            if (type == ELQe.ULf1(58630)) return new IxSetPanelOrderAction(parent, id, true);
            if (type == ELQe.ULf1(58714)) return new IxSetPanelOrderAction(parent, id, false);
            if (type == ELQe.ULf1(305466)) return new SetPanelOrderInfo(parent, id);
            if (type == ELQe.ULf1(4852)) return new IxSetWidgetSizeAction(parent, id);
            if (type == ELQe.ULf1(305516)) return new SetWidgetSizeInfo(parent, id);
            if (type == ELQe.ULf1(4928)) return new IxSetOpacityAction(parent, id);
            if (type == ELQe.ULf1(305566)) return new SetOpacityInfo(parent, id);
            if (type == ELQe.ULf1(293788)) return new IxExprAction(parent, id);
            if (type == ELQe.ULf1(91852)) return new IxActionSetFunction(parent, id);
            if (type == ELQe.ULf1(59012)) return new IxSetImageAction(parent, id);
            if (type == ELQe.ULf1(305610)) return new SetImageStatesInfo(parent, id);
            if (type == ELQe.ULf1(305662)) return new SetImageStateInfo(parent, id);
            if (type == ELQe.ULf1(59078)) return new IxScrollToWidgetAction(parent, id);
            if (type == ELQe.ULf1(59156)) return new IxSetAdaptiveViewAction(parent, id);
            if (type == ELQe.ULf1(59224)) return new IxEnableDisableWidgetsAction(parent, id);
            // Enable and Disable are passed as EnableActionType; the key above uses the
            // two-argument constructor.
            if (type == ELQe.ULf1(59314)) return new IxEnableDisableWidgetsAction(parent, id, EnableActionType.Enable);
            if (type == ELQe.ULf1(59390)) return new IxEnableDisableWidgetsAction(parent, id, EnableActionType.Disable);
            if (type == ELQe.ULf1(305712)) return new EnableDisableWidgetsInfo(parent, id);
            if (type == ELQe.ULf1(59468)) return new IxSetFocusOnWidgetAction(parent, id);
            if (type == ELQe.ULf1(59550)) return new IxExpandCollapseTreeAction(parent, id);
            // true and false are passed straight to IxExpandCollapseTreeAction, as in the
            // panel-order keys above.
            if (type == ELQe.ULf1(59636)) return new IxExpandCollapseTreeAction(parent, id, true);
            if (type == ELQe.ULf1(59712)) return new IxExpandCollapseTreeAction(parent, id, false);
            if (type == ELQe.ULf1(305872)) return new ExpandCollapseTreeInfo(parent, id);
            if (type == ELQe.ULf1(90902)) return new IxModifyDataSetEditItemsAction(parent, id);
            if (type == ELQe.ULf1(305932)) return new ModifyEditItemsInfo(parent, id);
            if (type == ELQe.ULf1(60006)) return new IxAddItemsToDataSetAction(parent, id);
            if (type == ELQe.ULf1(305986)) return new AddItemsToDataSetInfo(parent, id);
            // Two keys build IxDeleteItemsFromDataSetAction with identical arguments.
            if (type == ELQe.ULf1(60090)) return new IxDeleteItemsFromDataSetAction(parent, id);
            if (type == ELQe.ULf1(306044)) return new IxDeleteItemsFromDataSetAction(parent, id);
            if (type == ELQe.ULf1(306146)) return new DeleteItemsFromDataSetInfo(parent, id);
            if (type == ELQe.ULf1(60184)) return new IxUpdateItemsInDataSetAction(parent, id);
            if (type == ELQe.ULf1(306214)) return new UpdateItemsInDataSetInfo(parent, id);
            if (type == ELQe.ULf1(60282)) return new IxSetRepeaterToDataSetAction(parent, id);
            // The info object for this action is a nested type of IxSetRepeaterToDataSetAction,
            // reached through the outer class name. The same holds for the remove-filter and
            // remove-sort infos below.
            if (type == ELQe.ULf1(306286)) return new IxSetRepeaterToDataSetAction.SetRepeaterToDataSetInfo(parent, id);
            if (type == ELQe.ULf1(60372)) return new IxAddFilterToRepeaterAction(parent, id);
            if (type == ELQe.ULf1(306350)) return new AddFilterToRepeaterInfo(parent, id);
            if (type == ELQe.ULf1(60460)) return new IxRemoveFilterFromRepeaterAction(parent, id);
            if (type == ELQe.ULf1(306412)) return new IxRemoveFilterFromRepeaterAction.RemoveFilterFromRepeaterInfo(parent, id);
            if (type == ELQe.ULf1(60558)) return new IxAddSortToRepeaterAction(parent, id);
            if (type == ELQe.ULf1(306484)) return new AddSortToRepeaterInfo(parent, id);
            if (type == ELQe.ULf1(60642)) return new IxRemoveSortFromRepeaterAction(parent, id);
            if (type == ELQe.ULf1(306542)) return new IxRemoveSortFromRepeaterAction.RemoveSortFromRepeaterInfo(parent, id);
            if (type == ELQe.ULf1(60736)) return new IxSetRepeaterToPageAction(parent, id);
            if (type == ELQe.ULf1(306610)) return new SetRepeaterToPageInfo(parent, id);
            if (type == ELQe.ULf1(60820)) return new IxSetItemsPerRepeaterPageAction(parent, id);
            if (type == ELQe.ULf1(306668)) return new SetItemsPerRepeaterPageInfo(parent, id);
            if (type == ELQe.ULf1(60914)) return new IxRefreshRepeaterAction(parent, id);
            if (type == ELQe.ULf1(2280)) return new IxWaitAction(parent, id);
            if (type == ELQe.ULf1(60994)) return new IxOtherAction(parent, id);
            if (type == ELQe.ULf1(61126)) return new IxFireEventsAction(parent, id);
            if (type == ELQe.ULf1(306736)) return new FireEventsActionInfo(parent, id);
            if (type == ELQe.ULf1(306792)) return new IxRaisedEventInfo(parent, id);
            if (type == ELQe.ULf1(306860)) return new IxOnLoadVariableAction(parent, id);
            if (type == ELQe.ULf1(306938)) return new IxOnLoadVariableCondition(parent, id);
            if (type == ELQe.ULf1(307022)) return new IxOnChangeValueCondition(parent, id);

            // This is reached for any name matching no key, including null. The message is
            // produced by AIVB.sIVi.CIVm from the template ELQe.ULf1(309432), with the type name
            // as its single argument.
            throw new InvalidOperationException(AIVB.sIVi.CIVm(ELQe.ULf1(309432), new object[] { type }));
        }

        /// <summary>
        /// Uses the same ordinal == matching as SL6t, with its own set of keys. Several keys are
        /// shared with SL6t, but some that SL6t accepts are missing here. For example,
        /// ELQe.ULf1(307208) builds a VectorShape in SL6t, yet it is in no group below, so it
        /// reaches the throw.
        /// </summary>
        public Capabilities rL6d(string type)
        {
            // The ImageBox key gets the vector-shape group's flags minus AllFill, InnerShadow and
            // AllBackImage, plus Image and ImageFilter.
            if (type == ELQe.ULf1(16894))
            {
                return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.StyleName
                    | Capabilities.LinePattern | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight
                    | Capabilities.AllStates | Capabilities.Image | Capabilities.Links | Capabilities.Rotation | Capabilities.Opacity
                    | Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.TextShadow
                    | Capabilities.CornerVisibility | Capabilities.ImageFilter | Capabilities.CharacterSpacing | Capabilities.TextBaseline
                    | Capabilities.LetterCase | Capabilities.Strikethrough;
            }
            // Three keys share a text-only set, one being the key that SL6t turns into InlineLink
            // or LegacyRichTextPanel. It includes ListInfo, MouseOver and MouseDown, but no Pin,
            // FixedWidth, FixedHeight or Visible.
            if (type == ELQe.ULf1(309560) || type == ELQe.ULf1(16954) || type == ELQe.ULf1(309480))
            {
                return Capabilities.FontFamily | Capabilities.FontSize | Capabilities.Bold | Capabilities.Italic | Capabilities.Underline
                    | Capabilities.ListInfo | Capabilities.FontFill | Capabilities.StyleName | Capabilities.MouseOver | Capabilities.MouseDown
                    | Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.Strikethrough;
            }
            // Fourteen keys share one set. They include the plain VectorShape keys 307902 and
            // 16710, and the vertical-line, horizontal-line and flow-shape keys from SL6t.
            if (type == ELQe.ULf1(307768) || type == ELQe.ULf1(307902) || type == ELQe.ULf1(307700)
                || type == ELQe.ULf1(309784) || type == ELQe.ULf1(309640) || type == ELQe.ULf1(309688)
                || type == ELQe.ULf1(213488) || type == ELQe.ULf1(309736) || type == ELQe.ULf1(307840)
                || type == ELQe.ULf1(309880) || type == ELQe.ULf1(309832) || type == ELQe.ULf1(16710)
                || type == ELQe.ULf1(302408) || type == ELQe.ULf1(302476))
            {
                return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.StyleName
                    | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth
                    | Capabilities.FixedHeight | Capabilities.AllStates | Capabilities.Links | Capabilities.Rotation | Capabilities.Opacity
                    | Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.InnerShadow
                    | Capabilities.TextShadow | Capabilities.CornerVisibility | Capabilities.AllBackImage | Capabilities.CharacterSpacing
                    | Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.Strikethrough;
            }
            // Compared with the TextBox set below, Button lacks AllStates, CornerVisibility,
            // CharacterSpacing and LetterCase.
            if (type == ELQe.ULf1(16776))
            {
                return Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern
                    | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight
                    | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow
                    | Capabilities.InnerShadow | Capabilities.BorderVisibility;
            }
            // The TextBox set is flag for flag the same as the ComboBox and ListBox set below.
            if (type == ELQe.ULf1(15220))
            {
                return Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern
                    | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight
                    | Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible
                    | Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.BorderVisibility | Capabilities.CornerVisibility
                    | Capabilities.CharacterSpacing | Capabilities.LetterCase;
            }
            // TextArea is the TextBox set plus Hint and Strikethrough.
            if (type == ELQe.ULf1(15852))
            {
                return Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern
                    | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight
                    | Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Hint | Capabilities.Visible
                    | Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.BorderVisibility | Capabilities.CornerVisibility
                    | Capabilities.CharacterSpacing | Capabilities.LetterCase | Capabilities.Strikethrough;
            }
            // The two keys here share one set, so a change meant for only one of them needs its
            // own branch.
            if (type == ELQe.ULf1(15666) || type == ELQe.ULf1(15608))
            {
                return Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern
                    | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight
                    | Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible
                    | Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.BorderVisibility | Capabilities.CornerVisibility
                    | Capabilities.CharacterSpacing | Capabilities.LetterCase;
            }
            // The checkbox and radio keys are the only ones with ButtonSize. They have FixedWidth
            // but not FixedHeight, and they have no Rotation or Links.
            if (type == ELQe.ULf1(15792) || type == ELQe.ULf1(15726))
            {
                return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.StyleName
                    | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth
                    | Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible
                    | Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.TextShadow | Capabilities.AllBackImage
                    | Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.ButtonSize
                    | Capabilities.Strikethrough;
            }
            // The tree-node key uses StatesNoDisabled rather than AllStates. It has no Pin,
            // FixedWidth, FixedHeight or Visible.
            if (type == ELQe.ULf1(17168))
            {
                return Capabilities.FontBasics | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill
                    | Capabilities.AllBorders | Capabilities.StatesNoDisabled | Capabilities.Links | Capabilities.TextShadow;
            }
            // Capabilities.None is a normal result here, not an error; these three keys get an
            // empty set, while an unknown key throws.
            if (type == ELQe.ULf1(15342) || type == ELQe.ULf1(15480) || type == ELQe.ULf1(15278))
            {
                return Capabilities.None;
            }
            // These three keys get only placement, fixed-size and visibility flags, and no font,
            // fill or border flags.
            if (type == ELQe.ULf1(15414) || type == ELQe.ULf1(15540) || type == ELQe.ULf1(17240))
            {
                return Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight | Capabilities.Visible;
            }
            // The key ELQe.ULf1(17080) is the only one given MasterView, and it gets neither
            // FixedWidth nor FixedHeight.
            if (type == ELQe.ULf1(17080))
            {
                return Capabilities.Pin | Capabilities.Visible | Capabilities.MasterView;
            }
            // The table set uses BorderFill, BorderWidth and BorderFillWithAlpha instead of
            // AllBorders, together with PaddingAll.
            if (type == ELQe.ULf1(214416))
            {
                return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.BorderFill
                    | Capabilities.BorderWidth | Capabilities.StyleName | Capabilities.AllFill | Capabilities.BorderFillWithAlpha
                    | Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight | Capabilities.PaddingAll
                    | Capabilities.StatesNoDisabled | Capabilities.Links | Capabilities.Visible | Capabilities.TextShadow
                    | Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.Strikethrough;
            }
            // The table-cell set is the table set minus Pin, FixedWidth, FixedHeight and Visible.
            if (type == ELQe.ULf1(83048))
            {
                return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.BorderFill
                    | Capabilities.BorderWidth | Capabilities.StyleName | Capabilities.AllFill | Capabilities.BorderFillWithAlpha
                    | Capabilities.PaddingAll | Capabilities.StatesNoDisabled | Capabilities.Links | Capabilities.TextShadow
                    | Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.Strikethrough;
            }
            // The menu key gets fill, borders, placement, fixed sizes and Visible, with no font or
            // state flags.
            if (type == ELQe.ULf1(17016))
            {
                return Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth
                    | Capabilities.FixedHeight | Capabilities.Visible;
            }
            // The connector key is the only one here with LineEnds, and it has no Pin or
            // fixed-size flags.
            if (type == ELQe.ULf1(16832))
            {
                return Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.BorderFill | Capabilities.BorderWidth
                    | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.LineEnds | Capabilities.BorderFillWithAlpha
                    | Capabilities.PaddingAll | Capabilities.Visible;
            }

            // Unknown names, null included, end in a plain Exception. Its message is
            // ELQe.ULf1(309928) followed by the name, and a null name adds nothing to the message.
            throw new Exception(ELQe.ULf1(309928) + type);
        }

        /// <summary>
        /// Every construction calls dLvA.DLvO.MTTr() and does nothing else. In particular it leaves
        /// hsDR as it was.
        /// </summary>
        public Pyyu()
        {
            // This runs once per new instance, not once per process.
            dLvA.DLvO.MTTr();
        }

        /// <summary>
        /// Returns true while hsDR holds null and false once it holds any instance.
        /// </summary>
        internal static bool WsD6()
        {
            return hsDR == null;
        }

        /// <summary>
        /// Returns hsDR as it stands, without creating or checking anything. Callers that need a
        /// non-null result can test WsD6 first.
        /// </summary>
        internal static Pyyu LsDP()
        {
            return hsDR;
        }
    }
}
