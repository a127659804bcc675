using System;
using nxAg;
using yxAb;

namespace bxAi
{
    /// <summary>
    /// Fill background type.
    /// </summary>
    public class MxAy : GxAR
    {
        #region Fields

        /// <summary>
        /// The fill 
        /// </summary>
        private readonly NxAU fill;

        #endregion

        #region Properties

        /// <summary>
        /// Color.
        /// </summary>
        /// <value>The color.</value>
        public override NxAU Color
        {
            get
            {
                return fill;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MxAy"/> class.
        /// </summary>
        /// <param name="color">The fill.</param>
        public MxAy(NxAU color)
        {
            fill = color;
        }

        #endregion

        /// <summary>
        /// The faded copy keeps the type and applies the factor to the colour only.
        /// </summary>
        protected override GxAR bCy2(double factor)
        {
            NxAU color = Color;
            return new MxAy(color.nm7U(factor));
        }

        #region Object override

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            // Only another MxAy can be equal; a null or any other fill type gives false.
            var c = obj as MxAy;
            if (c != null)
                return this.Color == c.Color;
            return false;
        }

        ///<summary>
        ///Serves as a hash function for a particular type. 
        ///</summary>
        ///<returns>
        ///A hash code for the current <see cref="T:System.Object"></see>.
        ///</returns>
        ///<filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Starting from zero, the multiply by 397 leaves the colour hash as the only input,
            // which keeps it consistent with Equals.
            var hash = 0;
            hash = (hash*397) ^ this.Color.GetHashCode();
            return hash;
        }

        #endregion

        /// <summary>
        /// Parses the specified color.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <param name="imageBox">The image box.</param>
        /// <param name="noSolid">if set to <c>true</c> [no solid].</param>
        public static MxAy im7R(NxAU color, object imageBox, bool noSolid)
        {
            // With noSolid true the colour is kept as given and imageBox is never cast, so it may
            // be null; otherwise imageBox must be a ColorTransforms.ImageColorTransform or the cast throws.
            return new MxAy(noSolid ? color : color.Sm7j((ColorTransforms.ImageColorTransform)imageBox));
        }
    }
}
