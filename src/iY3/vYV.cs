namespace iY3
{
    /// <summary>
    /// A web font of a publish: a font name with its text, which is a URL, or a font-face rule when
    /// FontFace is set; a disabled one is left out (the readable twin is SimpleStyleElement).
    /// </summary>
    public class vYV : pxsC.gxsT
    {
        public vYV(gzw.qzn owner, string name) : base(owner)
        {
            Text = "";
            Name = name;
        }

        public override string TypeName
        {
            get { return "SimpleStyleElement"; }
        }

        public bool Disabled { get; set; }

        public string Name { get; set; }

        public bool FontFace { get; set; }

        public string Text { get; set; }
    }
}
