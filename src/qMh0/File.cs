/*
 * Keeps a per-client registry of commands keyed by name, plus lists of main menus, hamburger
 * menus, toolbars and clear handlers, and adds menu button types with static factories that build
 * their children from command sets. Registering or removing a command through vMhe updates the
 * name-keyed dictionary first and then raises the matching event through a WeakEvent listener
 * collection, with vMhe as sender. Lookup methods find menus by name or text and find toolbar or
 * hamburger buttons by the Name of the object returned from IMQF(). EMoW is an EventArgs that
 * carries a single menu button.
 */
namespace qMh0
{

    using lIy9;
    using V15o;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using dLvA;

    /// <summary>
    /// クライアントのコマンド管理コンテキスト
    /// </summary>
    public class vMhe
    {
        /// <summary>
        /// コマンド追加通知のリスナー
        /// </summary>
        private readonly WeakEvent<N15m<HMfC.RMfD>> commandAddedListeners;
        /// <summary>
        /// コマンド削除通知のリスナー
        /// </summary>
        private readonly WeakEvent<N15m<HMfC.RMfD>> commandRemovedListeners;

        /// <summary>
        /// クリア時の特殊処理リスナー
        /// </summary>
        private readonly List<CommandMenuItems.CommandMenuItem> clearHandlers;
        /// <summary>
        ///  追加しているコマンド
        /// </summary>
        private readonly Dictionary<string, HMfC.RMfD> commands;
        /// <summary>
        /// メインメニュー
        /// </summary>
        private readonly List<lMoT.MMoH> mainMenus;
        /// <summary>
        /// ハンバーガーメニュー
        /// </summary>
        private readonly List<NMoE.tMoG> hamburgerMenus;
        /// <summary>
        /// ツールバー
        /// </summary>
        private readonly List<SubMenuItems.SubMenuItem> toolBars;

        public vMhe()
        {
            //初期化見逃し防止
            DLvO.MTTr();

            // These two collections replace compiler-generated delegate fields; the CommandAdded
            // and CommandRemoved accessors forward to them, and OnCommandAdded or OnCommandRemoved
            // calls Raise on them.
            commandAddedListeners = new();
            commandRemovedListeners = new();

            clearHandlers = new();
            commands = new();
            mainMenus = new();
            hamburgerMenus = new();
            toolBars = new();
        }

        /// <summary>
        /// コマンド追加検知時に呼ばれるリスナー
        /// </summary>
        public event EventHandler<N15m<HMfC.RMfD>> CommandAdded
        {
            add => commandAddedListeners.Add(value, true);
            remove => commandAddedListeners.Remove(value);
        }
        /// <summary>
        /// コマンド削除時に呼ばれるリスナー
        /// </summary>
        public event EventHandler<N15m<HMfC.RMfD>> CommandRemoved
        {
            add => commandRemovedListeners.Add(value, true);
            remove => commandRemovedListeners.Remove(value);
        }

    #region Publicメソッド？
        /// <summary>
        /// コマンド追加に対して通知
        /// </summary>
        /// <param name="command">追加するコマンド</param>
        public void IMha(HMfC.RMfD command)
        {//追加に対して通知

            //登録
            iMh8().Add(command.Name, command);
            // Dictionary.Add throws on a duplicate or null Name, so listeners hear about a command
            // only after it has really been stored.
            OnCommandAdded(new N15m<HMfC.RMfD>(command));
        }
        /// <summary>
        /// コマンド削除に対して通知
        /// </summary>
        /// <param name="command">削除するコマンド</param>
        public void RMhk(HMfC.RMfD command)
        {//削除に対して通知

            //削除
            iMh8().Remove(command.Name);
            // Dictionary.Remove returns false without throwing for an unknown name, so this
            // notification is raised even when no command with that name was registered.
            OnCommandRemoved(new N15m<HMfC.RMfD>(command));
        }
        /// <summary>
        /// 配列のコマンドを追加
        /// </summary>
        public void AMh7(params HMfC.RMfD[] cmds)
        {
            // Passes the params array on as an IEnumerable so that both entry points share one
            // registration path.
            IMhD(cmds);
        }
        /// <summary>
        /// コマンドを追加
        /// </summary>
        public void IMhD(IEnumerable<HMfC.RMfD> commandsToAdd)
        {
            // Commands are registered in enumeration order. If one throws, for example on a
            // duplicate name, the earlier ones stay registered and notified, and the later ones
            // are never reached.
            foreach (var c in commandsToAdd)
            {
                //通知
                IMha(c);
            }
        }
        /// <summary>
        /// コマンドを取得する
        /// </summary>
        /// <param name="name">取得したいコマンドの名前</param>
        /// <returns>登録されているコマンド</returns>
        public HMfC.RMfD MMhC(string name)
        {
            // The dictionary indexer throws KeyNotFoundException for an unknown name, so callers
            // that are unsure should check aMhR first.
            return iMh8()[name];
        }
        /// <summary>
        /// コマンドは登録状態か
        /// </summary>
        public bool aMhR(string name)
        {
            return iMh8().ContainsKey(name);
        }
        /// <summary>
        /// ハンバーガーメニューを登録
        /// </summary>
        public void MMh6(NMoE.tMoG menu)
        {
            // No duplicate check is made here, so registering the same menu twice makes it appear
            // twice in searches.
            VMhz().Add(menu);
        }
        /// <summary>
        /// ツールバーを登録する
        /// </summary>
        public void EMhP(SubMenuItems.SubMenuItem toolBar)
        {
            QMor().Add(toolBar);
        }
        /// <summary>
        /// メインメニューを登録
        /// </summary>
        public void MMh5(lMoT.MMoH menu)
        {
            NMh2().Add(menu);
        }
        /// <summary>
        /// クリア時の特殊処理
        /// </summary>
        public void bMh4(CommandMenuItems.CommandMenuItem handler)
        {
            // Handlers are kept in registration order and returned as-is by QMoN.
            clearHandlers.Add(handler);
        }

