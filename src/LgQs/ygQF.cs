/*
 * Plain mutable record that pairs a source item with the item it was matched to, and adds the
 * import action, the kind of match and a boolean flag. Each value sits in its own field and is
 * read and written through a getter/setter pair or the Action property, with no checks, so null
 * items and any enum value are kept as given.
 */
using System.Runtime.CompilerServices;

namespace LgQs;

public class ygQF
{
    private uOlo.mOlh sourceItem;

    private uOlo.mOlh matchedItem;

    private Quaratia.Client.Import.ImportPackageAction action;

    private Quaratia.Client.Import.MatchType matchType;

    private bool flag;

    public ygQF()
    {
        dLvA.DLvO.MTTr();
    }

    [SpecialName]
    public uOlo.mOlh cgQ9()
    {
        return sourceItem;
    }

    [SpecialName]
    public void zgQH(uOlo.mOlh a)
    {
        sourceItem = a;
    }

    [SpecialName]
    public uOlo.mOlh BgQj()
    {
        return matchedItem;
    }

    [SpecialName]
    public void JgQb(uOlo.mOlh a)
    {
        matchedItem = a;
    }

    public Quaratia.Client.Import.ImportPackageAction Action
    {
        get
        {
            return action;
        }
        set
        {
            action = value;
        }
    }

    [SpecialName]
    public Quaratia.Client.Import.MatchType NgQ3()
    {
        return matchType;
    }

    [SpecialName]
    public void KgQG(Quaratia.Client.Import.MatchType a)
    {
        matchType = a;
    }

    [SpecialName]
    public bool kgQw()
    {
        return flag;
    }

    [SpecialName]
    public void kgQt(bool a)
    {
        flag = a;
    }
}
