/*
 * Abstract base that holds a diagram editor and an enabled flag, false by default, for subclasses
 * that implement Show and Hide.
 */
namespace oB9
{
    using sQP;

    public abstract class kBR
	{
        protected readonly HQ4 oOdi;
        private bool enabled;
        protected kBR(HQ4 diagramEditor)
		{
			this.oOdi = diagramEditor; 
		}
		public virtual bool hFYT()
		{
			return enabled;
		}
		public virtual void GFYn(bool value)
		{
			this.enabled = value;
		}
		public abstract void Show(); 
		public abstract void Hide();
	}
}
