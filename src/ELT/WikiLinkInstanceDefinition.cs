/*
 * Represents a link item whose link helper is built around the instance itself in both
 * constructors. The tooltip shows StaticTitle when UseStaticTitle is set, and otherwise shows the
 * same text that FileName reads from the link.
 */
namespace ELT
{
	using fraD;
	using JLV;
	using Lraj;
	using pDn;
	using SzW;

	public class WikiLinkInstanceDefinition : oLK
	{
		public WikiLinkInstanceDefinition(mryS.bryn context) : base(context)
		{
			eraw.uYtZJ6();
			this.StaticTitle = "";
			// The link is given this instance as its owner, so Link is set once here and is never
			// replaced, because its setter is private.
			this.Link = new JDx((rz2)this);
		}

		public WikiLinkInstanceDefinition(System.Guid objectId, System.Guid parentId) : base(objectId, parentId)
		{
			eraw.uYtZJ6();
			this.StaticTitle = "";
			this.Link = new JDx((rz2)this);
		}

		public JDx Link
		{
			get
			{
				return this.link;
			}
			private set
			{
				this.link = value;
			}
		}

		public string FileName
		{
			get
			{
				return this.Link.YgmK();
			}
		}

		public bool UseUrlForTitle
		{
			get
			{
				return this.useUrlForTitle;
			}
			set
			{
				this.useUrlForTitle = value;
			}
		}

		public string StaticTitle
		{
			get
			{
				return this.staticTitle;
			}
			set
			{
				this.staticTitle = value;
			}
		}

		public bool UseStaticTitle
		{
			get
			{
				return this.useStaticTitle;
			}
			set
			{
				this.useStaticTitle = value;
			}
		}

		public string TooltipText
		{
			get
			{
				// UseStaticTitle decides the tooltip text; UseUrlForTitle is not read here.
				if (this.UseStaticTitle)
				{
					return this.StaticTitle;
				}
				return this.Link.YgmK();
			}
		}

		public override string TypeName
		{
			get
			{
				return xraI.qESJ(29542);
			}
		}

		private JDx link;

		private bool useUrlForTitle;

		private string staticTitle;

		private bool useStaticTitle;
	}
}
