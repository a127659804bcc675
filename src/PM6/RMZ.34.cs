using CxA6;
using gxqi;
using Quaratia.DocumentModel.Objects;
using rx7U;
using YJv;
using yYd;

namespace PM6
{
    using System.Collections.Generic;

    public partial class RMZ
    {
        /// <summary>
        /// Lambdas of si that wait on members no build declares (cYx.GetAndClearInvalidArea,
        /// oJ2.M0hP, VectorShape.WorldBezierCurves); kept out of the build until those exist.
        /// </summary>
        private sealed partial class si
        {
            internal Qxqy fco(cYx pd) => pd.GetAndClearInvalidArea();

            internal bool fdd(oJ2 obj) => obj.M0hP();

            internal List<List<lxAZ>> fdq(VectorShape vector) => Jx7X.GmL0(vector.WorldBezierCurves(0.0, false, false));
        }
    }
}