    #endregion Publicメソッド？

    #region Get方法
        /// <summary>
        /// 登録済みのメインメニューを取得
        /// </summary>
        public lMoT.MMoH HMhZ(string name)
        {
            // Uses ordinal string equality, so a null name matches a menu whose Name is null. It
            // returns null when nothing matches.
            return NMh2().FirstOrDefault((lMoT.MMoH menu) => menu.Name == name);
        }
        /// <summary>
        /// 登録済みのハンバーガーメニューを取得
        /// </summary>
        public NMoE.tMoG bMhS(string name)
        {
            // Equals is called on each menu's Text, so every hamburger menu searched before a
            // match needs non-null Text. A menu built with the default constructor argument has
            // null Text.
            return VMhz().FirstOrDefault((NMoE.tMoG menu) => menu.Text.Equals(name));
        }
        /// <summary>
        /// 登録済みのツールバーのボタンを取得
        /// </summary>
        public global::Menus.MenuItem RMhu(string commandName)
        {
            // Only the direct children of each toolbar are flattened, one level deep, in toolbar
            // order. Each child examined must return a non-null object from IMQF().
            return QMor().SelectMany((SubMenuItems.SubMenuItem toolbar) => toolbar.OMQb()).FirstOrDefault((global::Menus.MenuItem item) => item.IMQF().Name == commandName);
        }
        /// <summary>
        /// ハンバーガーメニューに含まれる登録済みボタンを取得
        /// </summary>
        public global::Menus.MenuItem qMhK(string commandName)
        {
            // Menus are searched in registration order, and the search stops at the first menu
            // whose subtree holds a match.
            return VMhz().Select((NMoE.tMoG menu) => FindButtonRecursive(menu, commandName)).FirstOrDefault((global::Menus.MenuItem item) => item != null);
        }

