using System;

namespace FyHT
{
    /// <summary>
    /// Build A's web font of the prototype settings (D1Fz.b1Fp.M194): a name with its text, which
    /// is a URL, or a font-face rule when FontFace is set; a disabled one is left out of the output
    /// (HtmlWriter.WriteStyles). Build C holds the same class as iY3.vYV, the readable twin is
    /// Functions.Style.SimpleStyleElement.
    /// </summary>
    public class hyHH : wORE.RORG
    {
        public hyHH(cOam.GOad owner, string name) : base(owner)
        {
            Text = "";
            Name = name;
        }

        /// <summary>The stored-object factory (UyyK.Pyyu) creates it by id; the text starts empty.</summary>
        public hyHH(cOam.GOad owner, Guid id) : base(owner, id)
        {
            Text = "";
        }

        public override string TypeName
        {
            get { return "SimpleStyleElement"; }
        }

        public bool Disabled { get; set; }

        public string Name { get; set; }

        public bool FontFace { get; set; }

        public string Text { get; set; }

        public override void TLCO()
        {
        }

        public override void sLCA()
        {
        }
    }
}
