/*
 * Holds a panel's label, anchor, padding, context and overflow mode, and turns an overflow keyword
 * into an Overflow value.
 */
namespace Panels
{
	public class PanelWidget:Quaratia.View.Core.VectorElement
	{
		public string Label;
		public BrbP.Jrb4 Anchor;
		public int Padding;
		public erSt.FrSD Context;
		public Quaratia.Platform.Drawing.Overflow Overflow;
		
		public PanelWidget()
			: base()
		{
		}
		internal void ParseOverflow(string a)
		{
		    // Hidden is set first, so null or any unlisted keyword leaves it. Matching is
		    // case-sensitive: "Visible" falls back to Hidden, while the capitalised "Default" maps
		    // to Inherit.
		    this.Overflow = Quaratia.Platform.Drawing.Overflow.Hidden;
		    if(a ==null)
				return;
			
			switch (a)
			{ 
				case "visible":
					this.Overflow = Quaratia.Platform.Drawing.Overflow.Visible;
					break;
				case "hidden":
					this.Overflow = Quaratia.Platform.Drawing.Overflow.Hidden;
					break;
				case "scroll":
					this.Overflow = Quaratia.Platform.Drawing.Overflow.Scroll;
					break;
				case "auto":
					this.Overflow = Quaratia.Platform.Drawing.Overflow.Auto;
					break;
				case "Default":
					this.Overflow = Quaratia.Platform.Drawing.Overflow.Inherit;
					break;
			}
		}
	}
}
