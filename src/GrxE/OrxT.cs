/*
 * Polar point holding a fixed radius and a settable angle; gcjW converts it to a Cartesian srxh
 * through cosine and sine, so the angle is taken in radians, and vcjV gives the origin.
 */
using System;
using irxv;

namespace GrxE
{
    public struct OrxT
    {
        public readonly double Radius
        {
            get
            {
                return this.radius;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public readonly double acjM()
        {
            return this.angle;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Hcja(double value)
        {
            this.angle = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static OrxT vcjV()
        {
            return new OrxT(0.0, 0.0);
        }

        public OrxT(double radius, double angle)
        {
            Lraj.eraw.uYtZJ6();
            // Clearing the whole struct first lets the constructor call the instance setter before
            // every field is assigned.
            this = default(OrxT);
            this.radius = radius;
            this.Hcja(angle);
        }

        public irxv.srxh gcjW()
        {
            return new irxv.srxh(this.Radius * Math.Cos(this.acjM()), this.Radius * Math.Sin(this.acjM()));
        }

        readonly double radius;

        double angle;
    }
}
