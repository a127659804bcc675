/*
 * Lists the import items held by a ygm0 model and lets the user choose, per item, whether it is
 * added, overwrites an existing item or is ignored. The constructor builds the list and buttons,
 * passes ImportAdaptiveViewSets to the model, then adds one row per model entry and records each
 * row node against its ygQF in itemInfos. Every button handler and the row-edit handler look up
 * the ygQF through that dictionary, change its Action through Add, Overwrite or Ignore, and redraw
 * the row with UpdateItem. The Can checks decide whether one item may change, the Has checks apply
 * them across a set, and UpdateButtonStates uses those to enable the three selection buttons.
 */
using Quaratia;
using AIVB;
using iU02;
using LgQs;
using nUd5;
using P14K;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using VUXB;
using Quaratia.Client.Import;
using Quaratia.Platform;
using WUWq;
using TOVU;
using hOM0;
using b14t;
using BAW8;
using wORE;
using XOFN;
using uOlo;
using Igmq;
using TgmW;
using oOIL;
using lLQ0;

namespace fgQS
{
    public class ygQZ : GridDefinition, WgmM
    {
        /// <summary>
        /// Four-column list whose row nodes are the keys of itemInfos.
        /// </summary>
        cUXi importList;
        /// <summary>
        /// 添加
        /// </summary>
        zOIq addButton;
        /// <summary>
        /// 覆盖
        /// </summary>
        zOIq overwriteButton;
        /// <summary>
        /// 忽略
        /// </summary>
        zOIq ignoreButton;

        /// <summary>
        /// Maps each list row node to the ygQF it shows; filled only in AddItem, and every handler
        /// indexes it directly, so a node missing here throws KeyNotFoundException.
        /// </summary>
        readonly Dictionary<wOMe, ygQF> itemInfos;

        readonly ygm0 model;

        public ygQZ(ygm0 a)
        {
            itemInfos = new Dictionary<wOMe, ygQF>();

            bUWD(new iU02.GridSize[2]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI
            });
            iUWR(new iU02.GridSize[1]
            {
                iU02.GridSize.PUWI
            });

            model = a;
            CreateControls();
            // Runs before the rows are built from Bgmk below.
            wLKK().wgox(ImportSteps.ImportAdaptiveViewSets);

            //初始化
            foreach (var kv in wLKK().Bgmk())
            {
                AddItem(kv.Value);
            }
            // Runs once after filling so the selection buttons match the starting selection; with
            // nothing selected all three get false.
            UpdateButtonStates();
        }

        [SpecialName]
        public ygm0 wLKK()
        {
            return model;
        }

        public string Title => ApplicationStrings.QuaratiaPkgViewTitle;

        public string Description => ApplicationStrings.QuaratiaPkgViewDescription;

        public void ELKk()
        {
        }

