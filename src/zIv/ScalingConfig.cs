/*
 * Holds the print scaling options. A new instance defaults to FitWidth with ScaleDownOnly and
 * FitPrinter both true. Scale stays 0 until it is set.
 */
using System;
using Quaratia.DocumentModel;

namespace zIv
{
    public class ScalingConfig
    {
        private ScaleType type;
        private int scale;
        private bool scaleDownOnly;
        private bool fitPrinter;
        public ScalingConfig()
        {
            Lraj.eraw.uYtZJ6();
            Type = ScaleType.FitWidth;
            ScaleDownOnly = true;
            FitPrinter = true;
        }

        public ScaleType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// The setter accepts any int without checking its range, including zero and negative
        /// values.
        /// </summary>
        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public bool ScaleDownOnly
        {
            get { return scaleDownOnly; }
            set { scaleDownOnly = value; }
        }

        public bool FitPrinter
        {
            get { return fitPrinter; }
            set { fitPrinter = value; }
        }
    }
}
