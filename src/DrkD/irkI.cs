/*
 * Wraps a command (crkO) as a named entry with a tag, display text and image that fall back to
 * fixed defaults, plus visible and enabled flags that notify subscribers through weak events.
 * Firing, click subscription and shortcut lookups are forwarded to the wrapped command. The
 * constructor hands the new instance to the command's Bcox before any text or image is stored. The
 * static wchF builds a batch of entries from parallel arrays of names and commands.
 */
using System.Collections.Generic;
using crkO = Quaratia.Commands.Command;
using Quaratia.Constants;
using System;
using BrbP;
using hUM;
using fraD;
using EventHelpers;

namespace DrkD
{
  public class irkI
  {
    private readonly string name;
    private string tag;
    private readonly crkO info;
    private readonly string defaultText;
    private readonly Jrb4 defaultImage;
    private string text;
    private Jrb4 image;
    private bool visible;
    private WeakEvent visibleChanged;
    private bool enabled;
    private WeakEvent enabledChanged;

    public irkI(
      string name,
      crkO info,
      string defaultText = null,
      Jrb4 defaultImage = null,
      string text = null,
      Jrb4 image = null)
    {
      // Both flags start true, so a new entry is shown and usable until told otherwise.
      this.visible = true;
      this.enabled = true;
      this.name = name;
      this.info = info;
      info.Bcox(this);
      this.defaultText = defaultText;
      this.defaultImage = defaultImage;
      this.jchQ(text);
      this.acho(image);
    }

    public string Name => this.name;

    public string vchy() => this.tag;

    public void lchJ(string value) => this.tag = value;

    public crkO Info => this.info;

    public AxKeys Shortcut => this.Info.Shortcut.ocot();

    public AxKeys ychA() => this.Info.dcoy().ocot();

    public string xchs() => this.defaultText;

    public Jrb4 och9() => this.defaultImage;

    public string echU()
    {
      // An override text that aUs.D2qK flags falls back to the default text, so clearing the
      // override restores the default.
      if (aUs.D2qK(this.text))
        return this.xchs();
      return this.text;
    }

    public void jchQ(string value) => this.text = value;

    /// <summary>
    /// A null override image falls back to the default image.
    /// </summary>
    public Jrb4 Jchh() => this.image ?? this.och9();

    public void acho(Jrb4 value) => this.image = value;

    public bool Visible
    {
      get => this.visible;
      set
      {
        // Unchanged assignments return early, so handlers run only on real transitions.
        if (this.visible == value)
          return;
        this.visible = value;
        WeakEvent handlers = this.visibleChanged;
        if (handlers == null)
          return;
        handlers.Raise(this, EventArgs.Empty);
      }
    }

    public void fchw(EventHandler handler)
    {
      // The weak event is created on first subscription; until then, setting Visible raises
      // nothing.
      if (this.visibleChanged == null)
        this.visibleChanged = new WeakEvent();
      this.visibleChanged.Add(handler, true);
    }

    public void AchM(EventHandler handler)
    {
      WeakEvent handlers = this.visibleChanged;
      if (handlers == null)
        return;
      handlers.Remove(handler);
    }

    public bool echZ() => this.enabled;

    public void fchP(bool value)
    {
      if (this.enabled == value)
        return;
      this.enabled = value;
      WeakEvent handlers = this.enabledChanged;
      if (handlers == null)
        return;
      handlers.Raise(this, EventArgs.Empty);
    }

    public void qchH(EventHandler handler)
    {
      if (this.enabledChanged == null)
        this.enabledChanged = new WeakEvent();
      this.enabledChanged.Add(handler, true);
    }

    public void WchV(EventHandler handler) => this.enabledChanged?.Remove(handler);

    public static IEnumerable<irkI> wchF(object names, object commands)
    {
      object[] nameArray = (object[]) names;
      object[] commandArray = (object[]) commands;
      // The name array's length sets the result size, so the command array must be at least that
      // long or indexing throws. For example, two names and two commands yield two entries, each
      // passed to its own command's Bcox.
      irkI[] irkIArray = new irkI[nameArray.Length];
      for (int index = 0; index < nameArray.Length; ++index)
      {
        irkI irkI = new irkI((string) nameArray[index], (crkO) commandArray[index]);
        irkIArray[index] = irkI;
      }
      return irkIArray;
    }

    public void Fire() => this.Info.Fire();

    public void pchS(EventHandler handler) => this.Info.ncof(handler);

    public override string ToString() => string.Format(xraI.qESJ(259626), (object) this.Name, (object) this.echZ());
  }
}