        void CreateControls()
        {
            #region 页面导入列表
            importList = new cUXi();
            importList.mUSy(true);
            // The cells AddItem writes are, in order, action text, status text, name and path.
            importList.Header = new string[]{
				ApplicationStrings.QuaratiaPkgViewNamecolumn,
				ApplicationStrings.QuaratiaPkgViewStatuscolumn,
				ApplicationStrings.QuaratiaPkgViewMsgcolumn,
				ApplicationStrings.QuaratiaPkgViewPathcolumn
				};
            importList.KO99(new BoundingBox(1d, 0d, 0d, 0d));
            // Selection changes refresh the button states; item edits cycle the row's action in
            // OnItemEdited.
            importList.YUKF(OnSelectionChanged);
            importList.vUKH(OnItemEdited);
            #endregion

            #region 选中项按钮
            //添加按钮
            addButton = new TOVU.eOV1(ApplicationStrings.Add);
            addButton.GOLJ(OnAddClicked);
            //覆盖按钮
            overwriteButton = new TOVU.eOV1(ApplicationStrings.Overwrite);
            overwriteButton.GOLJ(OnOverwriteClicked);
            //忽略按钮
            ignoreButton = new TOVU.eOV1(ApplicationStrings.Ignore);
            ignoreButton.GOLJ(OnIgnoreClicked);
            #endregion

            #region 全部项按钮
            TOVU.eOV1 addAllButton = new TOVU.eOV1(ApplicationStrings.AddImportFilesButton);
            addAllButton.GOLJ(OnAddAllClicked);
            TOVU.eOV1 overwriteAllButton = new TOVU.eOV1(ApplicationStrings.OverwriteButton);
            overwriteAllButton.GOLJ(OnOverwriteAllClicked);
            TOVU.eOV1 ignoreAllButton = new TOVU.eOV1(ApplicationStrings.IgnoreButton);
            ignoreAllButton.GOLJ(OnIgnoreAllClicked);
            #endregion

            //提示
            yUdP hintLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            hintLabel.BUmq(ControlSize.Small);
            hintLabel.UO9S(true);
            hintLabel.Text = ApplicationStrings.ResetLink;

            // Holds all six buttons: the first three act on the selected rows, the last three on
            // every row.
            wOMe buttonBar = new wOMe(true, 0d, true, null);
            buttonBar.RO9Q(100d);
            buttonBar.IOM4(15d);
            buttonBar.WOFX(new YOFg[6]
			{
						addButton,
						overwriteButton,
						ignoreButton,
						addAllButton,
						overwriteAllButton,
						ignoreAllButton
			});

            GridDefinition listStack = new GridDefinition();
            listStack.bUWD(new iU02.GridSize[1]
            {
                iU02.GridSize.PUWI
            });
            listStack.iUWR(new iU02.GridSize[2]
            {
                iU02.GridSize.PUWI,
                iU02.GridSize.VUWy
            });
            listStack.KO99(new BoundingBox(0d, 10d, 0d, 0d));
            listStack.pUWp(15d);
            vOFS(hintLabel, true);
            listStack.vOFS(importList, true);
            listStack.vOFS(buttonBar, true);
            vOFS(listStack, true);
        }

        #region 列表事件
        //添加列表项
        void AddItem(ygQF info)
        {
            mOlh item = info.cgQ9();
            string name = item.SOlJ();
            mOlh existing = info.BgQj();

            //全路径
            string path;
            // The path shows the incoming item's name when there is no existing item or the action
            // is Add, and otherwise the existing item's name; for example, Overwrite with an
            // existing item shows that existing item's SOlJ.
            if (existing == null || info.Action == ImportPackageAction.Add)
            {
                path = name;
            }
            else
            {
                path = existing.SOlJ();
            }

            // The status cell is sIVi.UIVh of one of two ELQe.ULf1 values, chosen by whether fOl5
            // equals a third ELQe.ULf1 value; UpdateItem rewrites these same four cells at indices
            // 0 to 3.
            importList.CUXJ(new string[]
                    {
                    GetActionText(info),
                    sIVi.UIVh(item.fOl5().Equals(ELQe.ULf1(2338)) ? ELQe.ULf1(35544) : ELQe.ULf1(35566)),
                    name,
                    path
                    });
            // The new row is taken as the node at index count minus one, so this has to follow the
            // CUXJ append directly.
            itemInfos[importList.vUZa(importList.iUZl() - 1)] = info;
        }
 
        /// <summary>
        /// 修改列表内容
        /// </summary>
        /// <param name="viewNode"></param>
        void UpdateItem(wOMe viewNode)
        {
            // Throws KeyNotFoundException for a node that did not come from AddItem.
            var info = itemInfos[viewNode];

            mOlh item = info.cgQ9();
            string name = item.SOlJ();
            mOlh existing = info.BgQj();

            string path;
            // Same rule as AddItem, so the path cell follows Action changes: switching to Add
            // shows the incoming name, switching away shows the existing one.
            if (existing == null || info.Action == ImportPackageAction.Add)
            {
                path = name;
            }
            else
            {
                path = existing.SOlJ();
            }

            ((yUdP)viewNode.mOFa(0)).Text = GetActionText(info);
            ((yUdP)viewNode.mOFa(1)).Text = sIVi.UIVh(item.fOl5().Equals(ELQe.ULf1(2338)) ? ELQe.ULf1(35544) : ELQe.ULf1(35566));
            ((yUdP)viewNode.mOFa(2)).Text = name;
            ((yUdP)viewNode.mOFa(3)).Text = path;
        }

