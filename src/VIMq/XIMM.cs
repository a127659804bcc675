/*
 * XIMM is a description attribute for any target; on the first read, its Description text goes
 * once through RIMr.iIMx.nIMg and the result is kept.
 */
using System;

namespace VIMq
{
    [System.AttributeUsage( AttributeTargets.All )]
    internal class XIMM : System.ComponentModel.DescriptionAttribute
    {
        bool resolved = false;
        internal static XIMM instance;

        public XIMM(string description ) : base( description )
        {
            dLvA.DLvO.MTTr();
        }

        #region Overrides of DescriptionAttribute

        /// <summary>Gets the description stored in this attribute.</summary>
        /// <value>The description stored in this attribute.</value>
        public override string Description {
            get {
                // The flag makes the conversion run only on the first get; later reads return the
                // stored DescriptionValue as is.
                if( !resolved )
                {
                    // The flag is set before the call, so if nIMg throws, the next read returns
                    // the unconverted text instead of trying again.
                    resolved = true;
                    DescriptionValue = RIMr.iIMx.nIMg( DescriptionValue );
                }

                return DescriptionValue;
            }
        }
        #endregion

        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        internal static XIMM GetInstance()
        {
            return instance;
        }
    }
}
