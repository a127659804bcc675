/*
 * Reads and edits a move-widget action's settings by forwarding every member after the constructor
 * to Ggca(), with OcJ9() as the first argument. Enum settings cross this boundary as ints or
 * strings: easing and trajectory are cast to and from int, the move behaviour goes through
 * IxConstants display strings, and the duration comes back as text.
 */
namespace mgEx
{
    public class ogGz
      : Rgcl.lgcu<Quaratia.DocumentModel.Interaction.IxMoveWidgetAction>
    {
        public ogGz()
        {
            dLvA.DLvO.MTTr();
        }
        public string XValue
        {
            get
            {
                return Ggca().A11z(OcJ9());
            }
        }
        public string YValue => Ggca().h1Ur(OcJ9());
        public Quaratia.DocumentModel.Expressions.StringLiteral ogEO()
        {
            return Ggca().H1Ux(OcJ9());
        }
        public Quaratia.DocumentModel.Expressions.StringLiteral OgEM()
        {
            return Ggca().b1Ug(OcJ9());
        }
        public lyIT.IyIH KgEL()
        {
            return Ggca().H1UN(OcJ9());
        }
        public lyIT.IyIH vgEs()
        {
            return Ggca().R1Uc(OcJ9());
        }
        public string igEH()
        {
            // Text form of the behaviour, built from xgEj(); OgEN goes the other way through DisplayStringToMoveBehavior
            // before storing.
            return Quaratia.DocumentModel.Expressions.IxConstants.ToDisplayString(xgEj());
        }
        public Quaratia.DocumentModel.Expressions.MoveBehavior xgEj()
        {
            return Ggca().h1UV(OcJ9());
        }
        public int BgEi()
        {
            return (int)Ggca().h1UI(OcJ9());
        }
        public string FgEY()
        {
            double duration = Ggca().s1Uy(OcJ9());
            // ToString() follows the current culture, so a duration of 1.5 may come out as "1,5"
            // where the decimal separator is a comma. DgEI takes the number as a double instead.
            return duration.ToString();
        }
        public int Trajectory
        {
            get
            {
                return (int)Ggca().y1U1(OcJ9());
            }
        }
        public Quaratia.DocumentModel.Expressions.Expr BoundaryCondition
        {
            get
            {
                return Ggca().z1UU(OcJ9());
            }
            set
            {
                Ggca().F1Us(
                    OcJ9(),
                    value
                );
            }
        }
        public void IgEr(string name, lyIT.IyIH value)
        {
            // IgEr and kgEg take the same name and value but pass them to different calls, d1UO
            // and d1UA, so the two are not interchangeable.
            Ggca().d1UO(OcJ9(), name, value);
        }
        public void kgEg(string name, lyIT.IyIH value)
        {
            Ggca().d1UA(OcJ9(), name, value);
        }
        public void OgEN(string value)
        {
            ngEc(
                Quaratia.DocumentModel.Expressions.IxConstants.DisplayStringToMoveBehavior(value)
            );
        }
        public void ngEc(Quaratia.DocumentModel.Expressions.MoveBehavior value)
        {
            Ggca().S1UM(OcJ9(), value);
        }
        public void PgEV(int x)
        {
            // The int is cast straight to AnimationEasing, and C# does not check that it names a
            // defined member, so any value, such as 99, reaches w1Uq unchanged.
            Ggca().w1Uq(
                OcJ9(),
                (Quaratia.DocumentModel.Expressions.AnimationEasing)x
            );
        }
        public void DgEI(double x)
        {
            Ggca().C1UL(OcJ9(), x);
        }
        public void NgEy(int x)
        {
            // This uses the same unchecked cast as PgEV, here to MoveTrajectory. The Trajectory
            // getter returns the stored value cast back to int.
            Ggca().l1UF(
                OcJ9(),
                (Quaratia.DocumentModel.Expressions.MoveTrajectory)x
            );
        }
    }
}
