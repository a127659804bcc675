/*
 * Defines a group style whose property names and local defaults are fixed once in the static
 * constructor, with Wn13 as the shared default instance. The base style is stored as a Guid under
 * BASE_STYLE and is looked up in the style sheet, where zreQ.snyN means there is no base.
 * LocalDefaultStyleChanged remembers the base style's name so that AfterLoad can point a lost or
 * rejected base id at a style of that name.
 */
using System;
using System.Collections.Generic;

using BGc;
using fraD;
using Nryr;
using SzW;
using Vrr4;

using prop = Quaratia.Constants.PName;
using Vrrs = Vrr4.GroupElement;
using pVal = qreK.PropertyValue;

using Quaratia.Platform.Controls;
using Quaratia.Platform.Drawing;

using drkA = Orkk.AlignmentPair;
using Gbk = fraD.xraI;

namespace errH
{
	public class zrrU : GroupElement
	{
		public static readonly IGt<prop> sn1R;
		private string baseStyleName;

		private static readonly Dictionary<prop, object> defaults;

		public static readonly zrrU Wn13;
		public override GroupElement DefaultStyle { get { return Wn13; } }

		/// <summary>
		/// Wn13 is built last, after sn1R and defaults are assigned, so anything read from them
		/// during its construction is already set.
		/// </summary>
		static zrrU()
		{
			var names = new IGt<prop>();
			names.Add(prop.BASE_STYLE);
			names.Add(prop.PAGE_ALIGNMENT);
			names.Add(prop.FILL);
			names.Add(prop.IMAGE);
			names.Add(prop.IMAGE_ALIGNMENT);
			names.Add(prop.IMAGE_REPEAT);
			names.Add(prop.FAVICON);
			names.Add(prop.SKETCH_FACTOR);
			names.Add(prop.COLOR_STYLE);
			names.Add(prop.FONT_NAME);
			names.Add(prop.BORDER_WIDTH);
			names.Add(prop.BORDER_VISIBILITY);
			names.Add(prop.BORDER_FILL);
			names.Add(prop.CORNER_RADIUS);
			names.Add(prop.CORNER_VISIBILITY);
			names.Add(prop.OUTER_SHADOW);
			names.Add(prop.SIZE);
			sn1R = names;

			var values = new Dictionary<prop, object>();
			values.Add(prop.FONT_NAME, Gbk.qESJ(207532));
			values.Add(prop.BORDER_WIDTH, 0d);
			defaults = values;

			Wn13 = new zrrU(null, Gbk.qESJ(408266), true);
		}

		/// <summary>
		/// Only FONT_NAME and BORDER_WIDTH have defaults here; every other name is answered by the
		/// base class.
		/// </summary>
		protected override object GetDefaultValue(prop a)
		{
			return defaults.ContainsKey(a) ? defaults[a] : base.GetDefaultValue(a);
		}

		public zrrU(rz2 a, String b, bool c = false) : base(a, b, c) { }
		public zrrU(rz2 a, Guid b) : base(a, b) { }

		/// <summary>
		/// name must be a string or null, otherwise the cast throws; owner may be left null.
		/// </summary>
		public static zrrU Create(IEnumerable<pVal> props, object name, rz2 owner = null)
		{
			var rv = new zrrU(owner, (string)name);
			rv.Onnu(props, false, true);

			return rv;
		}

		public override string TypeName { get { return Gbk.qESJ(301042); } }

		public override void InitializeDefaults()
		{
			//Remove MasterCompatibility when serializing styles. No sense on having it on them.
			this.Capabilities &= ~Capabilities.MasterCompatibility;//IsMasterCompatible := False

			if (!this.CnnV)
				return;

			// The names in sn1R are added with their defaults only when CnnV holds, so such a
			// style carries every listed property.
			foreach (var name in sn1R)
				AddProp(pVal.Create(name, this.GetDefaultValue(name), Gbk.qESJ(407824) + this.Name));
		}
		
