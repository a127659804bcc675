namespace P7d
{
    /// <summary>
    /// A clickable swatch that shows one colour: the colour well of the value fields U7j.q7C, the
    /// transparent swatch of the opacity editor and the change marker of the style-state rows. It
    /// fills its rounded bounds with Color and outlines them the way the grid swatches of
    /// r7A.ColorSwatchGrid do.
    /// </summary>
    public class b7x : Gnl.Unr
    {
        private nxAg.NxAU color;

        public nxAg.NxAU Color
        {
            get
            {
                return color;
            }
            set
            {
                // Only a real change repaints.
                if (color == value)
                {
                    return;
                }
                color = value;
                Invalidate(false, false);
            }
        }

        public override void OnPaint(rvy.pvb a)
        {
            base.OnPaint(a);
            Ix7j.jx7C graphics = a.uvkq();
            rxAc.PathData outline = new rxAc.PathData(1d, Quaratia.Platform.BoxModel.BorderBox);
            outline.AddRoundedRectangle((nxqb.IPointQuad)ClientRectangle, 2d, Quaratia.Platform.Position.All);
            graphics.gCy3(color.Cm7N().MCx1((nxqb.IPointQuad)ClientRectangle, true), outline);
            graphics.tCyd(new global::Strokes.StrokePen(norratra.HtN.avcn().MediumUiColor, 1d), outline);
        }
    }
}