        string GetActionText(ygQF a)
        {
            var action = a.Action;
            // Any other Action value yields an empty cell.
            switch (action)
            {
                case ImportPackageAction.Add:
                    return ApplicationStrings.Add;
                case ImportPackageAction.Overwrite:
                    return ApplicationStrings.Overwrite;
                case ImportPackageAction.Ignore:
                    return ApplicationStrings.Ignore;
                default:
                    return "";
            }
        }

        bool CanAdd(ygQF a)
        {
            // Add is allowed whenever the action is not already Add, even when there is no
            // existing item.
            return a.Action != ImportPackageAction.Add;
        }

        bool HasAddable(IEnumerable<ygQF> a)
        {
            // Stops at the first item that qualifies and returns false for an empty sequence; the
            // other two Has checks work the same way.
            foreach (var item in a)
                if (CanAdd(item))
                    return true;
            return false;
        }

        //添加事件
        void Add(ygQF info)
        {
            // The guard leaves rows already set to Add untouched when the all-rows handler passes
            // them in again.
            if (!CanAdd(info))
            {
                return;
            }

            //修改列表选项配置
            info.Action = ImportPackageAction.Add;
            //标记外部导入文件状态
            info.kgQt(true);
        }
        /// <summary>
        /// 添加按钮
        /// </summary>
        /// <param name="a"></param>
        void AddNodes(IEnumerable<wOMe> a)
        {
            foreach (var viewNode in a)
            {
                var info = itemInfos[viewNode];

                Add(info);
                UpdateItem(viewNode);
            }
        }

        //覆盖事件
        bool CanOverwrite(ygQF a)
        {
            // Overwrite needs an existing item (BgQj not null) and an action that is not already
            // Overwrite.
            return a.Action != ImportPackageAction.Overwrite && a.BgQj() != null;
        }

        bool HasOverwritable(IEnumerable<ygQF> a)
        {
            foreach (var item in a)
                if (CanOverwrite(item))
                    return true;

            return false;
        }

        void Overwrite(ygQF info)
        {
            if (!CanOverwrite(info))
            {
                return;
            }

            info.Action = ImportPackageAction.Overwrite;
            // Add and Overwrite both call kgQt(true); Ignore does not call it, so switching to
            // Ignore leaves that flag as it was.
            info.kgQt(true);
        }

        void OverwriteNodes(IEnumerable<wOMe> a)
        {
            foreach (var viewNode in a)
            {
                var info = itemInfos[viewNode];

                Overwrite(info);
                UpdateItem(viewNode);
            }
        }
        //忽略事件
        bool CanIgnore(ygQF a)
        {
            // Ignore needs an existing item and TgmD on the model returning false for this info;
            // the current action is not checked.
            return !wLKK().TgmD(a) && a.BgQj() != null;
        }

        bool HasIgnorable(IEnumerable<ygQF> a)
        {
            foreach (var item in a)
                if (CanIgnore(item))
                    return true;
            return false;
        }

        void Ignore(ygQF info)
        {
            if (!CanIgnore(info))
            {
                return;
            }

            info.Action = ImportPackageAction.Ignore;
        }
        /// <summary>
        /// 忽略按钮
        /// </summary>
        /// <param name="a"></param>
        void IgnoreNodes(IEnumerable<wOMe> a)
        {
            foreach (var viewNode in a)
            {
                var info = itemInfos[viewNode];

                Ignore(info);
                UpdateItem(viewNode);
            }
        }