		public override void LocalDefaultStyleChanged()
		{
			var baseStyle = this.BaseStyle;
			// The base style's name is kept for later, so AfterLoad can find the base again by name if
			// its Id no longer resolves. If the base is gone, the last known name is kept.
			this.baseStyleName = baseStyle != null ? baseStyle.Name : this.baseStyleName;
		}

		public Trex.GreV<Guid> jn17() { return (Trex.GreV<Guid>)this[prop.BASE_STYLE]; }
		public kryy StyleSheet { get { return this.pFVH().PageStyleSheet; } }
		public override GroupElement BaseStyle
		{
			get
			{
				var BaseStyleId = this.jn17();

				//If it doesn't have a base style then base style should be null.
				if (!vrr2.wrrC.Kn5y(BaseStyleId) || BaseStyleId.Value == Xre0.zreQ.snyN)
					return null;

				return this.StyleSheet.XnJR(BaseStyleId.Value, true);
			}
		}
		
		public Trex.GreV<double> dn12() { return (Trex.GreV<double>)this[prop.SKETCH_FACTOR]; }
		public Trex.GreV<ColorStyle> yn1q() { return (Trex.GreV<ColorStyle>)this[prop.COLOR_STYLE]; }
		public Trex.GreV<String> bn1n() { return (Trex.GreV<String>)this[prop.FONT_NAME]; }
		public Trex.GreV<double> jn1I() { return (Trex.GreV<double>)this[prop.BORDER_WIDTH]; }
		public Trex.GreV<drkA> Un1e() { return (Trex.GreV<drkA>)this[prop.IMAGE_ALIGNMENT]; }

		public drkA ImageAlignment
		{
			get
			{
				// Falls back to the shared default's alignment when this style's own value fails
				// Kn5y.
				return vrr2.wrrC.Kn5y(this.Un1e()) ? this.Un1e().Value : Wn13.ImageAlignment;
			}
			set
			{
				this.rnn2(prop.IMAGE_ALIGNMENT, value, false);
			}
		}

		/// <summary>
		/// Two nulls count as equal and a single null does not. Styles with different Ids fail
		/// before BF6j is called.
		/// </summary>
		public static bool An1r(object a, object b)
		{
			if (a == null)
				return b == null;

			if (b == null)
				return false;

			if (((GroupElement)a).Id != ((GroupElement)b).Id)
				return false;

			return ((GroupElement)a).BF6j((SHI.gH9)b);
		}

		/// <summary>
		/// The stored base id is kept when it resolves and QnYu(c) is false. Otherwise the
		/// remembered name is tried through AnJF, with c as the fallback. For example, if the id no
		/// longer resolves and no style has that name, the id becomes snyN and BaseStyle then
		/// returns null. The same happens when the name fails Y2qf.
		/// </summary>
		public override void AfterLoad(HrrX.Brrf a)
		{
			var b = (Trex.GreV<Guid>)this[prop.BASE_STYLE];
			if (b == null)
				return;

			var c = (zrrU)this.StyleSheet.XnJR(b.Value, true);
			if (c != null && !Gryj.sryw.QnYu(c))
				return;

			zrrU e = hUM.aUs.Y2qf(this.baseStyleName)
				? ((zrrU)this.StyleSheet.AnJF(this.baseStyleName) ?? c)
				: null;

			b.Value = e != null ? e.Id : Xre0.zreQ.snyN;
		}

		/// <summary>
		/// Builds a new Yrro from TngZ() and vngU() and copies the Id, Name, props and CnnV into
		/// it. props is assigned directly rather than added again through AddProp.
		/// </summary>
		public hrrJ.Yrro kn1j()
		{
			hrrJ.Yrro c=new hrrJ.Yrro(this.TngZ(), this.vngU());
			c.Id = this.Id;
			c.Name = this.Name;
			c.props = this.props;
			c.CnnV = this.CnnV;
			return c;
		}
	}
}
