/*
 * Builds a menu in two steps. Each AddItem creates a check-box item, wires it to the subclass's
 * OnItemChanged and queues it. One LayoutItems call then sizes the menu to the widest queued item
 * and adds the batch as controls. Subclasses report changes through RaiseChanged to handlers added
 * by SVt and removed by fVz.
 */
namespace dVH
{
	using System;

	public abstract class OVU: cwp.AwM
	{
	    // Fields
	    private readonly System.Collections.Generic.List<Qw3.kwG> items;
	    private readonly EventHelpers.WeakEvent changedHandlers;

	    // Methods
	    protected abstract void OnItemChanged(object sender, P57.H55 e);

	    protected void AddToLayout(Qw3.kwG item)
	    {
	        this.items.Add(item);
	    }

	    protected void LayoutItems()
	    {
	        // Max throws on an empty sequence, so at least one item must be queued first; widths
	        // 80, 120 and 95 give the menu width 120.
	        base.Width = System.Linq.Enumerable.Max(System.Linq.Enumerable.Select<Qw3.kwG, System.Double>(this.items, item => item.Width));
	        AddControlRange(this.items);
	        // Clearing the queue keeps a later call from adding these items a second time.
	        this.items.Clear();
	    }

	    protected ContextMenuItems.CheckBoxMenuItem AddItem(System.String text, System.Boolean isSelected, Quaratia.Client.WindowlessControls.SelectedType selectedType = Quaratia.Client.WindowlessControls.SelectedType.CheckBox, System.String hint = null)
	    {
	        ContextMenuItems.CheckBoxMenuItem item = new ContextMenuItems.CheckBoxMenuItem(text, isSelected, B7o.O78.cq50().uqHr(), selectedType, hint);
	        item.eYmH(this.OnItemChanged);
	        AddToLayout(item);
	        return item;
	    }

	    public void SVt(System.EventHandler handler)
	    {
	        this.changedHandlers.Add(handler, true);
	    }

	    public void fVz(System.EventHandler handler)
	    {
	        this.changedHandlers.Remove(handler);
	    }

	    protected void RaiseChanged()
	    {
	        this.changedHandlers.Raise(this, System.EventArgs.Empty);
	    }

	    protected OVU(): base(true, 0, true, null)
	    {
	        Lraj.eraw.uYtZJ6();
	        this.items = new System.Collections.Generic.List<Qw3.kwG>();
	        this.changedHandlers = new EventHelpers.WeakEvent();
	    }
	}
}
