namespace SxqS
{
	public partial class SxqM
	{
		/// <summary>The rect turned by rotation degrees about its own center.</summary>
		public SxqM(gxqi.Qxqy rect, double rotation) : this(rect, rect.Center, rotation)
		{
		}

		/// <summary>The rect turned to the direction (cosine, sine) about its own center.</summary>
		public SxqM(gxqi.Qxqy rect, double cosine, double sine) : this(rect, cosine, sine, rect.Center)
		{
		}
	}
}