        /// <summary>
        /// メニューコンテナの子ボタンコレクションから再帰的にコマンド名で検索します
        /// </summary>
        /// <param name="container">検索するメニューコンテナ</param>
        /// <param name="commandName">探したい名前</param>
        /// <returns>見つけたボタン、なければnull</returns>
        private global::Menus.MenuItem FindButtonRecursive(global::Menus.MenuItem container, string commandName)
        {
            // Depth-first search in which each child is tested before its subtree. With children
            // [A, B], where A contains a matching X and B also matches, X is returned because A's
            // subtree is fully searched before B is looked at.
            global::Menus.MenuItem[] children = container.OMQb();
            for (int i = 0; i < children.Length; i++)
            {
                global::Menus.MenuItem child = children[i];
                // Children whose IMQF() is null are not matched but are still descended into.
                if (child.IMQF() != null && child.IMQF().Name == commandName)
                {
                    return child;
                }
                global::Menus.MenuItem found = FindButtonRecursive(child, commandName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
        /// <summary>
        /// 追加しているコマンドを取得
        /// </summary>
        public Dictionary<string, HMfC.RMfD> iMh8()
        {
            // Returns the live dictionary itself. Changes made through it skip the add and remove
            // events.
            return commands;
        }
        /// <summary>
        /// 登録済みのメインメニュー一覧
        /// </summary>
        public List<lMoT.MMoH> NMh2()
        {
            // These getters also return the live lists, and the register methods above add to them
            // directly.
            return mainMenus;
        }
        /// <summary>
        /// 登録済みのハンバーガーメニュー
        /// </summary>
        public List<NMoE.tMoG> VMhz()
        {
            return hamburgerMenus;
        }
        /// <summary>
        /// 登録済みのツールーバー
        /// </summary>
        public List<SubMenuItems.SubMenuItem> QMor()
        {
            return toolBars;
        }
        /// <summary>
        /// クリア時の特殊処理
        /// </summary>
        public IEnumerable<CommandMenuItems.CommandMenuItem> QMoN()
        {
            return clearHandlers;
        }

    #endregion Get方法

        #region Privateメソッド？
        /// <summary>
        /// コマンド追加検知時
        /// </summary>
        private void OnCommandAdded(N15m<HMfC.RMfD> args)
        {
            // Raise is called with this registry as the sender.
            commandAddedListeners.Raise(this, args);
        }
        /// <summary>
        /// コマンド削除検知時
        /// </summary>
        private void OnCommandRemoved(N15m<HMfC.RMfD> args)
        {
            commandRemovedListeners.Raise(this, args);
        }
        #endregion

    }
}

namespace lMoT
{
    using Menus;

    using dLvA;
    using EAkj;
    using HMfC;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// メインメニューのボタン
    /// </summary>
    public class MMoH : global::Menus.MenuItem
    {
        private string name;

        public MMoH(string a = null)
            : base(null, null, null)
        {
            //初期化見逃し防止
            DLvO.MTTr();

            // A main menu button starts out hidden.
            Visible = false;

            Name = a;
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// b must be an Array, or the cast throws InvalidCastException. Its length sets the size of
        /// an all-null xAkT array that is passed to eMoj as the fifth argument.
        /// </summary>
        public static MMoH YMob(object a, object b, Dictionary<string, RMfD> c, object d)
        {
            int num = ((System.Array)b).Length;
            xAkT[] array = new xAkT[num];
            for (int i = 0; i < num; i++)
            {
                // New reference arrays are already null, so this loop only makes the null entries
                // explicit.
                array[i] = null;
            }
            return eMoj(a, b, c, d, array);
        }

        public static MMoH eMoj(object a, object b, Dictionary<string, RMfD> c, object d, object e)
        {
            // The children are built by mMoz from b, c, d and e before the menu exists, and are
            // then attached with AddItems.
            global::Menus.MenuItem[] array = global::Menus.MenuItem.mMoz(b, c, d, e);
            // a must be a string or null, or the cast throws InvalidCastException.
            MMoH menu = new MMoH((string)a);
            menu.AddItems(array);
            return menu;
        }

        public static MMoH LMoi(object a, List<RMfD> b, int c = 0)
        {
            MMoH menu = new MMoH((string)a);
            // Children are built from the command list by vMQx and attached as an array.
            menu.AddItems(global::Menus.MenuItem.vMQx(b).ToArray());
            return menu;
        }
    }
}

namespace NMoE
{
    using System.Collections.Generic;
    using System.Linq;
    using dLvA;
    using EAkj;
    using Menus;
    using HMfC;

    /// <summary>
    /// ハンバーガーメニュー
    /// </summary>
    public class tMoG : global::Menus.MenuItem
    {
        private bool expanded;
        private int category;

        public tMoG(string a = null, int b = 0)
            : base(null, null, null)
        {
            //初期化見逃し防止
            DLvO.MTTr();

            // A new hamburger menu starts expanded.
            uMom(true);
            Text = a;
            BMoQ(b);
        }


        /// <summary>
        /// ハンバーガーメニューを展開するか
        /// </summary>
        public bool cMod()
        {
            return expanded;
        }
        /// <summary>
        /// ハンバーガーメニューを展開するか
        /// </summary>
        public void uMom(bool a)
        {
            expanded = a;
        }
        /// <summary>
        /// メニューが属するカテゴリー
        /// </summary>
        public int tMoo()
        {
            return category;
        }
        /// <summary>
        /// メニューが属するカテゴリー
        /// </summary>
        public void BMoQ(int a)
        {
            category = a;
        }

        public static tMoG jMow(object a, object b, Dictionary<string, RMfD> c, object d, object e, int f = 0)
        {
            global::Menus.MenuItem[] array = global::Menus.MenuItem.mMoz(b, c, d, e);
            // The menu is created with category 0 and given f only after its items are added. With
            // f = 2, tMoo() returns 2 once this method returns.
            tMoG menu = new tMoG((string)a, 0);
            menu.AddItems(array);
            menu.BMoQ(f);
            return menu;
        }

        public static tMoG IMot(object a, List<RMfD> b, int c = 0)
        {
            tMoG menu = new tMoG((string)a, 0);
            menu.AddItems(global::Menus.MenuItem.vMQx(b).ToArray());
            // Same as jMow, but the children come from vMQx over a command list and the category
            // comes from c.
            menu.BMoQ(c);
            return menu;
        }

    }

}

namespace rMoX
{
    using System;
    using dLvA;
    using Menus;

    /// <summary>
    /// ボタンを通知するイベント引数
    /// </summary>
    public class EMoW : EventArgs
    {
        /// <summary>
        /// Readonly, so the button passed to the constructor is the one fMoZ returns for the
        /// lifetime of the arguments object.
        /// </summary>
        private readonly global::Menus.MenuItem button;

        public EMoW(global::Menus.MenuItem a)
        {
            //初期化見逃し防止
            DLvO.MTTr();

            button = a;
        }

        public global::Menus.MenuItem fMoZ()
        {
            return button;
        }
    }

}
