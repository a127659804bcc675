namespace g7i
{
    public partial class Q7X
    {
        public t5S.a5n RenderString { get; set; }
    }
}
