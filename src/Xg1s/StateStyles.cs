/*
 * Declares a tg19 subclass whose constructors pass the given name as two base arguments and null
 * as another, and an event-args class carrying one read-only AygU path.
 */
using System;

namespace Xg1s
{
		public class Og1F : Yg1H.tg19
		{
			/// <summary>
			/// The array overload casts its props to the enumerable form, so both constructors
			/// reach the same base call.
			/// </summary>
			public Og1F(Yg1H.tg19 parent, string name, params Quaratia.Platform.Controls.WidgetSpecificProps[] props) : this(parent, name, (System.Collections.Generic.IEnumerable<Quaratia.Platform.Controls.WidgetSpecificProps>)props)
			{
				dLvA.DLvO.MTTr();
			}

			public Og1F(Yg1H.tg19 parent, string name, System.Collections.Generic.IEnumerable<Quaratia.Platform.Controls.WidgetSpecificProps> props) : base(parent, (string)null, name, name, props)
			{
				dLvA.DLvO.MTTr();
			}
		}
}

namespace QgU9
{
		public class tgUs : System.EventArgs
		{
			private readonly iygO.AygU path;

			public tgUs(iygO.AygU path)
			{
				dLvA.DLvO.MTTr();
				this.path = path;
			}

			public iygO.AygU Path
			{
				get
				{
					return path;
				}
			}
		}
}