        IEnumerable<ygQF> GetSelectedInfos()
        {
            //获取所有的选中项
            var items = importList.gUue();
            // Copies the selection into a list so UpdateButtonStates can scan the same items three
            // times.
            List<ygQF> selectedItems = new List<ygQF>();
            foreach (var viewNode in items)
            {
                //获取对应的info
                var a = itemInfos[viewNode];
                selectedItems.Add(a);
            }
            return selectedItems;
        }

        //按钮可用性
        void UpdateButtonStates()
        {
            // An empty selection makes all three checks false; the three all-rows buttons are
            // never changed here.
            var items = GetSelectedInfos();

            //添加
            addButton.nO94(HasAddable(items));
            //覆盖
            overwriteButton.nO94(HasOverwritable(items));
            //忽略
            ignoreButton.nO94(HasIgnorable(items));
        }

        //列表选中项变化回调
        void OnSelectionChanged(object a, EventArgs b)
        {
            UpdateButtonStates();
        }

        /// <summary>
        /// 编辑列表项时切换导入方式
        /// </summary>
        /// <param name="a"></param>
        void OnItemEdited(object a, o14S<YOFg> b)
        {
            // The edited node is cast to wOMe, the row type used as the itemInfos key.
            var viewNode = (wOMe)b.o147();
            var info = itemInfos[viewNode];
            // Each edit moves the action one step along Add, Overwrite, Ignore and back to Add,
            // falling through to the next step when the Can check rejects one. With no existing
            // item, Add stays Add, since Overwrite and Ignore both need one. With an existing item
            // and TgmD true, Overwrite goes to Add.
            switch (info.Action)
            {
                case ImportPackageAction.Add:
                    if (CanOverwrite(info))
                    {
                        Overwrite(info);
                    }
                    else if (CanIgnore(info))
                    {
                        Ignore(info);
                    }

                    break;
                case ImportPackageAction.Overwrite:
                    if (CanIgnore(info))
                    {
                        Ignore(info);
                    }
                    else if (CanAdd(info))
                    {
                        Add(info);
                    }
                    break;
                case ImportPackageAction.Ignore:
                    if (CanAdd(info))
                    {
                        Add(info);
                    }
                    else if (CanOverwrite(info))
                    {
                        Overwrite(info);
                    }
                    break;
                default:
                    break;
            }

            // The row is redrawn even when no branch changed the action; button states are not
            // refreshed on this path.
            UpdateItem(viewNode);
        }
        //添加事件
        void OnAddClicked(object a, EventArgs b)
        {
            // gUue yields the selected row nodes; rows that fail CanAdd are left unchanged inside
            // Add but are still redrawn.
            AddNodes(importList.gUue());

            UpdateButtonStates();
        }
        //覆盖事件
        void OnOverwriteClicked(object a, System.EventArgs b)
        {
            OverwriteNodes(importList.gUue());

            UpdateButtonStates();
        }
        //忽略事件
        void OnIgnoreClicked(object a, System.EventArgs b)
        {
            IgnoreNodes(importList.gUue());

            UpdateButtonStates();
        }
        //全部添加事件
        void OnAddAllClicked(object a, EventArgs b)
        {
            // Items covers every row regardless of selection, and the selection buttons are then
            // re-evaluated because the selected rows' actions may have changed.
            AddNodes(importList.Items);
            UpdateButtonStates();
        }
        //全部覆盖事件
        void OnOverwriteAllClicked(object a, EventArgs b)
        {

            // Rows without an existing item keep their current action.
            OverwriteNodes(importList.Items);
            UpdateButtonStates();

        }
        //全部忽略事件
        void OnIgnoreAllClicked(object a, EventArgs b)
        {
            // Rows that fail CanIgnore keep their current action but are still redrawn.
            IgnoreNodes(importList.Items);
            UpdateButtonStates();
        }
        #endregion

    }
}
