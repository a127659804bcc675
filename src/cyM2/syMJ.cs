namespace cyM2
{
    public class syMJ : oyUQ.gyUo
    {
        public syMJ(System.Guid id, System.Guid contextId) : base(id, contextId)
        {
        }
    }
}
