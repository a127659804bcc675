using gxqi;
using lMo;
using ISP;
using YJv;

namespace fM3
{
	public abstract class UMV: Vp0.Gpt
	{
		internal readonly oJ2 eyvC;
		public IMY Wyv3() => host;
		IMY host;
		internal void gyv1(IMY value)
		{
			host=value;
		}

		protected PM6.RMZ Editor => Wyv3().Editor;
		protected hF7.SameContainerObjectList Selection => Editor.Selection;

		protected double JyvE()=>Editor.BMAA();

		protected UMV(oJ2 diagramObject, IMY owner)
		{
			eyvC=diagramObject;
			gyv1(owner);
		}
		public virtual void Clear() => Editor.SMn0(this);
		/// <summary>
		/// Inside a history change of the client (Client.cCQu) the refresh is handed to Editor.QMnT instead of running pCUc
		/// at once.
		/// </summary>
		public void Update()
		{
			if (!Wyv3().Client.cCQu())
				pCUc();
			else
				Editor.QMnT(this);
		}
		public virtual void pCUc() { }
		public void gyvk() => Editor.nMSv(eyvC, null);

		public bool Jyvl() => Wyv3().HasPendingEdit;


		public void DCDF() => pCUc();
	}
}
