/*
 * Makes a menu item report a height of 1.75 times its font height through Size, Bounds and
 * GetPreferredSize, while width and position come from the base item. The height is stored in one
 * field that is recomputed whenever the font changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FqU9 {
	internal class MyMenuItem : ToolStripMenuItem {
		private int myHeight;

		protected override void OnFontChanged (EventArgs e) {
			base.OnFontChanged (e);
			this.RecalculateSize ();
		}
		private void RecalculateSize () {
			// The cast truncates: a 16-pixel font gives 28, and a 15-pixel font gives 26.25,
			// stored as 26.
			this.MyHeight=(int)(this.Font.Height*1.75);
		}
		public override Size Size {
			get {
				Size ret=base.Size;
				ret.Height=this.MyHeight;
				return ret;
			}
			set {
				base.Size=value;
			}
		}
		public override Size GetPreferredSize (Size constrainingSize) {
			Size ret=base.GetPreferredSize (constrainingSize);
			ret.Height=this.MyHeight;
			return ret;
		}
		public override Rectangle Bounds {
			get {
				Rectangle r=base.Bounds;
				r.Height=this.MyHeight;
				return r;
			}
		}
		private int MyHeight {
			get => this.myHeight;
			set => this.myHeight=value;
		}
	}
}
