/*
 * VxTl builds a tree of menu items, each holding a command, text, optional hint and caption
 * overrides, two icons, visible and enabled flags, child items and a link back to its parent. mWoP
 * and CWo3 set the child's parent, store the child and raise the item-added event, and the bulk
 * adders go through mWoP. bWo1 detaches a child and raises item-removed. Effective visibility
 * combines the item's own flag with its command's Visible. Static factories turn parallel object
 * arrays or command lists into items, and xWox deep-copies a subtree while recording each
 * original-to-copy pair.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace mxTP;

[DebuggerDisplay("{ToString()}")]
public class VxTl
{
    private global::Events.WeakEvent<PxTr.JxTI> itemAddedHandlers;

    private global::Events.WeakEvent<PxTr.JxTI> itemRemovedHandlers;

    private rVz.qVm visibleChangedHandlers;

    private rVz.qVm textChangedHandlers;

    /// <summary>
    /// Zero-length array that UWoc returns when no child list exists, so callers get an empty array
    /// instead of null.
    /// </summary>
    private static readonly VxTl[] EmptyItems;

    /// <summary>
    /// Item with a null command, built once in the static constructor; wWoQ puts this same instance
    /// into its list wherever it meets uxCs.jxTz.XWNd.
    /// </summary>
    public static readonly VxTl PW8R;

    private string caption;

    private string hint;

    /// <summary>
    /// Stays null until a child is added or removed; nWoL treats any non-null list as having
    /// children, so an item emptied by bWo1 still reports true.
    /// </summary>
    private List<VxTl> items;

    private string text;

    private bool visible;

    private bool enabled;

    private jxTc.fxTB command;

    private VxTl parent;

    private ox7b.IImage icon;

    private ox7b.IImage alternateIcon;

    private static VxTl sharedInstance;

    public override string ToString()
    {
        // Four arguments fill the format: text, enabled flag, command (or a fixed fallback when
        // null) and child count (or a fixed fallback when there is no list).
        var format = wxDc.FxDB.bJku(545804);
        var args = new object[4];
        args[0] = Text;
        args[1] = GWoE();
        args[2] = SWoF()?.ToString() ?? wxDc.FxDB.bJku(545894);
        args[3] = items?.Count.ToString() ?? wxDc.FxDB.bJku(545918);
        return string.Format(format, args);
    }

    public void jW8w(EventHandler<PxTr.JxTI> handler)
    {
        // The handler list is created on first subscription only, so items nobody listens to carry
        // no list.
        if (itemAddedHandlers == null)
        {
            itemAddedHandlers = new global::Events.WeakEvent<PxTr.JxTI>();
        }

        itemAddedHandlers.Add(handler, true);
    }

    public void aW8t(EventHandler<PxTr.JxTI> handler)
    {
        itemAddedHandlers?.Remove(handler);
    }

    public void NW8M(EventHandler<PxTr.JxTI> handler)
    {
        if (itemRemovedHandlers == null)
        {
            itemRemovedHandlers = new global::Events.WeakEvent<PxTr.JxTI>();
        }

        itemRemovedHandlers.Add(handler, true);
    }

    public void cW8y(EventHandler<PxTr.JxTI> handler)
    {
        itemRemovedHandlers?.Remove(handler);
    }

    public void UW80(EventHandler handler)
    {
        if (visibleChangedHandlers == null)
        {
            visibleChangedHandlers = new rVz.qVm();
        }

        visibleChangedHandlers.Add(handler, true);
    }

    public void VW8v(EventHandler handler)
    {
        visibleChangedHandlers?.Remove(handler);
    }

    public void uW8m(EventHandler handler)
    {
        if (textChangedHandlers == null)
        {
            textChangedHandlers = new rVz.qVm();
        }

        textChangedHandlers.Add(handler, true);
    }

    public void aW8W(EventHandler handler)
    {
        textChangedHandlers?.Remove(handler);
    }

    private void OnItemAdded(PxTr.JxTI e)
    {
        // With no subscriber the field is null and raising does nothing.
        itemAddedHandlers?.Raise(this, e);
    }

    private void OnItemRemoved(PxTr.JxTI e)
    {
        itemRemovedHandlers?.Raise(this, e);
    }

    protected void NWoq(EventArgs e)
    {
        visibleChangedHandlers?.Raise(this, e);
    }

    protected void AWo4(EventArgs e)
    {
        textChangedHandlers?.Raise(this, e);
    }

    public VxTl(jxTc.fxTB command = null, string text = null, ox7b.IImage icon = null)
    {
        VxDz.txDm.oWct5B();
        // Assigned to the field rather than the property, so no visible-changed event fires during
        // construction.
        visible = true;
        VWoV(command);
        Text = text;
        SWoF()?.OWdB(Text);
        Icon = icon;
        // New items always start enabled.
        HWoI(true);
    }

    public bool GWoE()
    {
        return enabled;
    }

    public void HWoI(bool value)
    {
        enabled = value;
    }

    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            // Raises text-changed on every assignment, even when the value is unchanged, unlike
            // Visible.
            text = value;
            AWo4(EventArgs.Empty);
        }
    }

    public bool Visible
    {
        get
        {
            // Effective value, e.g. own flag true but command Visible false gives false, so
            // reading Visible after setting it true can still return false.
            return visible && (SWoF() == null || SWoF().Visible);
        }
        set
        {
            // Setting the current value raises no event.
            if (visible == value)
            {
                return;
            }

            visible = value;
            NWoq(EventArgs.Empty);
        }
    }

    public string qWo7()
    {
        var text = hint;
        if (text == null)
        {
            text = Text;
        }

        // SWoF() must be non-null here, since its Info is read without a null check.
        return DWoR(text, SWoF().Info.Shortcut, false);
    }

    /// <summary>
    /// Null gives an empty string; any other value must be a string or the cast throws, and every
    /// occurrence of one fixed substring is removed.
    /// </summary>
    public static string YWoO(object comObj)
    {
        string result;
        if (comObj == null)
        {
            result = "";
        }
        else
        {
            var text = ((string)comObj).Replace(wxDc.FxDB.bJku(32352), "");
            if (text == null)
            {
                result = "";
            }
            else
            {
                result = text;
            }
        }

        return result;
    }

    /// <summary>
    /// Example: text "Open" with a non-empty shortcut string S becomes "Open" + fixed opener + S +
    /// fixed closer; with an empty lookup result the text is returned unchanged.
    /// </summary>
    public static string DWoR(object comStrOrId, object shortcuts, bool withoutLeft = false)
    {
        if (withoutLeft)
        {
            comStrOrId = YWoO(comStrOrId);
        }

        var text = (string)comStrOrId;
        var text2 = AppRuntime.AppHost.SitePageFileLookup.nCn0((MelsaVan.Commands.Shortcuts.CommandShortcut)shortcuts);
        if (!string.IsNullOrEmpty(text2))
        {
            text = text + wxDc.FxDB.bJku(22062) + text2 + wxDc.FxDB.bJku(22070);
        }

        return text;
    }

    public string Hint
    {
        get
        {
            // A null hint falls back to the current Text, so assigning null restores the fallback.
            var text = hint;
            if (text == null)
            {
                text = Text;
            }

            return text;
        }
        set
        {
            hint = value;
        }
    }

    public string Caption
    {
        get
        {
            var text = caption;
            if (text == null)
            {
                text = Text;
            }

            return text;
        }
        set
        {
            caption = value;
        }
    }

    public jxTc.fxTB SWoF()
    {
        return command;
    }

    public void VWoV(jxTc.fxTB value)
    {
        command = value;
    }

    public VxTl TWof()
    {
        return parent;
    }

    public void sWo5(VxTl value)
    {
        parent = value;
    }

    public VxTl[] UWoc()
    {
        // Returns a copy, so changing the array never changes the child list.
        return items?.ToArray() ?? EmptyItems;
    }

    /// <summary>
    /// Appends through mWoP, keeping existing children rather than replacing them.
    /// </summary>
    public void aWoN(VxTl[] value)
    {
        if (items == null)
        {
            items = new List<VxTl>();
        }

        var array = value;
        for (var i = 0; i < array.Length; i++)
        {
            var item = array[i];
            mWoP(item);
        }
    }

    public ox7b.IImage Icon
    {
        get
        {
            return icon;
        }
        set
        {
            icon = value;
        }
    }

    public ox7b.IImage XWoY()
    {
        return alternateIcon;
    }

    public void hWo6(ox7b.IImage value)
    {
        alternateIcon = value;
    }

    public bool wWop()
    {
        return Icon != null;
    }

    public bool nWoA()
    {
        return XWoY() != null;
    }

    public bool nWoL()
    {
        return items != null;
    }

    /// <summary>
    /// The copy takes Visible, Hint and Caption through their getters, so fallbacks and
    /// command-driven visibility are stored as fixed values on the copy.
    /// </summary>
    public VxTl xWox(Dictionary<VxTl, VxTl> oldToShadowedMenuItems)
    {
        var menuItem = new VxTl();
        menuItem.sWo5(null);
        menuItem.Text = Text;
        menuItem.VWoV(SWoF());
        menuItem.Icon = Icon;
        menuItem.hWo6(XWoY());
        menuItem.Hint = Hint;
        menuItem.Caption = Caption;
        menuItem.Visible = Visible;
        menuItem.HWoI(GWoE());
        var result = menuItem;
        if (nWoL())
        {
            // Child copies are stored straight into the list, bypassing mWoP, so no item-added
            // event fires and each child copy keeps the null parent set in its own copy.
            result.items = Wgh.zgc.ITqD(Wgh.zgc.Select(UWoc(), item => item.xWox(oldToShadowedMenuItems)));
        }

        // Children are recorded before their parent. Dictionary.Add throws if the same original is
        // reached twice, e.g. one item placed in two places in the tree.
        oldToShadowedMenuItems.Add(this, result);
        return result;
    }

    public VxTl vWoa(jxTc.fxTB cmd)
    {
        // Commands are matched by reference.
        return Wgh.zgc.dTqq(items, menuItem => menuItem.SWoF() == cmd);
    }

    public VxTl OWoi(string name)
    {
        return Wgh.zgc.dTqq(items, menuItem => menuItem.SWoF() != null && menuItem.SWoF().Name == name);
    }

    public void SWog(jxTc.fxTB command = null, string text = null, ox7b.IImage icon = null)
    {
        mWoP(new VxTl(command, text, icon));
    }

    /// <summary>
    /// The parent is set before the child is stored and the event raised, so handlers see the link
    /// in place. The child is not removed from any former parent's list.
    /// </summary>
    public void mWoP(VxTl value)
    {
        if (items == null)
        {
            items = new List<VxTl>();
        }

        value.sWo5(this);
        items.Add(value);
        OnItemAdded(new PxTr.JxTI(value));
    }

    public void UWok(IEnumerable<VxTl> value)
    {
        if (items == null)
        {
            items = new List<VxTl>();
        }

        using var enumerator = value.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var value2 = enumerator.Current;
            mWoP(value2);
        }
    }

    public void CWo3(int index, VxTl item)
    {
        if (items == null)
        {
            items = new List<VxTl>();
        }

        item.sWo5(this);
        // Insert throws when index is negative or greater than the current count.
        items.Insert(index, item);
        OnItemAdded(new PxTr.JxTI(item));
    }

    public void bWo1(VxTl item)
    {
        // The parent link is cleared and the event raised even when the item was not in this list.
        item.sWo5(null);
        items?.Remove(item);
        if (items == null)
        {
            items = new List<VxTl>();
        }

        OnItemRemoved(new PxTr.JxTI(item));
    }

    /// <summary>
    /// texts, cmds and icons2 are parallel arrays indexed up to texts' length. An item with an icon
    /// looks its command up with the dictionary indexer, which throws on an unknown name; an item
    /// without an icon uses jT4N with null passed. Example: icons2 [img, null] gives item 0 an icon
    /// and item 1 none.
    /// </summary>
    public static VxTl[] wWoK(object texts, Dictionary<string, jxTc.fxTB> cmdDictionary, object cmds, object icons2)
    {
        var result = new VxTl[((Array)texts).Length];
        for (var i = 0; i < ((Array)texts).Length; i++)
        {
            if (((object[])icons2)[i] != null)
            {
                result[i] = new VxTl(cmdDictionary[(string)((object[])cmds)[i]], (string)((object[])texts)[i])
                {
                    Icon = (ox7b.IImage)((object[])icons2)[i]
                };
            }
            else
            {
                result[i] = new VxTl(Wgh.zgc.jT4N(cmdDictionary, (string)((object[])cmds)[i], null), (string)((object[])texts)[i]);
            }
        }

        return result;
    }

    public static List<VxTl> wWoQ(List<jxTc.fxTB> rootCommandItems)
    {
        // Each command becomes an item whose text comes from EWdR and whose icon comes from rWda.
        var list = new List<VxTl>(rootCommandItems.Count);
        using (var enumerator = rootCommandItems.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var jxTB = enumerator.Current;
                if (jxTB != uxCs.jxTz.XWNd)
                {
                    list.Add(
                        new VxTl(jxTB, jxTB.EWdR())
                        {
                            Icon = jxTB.rWda()
                        }
                    );
                }
                else
                {
                    list.Add(PW8R);
                }
            }
        }

        return list;
    }

    public static VxTl[] HWoG(object texts, Dictionary<string, jxTc.fxTB> cmdDictionary, object cmds, object icons, object icons2)
    {
        // The icons array becomes each item's primary icon through wWoK.
        var vxTlArray = wWoK(texts, cmdDictionary, cmds, icons);
        if (icons2 != null)
        {
            // Non-null entries of icons2 become alternate icons; icons2 must not be longer than
            // texts, or indexing the result array throws.
            for (var i = 0; i < ((Array)icons2).Length; i++)
            {
                if (((object[])icons2)[i] != null)
                {
                    vxTlArray[i].hWo6((ox7b.IImage)((object[])icons2)[i]);
                }
            }
        }

        return vxTlArray;
    }

    internal static bool nIsp()
    {
        return sharedInstance == null;
    }

    internal static VxTl mIsP()
    {
        return sharedInstance;
    }

    static VxTl()
    {
        VxDz.txDm.oWct5B();
        // Created before PW8R, which runs the instance constructor.
        EmptyItems = new VxTl[0];
        PW8R = new VxTl(null, wxDc.FxDB.bJku(19750));
    }
}
