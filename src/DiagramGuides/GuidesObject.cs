/*
 * Holds a diagram object's list of guide entries and converts it to and from a flat value list
 * stored under one key. TLCO writes four values per guide, and sLCA reads them back four at a time
 * and appends rebuilt guides. GetGuides and AddGuides both work on the same live list.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using cOam;
using ValueModel;
using wORE;
using YOPF;

namespace DiagramGuides
{
  public class GuidesObject : RORG
  {
    private readonly List<VysV.Fysc> guides;

    public GuidesObject(GOad diagramObject)
      : base(diagramObject)
    {
      dLvA.DLvO.MTTr();
      this.guides = new List<VysV.Fysc>();
    }

    public GuidesObject(GOad diagramObject, Guid uniqueId)
      : base(diagramObject, uniqueId)
    {
      dLvA.DLvO.MTTr();
      this.guides = new List<VysV.Fysc>();
    }

    public override string TypeName => lLQ0.ELQe.ULf1(303748);

    public List<VysV.Fysc> GetGuides()
    {
      return this.guides;
    }

    public override void TLCO()
    {
      // Each guide adds four entries in a fixed order: orientation as an int, its value, then
      // Locked and dysM() as strings. sLCA depends on exactly this layout.
      ValueList pokC = new ValueList();
      this.qOR6().COZ3(lLQ0.ELQe.ULf1(303792), (object) pokC);
      foreach (VysV.Fysc guide in this.GetGuides())
      {
        pokC.Append(mOPL.Create((int) guide.Orientation));
        pokC.Append(mOPL.Create(guide.Value));
        pokC.Append(mOPL.owy(guide.Locked.ToString()));
        pokC.Append(mOPL.owy(guide.dysM().ToString()));
      }
    }

    public override void sLCA()
    {
      ValueList pokC = (ValueList) this.qOR6().rOZE(lLQ0.ELQe.ULf1(303792));
      // Entries are read in groups of four from the start, so a list of eight entries gives two
      // guides, read from indexes 0 and 4.
      int startIndex = 0;
      while (startIndex < pokC.Count)
      {
        Orientation orientation = (Orientation) (int) pokC[startIndex];
        int value = (int) pokC[startIndex + 1];
        bool locked = bool.Parse((string) pokC[startIndex + 2]);
        bool autosizingEnabled = bool.Parse((string) pokC[startIndex + 3]);
        // Restored guides get Guid.Empty and null for the first two arguments. The list is not
        // cleared first, so reading into a filled list adds duplicates.
        this.GetGuides().Add(new VysV.Fysc(Guid.Empty, null, null, orientation, value, locked, autosizingEnabled));
        startIndex += 4;
      }
    }

    public void AddGuides(List<VysV.Fysc> newGuides)
    {
      this.GetGuides().AddRange((IEnumerable<VysV.Fysc>) newGuides);
    }
  }
}
