namespace Geometry
{
    /// <summary>
    /// The members of Matrix under the names build A's callers use (they know the type as
    /// JVKG.kVK3). Each one is the member of Matrix.cs named in its summary.
    /// </summary>
    public partial struct Matrix
    {
        /// <summary>Null: every field NaN, what Invert gives for a singular matrix.</summary>
        public static Matrix qVKz
        {
            get { return Null; }
        }

        /// <summary>Identity.</summary>
        public static Matrix BVK6()
        {
            return Identity;
        }

        /// <summary>Translation(dx, dy).</summary>
        public static Matrix eVKd(double dx, double dy)
        {
            return Translation(dx, dy);
        }

        /// <summary>M00.</summary>
        public readonly double jVKf()
        {
            return M00;
        }

        /// <summary>Sets M00.</summary>
        public void lVKv(double value)
        {
            M00 = value;
        }

        /// <summary>M01.</summary>
        public readonly double NVKe()
        {
            return M01;
        }

        /// <summary>Sets M01.</summary>
        public void OVK0(double value)
        {
            M01 = value;
        }

        /// <summary>M10.</summary>
        public readonly double iVKX()
        {
            return M10;
        }

        /// <summary>Sets M10.</summary>
        public void jVKZ(double value)
        {
            M10 = value;
        }

        /// <summary>M11.</summary>
        public readonly double UVKu()
        {
            return M11;
        }

        /// <summary>Sets M11.</summary>
        public void XVKK(double value)
        {
            M11 = value;
        }

        /// <summary>Dx.</summary>
        public readonly double DVKa()
        {
            return Dx;
        }

        /// <summary>Sets Dx.</summary>
        public void vVKk(double value)
        {
            Dx = value;
        }

        /// <summary>Dy.</summary>
        public readonly double mVKD()
        {
            return Dy;
        }

        /// <summary>Sets Dy.</summary>
        public void HVKC(double value)
        {
            Dy = value;
        }

        /// <summary>HasInfinity: some field is NaN or infinite, as in Null.</summary>
        public bool JVKE()
        {
            return HasInfinity();
        }

        /// <summary>IsIdentity, within 1e-05.</summary>
        public bool UVKw()
        {
            return IsIdentity();
        }

        /// <summary>Multiply(a): this times a, so a is applied to a point first.</summary>
        public Matrix tVKm(Matrix a)
        {
            return Multiply(a);
        }

        /// <summary>Invert; Null when the matrix is singular.</summary>
        public Matrix bVKh()
        {
            return Invert();
        }

        /// <summary>Determinant.</summary>
        public double RVKo()
        {
            return Determinant();
        }

        /// <summary>IsSingular(determinant); a NaN determinant is worked out here.</summary>
        public bool FVKQ(double determinant = double.NaN)
        {
            return IsSingular(determinant);
        }
    }
}
