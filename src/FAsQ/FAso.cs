/*
 * Keeps a folder's list of views and the variable dictionary their controls refer to, and raises
 * weak events when either is replaced or a view changes. Views set through LAsD are hooked to
 * OnViewChanged and registered with the dictionary by nA9L, and DAsS and Dispose unhook them the
 * same way. eAsW makes a deep copy whose views point at the copied dictionary. rAsl brings this
 * folder's variables and views into line with another folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using cOam;
using pIyO;
using qAHq;
using RA9f;
using tA9I;
using uODH;
using wORE;

namespace FAsQ {
  public class FAso : RORG
  {
    private List<jA9V> views;

    private tA9Q dictionary;

    private readonly SimpleWeakEvent dictionaryChanged = new SimpleWeakEvent();
    private readonly SimpleWeakEvent viewsChanged = new SimpleWeakEvent();

    public FAso(DOD9 parent)
      : base((GOad)parent)
    {
      views = new List<jA9V>();
      dictionary = new tA9Q(FORD());
    }

    /// <summary>
    /// Leaves dictionary null, so kAsP returns null until xAs5 supplies one; LAsD, Dispose and rAsl
    /// all call into it.
    /// </summary>
    public FAso(GOad parent, Guid definition) : base(parent, definition)
    {
      views = new List<jA9V>();
    }

    public List<jA9V> lAs7() => views;

    /// <summary>
    /// Subscribes to and registers each view of the new list, then raises viewsChanged once; views
    /// in the replaced list are not unhooked here.
    /// </summary>
    public void LAsD(List<jA9V> value)
    {
      views = value;
      foreach (var view in views)
      {
        view.TL6o(OnViewChanged);
        kAsP().tAHg(view.nA9L);
      }
      vAsv(EventArgs.Empty);
    }

    public IEnumerable<string> LAsR()
    {
      return lAs7().Select(view => view.Name);
    }

    public tA9Q kAsP() => dictionary;

    public void xAs5(tA9Q value)
    {
      dictionary = value;
      OnDictionaryChanged(EventArgs.Empty);
    }
    public override string TypeName => "Folder";

    /// <summary>
    /// The field set keeps no data of its own in the stored object: build B's twin (hrNL.erNt,
    /// same views, dictionary, rename and copy members) overrides neither CommitObjectData nor
    /// LoadObjectData, which B's objects with data of their own override.
    /// </summary>
    public override void TLCO()
    {
    }

    public override void sLCA()
    {
    }

    public void mAs8(EventHandler value)
    {
      dictionaryChanged.Add(value, true);
    }
    public void YAsJ(EventHandler value)
    {
      dictionaryChanged.Remove(value);
    }
    void OnDictionaryChanged(EventArgs args)
    {
      dictionaryChanged.Raise(this, args);
    }

    public void vAsp(EventHandler value)
    {
      viewsChanged.Add(value, true);
    }
    public void tAsz(EventHandler value)
    {
      viewsChanged.Remove(value);
    }

    protected void vAsv(EventArgs args)
    {
      viewsChanged.Raise(this, args);
    }

    public override void Dispose()
    {
      foreach (var view in views)
      {
        view.FL6Q(OnViewChanged);
        kAsP().RAHN(view.nA9L);
      }
      base.Dispose();
    }


    /// <summary>
    /// Renames only the first view whose name equals oldName; a later view with the same name keeps
    /// the old one.
    /// </summary>
    public void cAsn(string oldName, string newName)
    {
      foreach (var view in views)
      {
        if (view.Name == oldName)
        {
          view.Name = newName;
          break;
        }
      }
    }

    /// <summary>
    /// Treats both arguments as views: they are equal when both are null, or when their names match
    /// and their controls match pairwise in order by MAHL. Example: views with controls [a,b] and
    /// [b,a] compare unequal even though they hold the same set.
    /// </summary>
    public static bool PAse(object first, object second)
    {
      if ((RORG)first == null && (RORG)second == null)
        return true;
      if ((RORG)first == null)
        return false;
      if ((RORG)second == null)
        return false;
      if (((jA9V) first).Name != ((jA9V) second).Name)
        return false;
      if (((jA9V) first).XA9F().Count() != ((jA9V) second).XA9F().Count())
        return false;
      for (int i = 0; i < ((jA9V) first).XA9F().Count(); ++i)
      {
        if (!((jA9V) first).XA9F().ElementAt<TAHM>(i).MAHL(((jA9V) second).XA9F().ElementAt<TAHM>(i)))
          return false;
      }
      return true;
    }

    public static bool YAs0(object first, object second)
    {
      return ((TAHM) first).MAHL((TAHM) second);
    }

    /// <summary>
    /// Each copied view is cleared with YA9A and refilled by name from copyDictionary, so the
    /// copies use the copied dictionary's variables instead of this folder's.
    /// </summary>
    public void eAsW(out tA9Q copyDictionary, out List<jA9V> copyContents)
    {
      copyDictionary = (tA9Q)kAsP().Copy(FORD());

      copyContents = new List<jA9V>();
      foreach (var view in views)
      {
        jA9V copy = (jA9V)view.Copy(FORD());
        var viewControls = view.XA9F();
        copy.YA9A();
        foreach (var control in viewControls)
        {
          copy.TA9O(copyDictionary.nA9l(control.Name));
        }

        copyContents.Add(copy);
      }
    }

    /// <summary>
    /// Hooks the view's change event but does not register it with the dictionary by nA9L, unlike
    /// LAsD.
    /// </summary>
    public void qBrisaNex(jA9V view)
    {
      views.Add(view);
      view.TL6o(OnViewChanged);
      vAsv(EventArgs.Empty);
    }

    void AttachViews()
    {
      foreach (var view in views)
      {
        view.TL6o(OnViewChanged);
        kAsP().tAHg(view.nA9L);
      }
    }


    public void DAsS(jA9V view)
    {
      views.Remove(view);
      view.FL6Q(OnViewChanged);
      kAsP().RAHN(view.nA9L);
      vAsv(EventArgs.Empty);
    }

    public jA9V EAsu(string name)
    {
      return views.FirstOrDefault(view => view.Name == name);
    }

    /// <summary>
    /// ToList evaluates the filter at once, so the result reflects the dictionary at call time.
    /// </summary>
    public IEnumerable<string> yAsK(IEnumerable<string> names)
    {
      return names.Where(IsMissingVariable).ToList();
    }

    public void rAsl(IEnumerable<string> baseVariableNames, IEnumerable<string> viewNames, FAso target, bool verify = false)
    {
      // Materialized so the loop and the later Except and Any all see the same names.
      baseVariableNames = baseVariableNames.ToList();
      viewNames = viewNames.Distinct();
      foreach (string str in baseVariableNames)
      {
        if (!kAsP().rA9X(str))
        {
          DocumentDataType type = target.kAsP().IA97(str);
          // A missing variable is added with the target's type and an empty string value; a select
          // list also takes the target's items.
          kAsP().yA9v(str, type, "");
          if (type == DocumentDataType.SelectList)
            kAsP().vA9R(str, target.kAsP().nA9l(str).RAHB());
        }
        else
        {
          DocumentDataType type1 = target.kAsP().IA97(str);
          DocumentDataType dataType = kAsP().IA97(str);
          // On a type mismatch the variable is dropped and recreated with the target's type.
          if (type1 != dataType)
          {
            kAsP().FA90(str);
            kAsP().yA9v(str, type1, "");
          }
          if (type1 == DocumentDataType.SelectList)
            kAsP().vA9R(str, target.kAsP().nA9l(str).RAHB());
        }
      }
      foreach (string viewName in viewNames)
      {
        jA9V view1 = target.EAsu(viewName);
        jA9V view2 = EAsu(viewName);
        if (view2 == null)
        {
          view2 = new jA9V(FORD(), viewName, kAsP());
          qBrisaNex(view2);
        }
        // The view's controls are rebuilt in the target view's order, keeping only names this
        // dictionary has.
        view2.YA9A();
        foreach (TAHM control in view1.XA9F())
        {
          if (kAsP().rA9X(control.Name))
          {
            TAHM variable = kAsP().nA9l(control.Name);
            if (variable != null)
              view2.TA9O(variable);
          }
        }
      }
      if (!verify)
        return;
      // An empty name list prunes nothing, rather than every variable.
      if (baseVariableNames.Any())
      {
        foreach (string name in kAsP().PA9J().Except(baseVariableNames).ToList())
          kAsP().FA90(name);
      }
      if (!viewNames.Any())
        return;
      // Removes views whose names are not in viewNames; ToList copies the result first because
      // DAsS changes the list being enumerated.
      foreach (jA9V view in lAs7().Except(viewNames, view => view.Name).ToList())
        DAsS(view);
    }

    /// <summary>
    /// just a proxy
    /// </summary>
    void OnViewChanged(object sender, EventArgs args)
    {
      // Forwards a view's own change as a viewsChanged raise, so subscribers added through vAsp
      // also hear about edits inside views.
      vAsv(args);
    }

    private bool IsMissingVariable(string name) => !kAsP().rA9X(name);

    }
}
