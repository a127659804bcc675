using System.Collections.Generic;
using HIz6;
using qsM;
using ecly;
using eI6b;

namespace IcuF
{
    /// <summary>
    /// Hot zone bound to one tool; client, selection and rotation are all read through that tool.
    /// </summary>
    public abstract class lcuL : jclI
    {
        #region Data

        private readonly xcSS.tcSZ tool;

        #endregion Data

        protected lcuL(xcSS.tcSZ tool) : base(tool.Editor)
        {
            this.tool = tool;
        }

        #region Tool handling

        /// <summary>
        /// Access to the layer drawing tool.
        /// </summary>
        protected xcSS.tcSZ ycus()
        {
            return tool;
        }

        #endregion Tool handling

        #region Client Access

        /// <summary>
        /// Access to the current client object.
        /// </summary>
        protected MsA Client
        {
            get
            {
                return this.ycus().Client;
            }
        }

        /// <summary>
        /// Returns true if the editor object is valid
        /// </summary>
        protected bool BcuT()
        {
            return this.ycus().qcSp();
        }

        #endregion Client Access

        #region properties

        /// <summary>
        /// Returns the selected objects.
        /// </summary>
        public TopLevelObjectList Selection
        {
            get
            {
                return this.ycus().Selection;
            }
        }

        /// <summary>
        /// A single selected object reports its own rotation; an empty or multiple selection
        /// reports 0.
        /// </summary>
        public double Rotation
        {
            get
            {
                // return our rotation value if we're a single object.
                if (Selection.Count == 1)
                {
                    return eVaz.mVap.First<FI6j>((IEnumerable<FI6j>)Selection).Rotation;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion properties
    }
}
