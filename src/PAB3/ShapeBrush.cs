/*
 * Describes a brush built from a matrix, a sequence of elements and a Points array. Its color is
 * read from the element that mVap.First returns. Center and SecondPoint map Points[0] and
 * Points[1] through the matrix's VFcL result. Equality compares points exactly, elements pairwise
 * with tAl8, and the matrix Width and Height within 1e-05, while the hash mixes the points, the
 * elements and the whole matrix hash.
 */
namespace PAB3;

using System.Collections.Generic;
using eVaz;
using dAPE = global::Quaratia.Geometry.Vector2D;
using uABq;
using KABK;
using FA45;
using AAl4;

public abstract class ShapeBrush : BrushBase
{
    private FA45.EA4P matrix;
    public FA45.EA4P GetMatrix()
    {
        return this.matrix;
    }

    public void SetMatrix(FA45.EA4P value)
    {
        matrix = value;
    }

    private IEnumerable<AAl4.DAl5> elements;
    public IEnumerable<AAl4.DAl5> GetElements()
    {
        return this.elements;
    }

    public void SetElements(IEnumerable<AAl4.DAl5> elements)
    {
        this.elements = elements;
    }

    public global::Quaratia.Geometry.Vector2D[] Points;

    public override fABu Color
    {
        get => eVaz.mVap.First<AAl4.DAl5>(GetElements()).Color;
    }

    public dAPE Center()
    {
        // Points must hold at least one entry, and SecondPoint needs two, or the array index
        // throws.
        var global_zeroPosition = GetMatrix().VFcL() * Points[0];
        return global_zeroPosition;
    }

    public dAPE SecondPoint()
    {
        return GetMatrix().VFcL() * Points[1];
    }

    public override bool Equals(object obj)
    {
        var that = obj as ShapeBrush;
        if (that == null)
        {
            return false;
        }

        // Equality requires Points and the element sequences on both sides; a null on either side
        // gives false.
        if (Points == null || that.Points == null)
        {
            return false;
        }

        if (Points.Length != that.Points.Length)
        {
            return false;
        }

        for (var j = 0; j < Points.Length; j++)
        {
            if (Points[j] != that.Points[j])
            {
                return false;
            }
        }

        if (GetElements() == null || that.GetElements() == null)
        {
            return false;
        }

        // Both sequences are turned into arrays by eVCO, so their lengths can be compared before
        // entries are matched by index.
        AAl4.DAl5[] thisElements = eVaz.mVap.eVCO<AAl4.DAl5>(GetElements());
        AAl4.DAl5[] thatElements = eVaz.mVap.eVCO<AAl4.DAl5>(that.GetElements());

        if (thisElements.Length != thatElements.Length)
        {
            return false;
        }

        for (var i = 0; i < thisElements.Length; i++)
        {
            if (!thisElements[i].tAl8(thatElements[i]))
            {
                return false;
            }
        }

        if (!global::Utilities.Numerics.NumericExtensions.IsNear(GetMatrix().Width, that.GetMatrix().Width, 1e-05))
        {
            return false;
        }

        return global::Utilities.Numerics.NumericExtensions.IsNear(GetMatrix().Height, that.GetMatrix().Height, 1e-05);
    }

    public override int GetHashCode()
    {
        var hashCode = 0;

        if (Points != null)
        {
            // Since * binds tighter than ^, each item mixes in as (hash * 397) ^ itemHash:
            // starting from 0, item hashes 5 then 3 give 5, then 1985 ^ 3 = 1986.
            hashCode = eVaz.mVap.NVCd<dAPE, int>(Points, hashCode, (hash, stop) => hash * 397 ^ stop.GetHashCode());
        }

        if (GetElements() != null)
        {
            hashCode = eVaz.mVap.NVCd<DAl5, int>(GetElements(), hashCode, (hash, stop) => hash * 397 ^ stop.GetHashCode());
        }

        return hashCode * 397 ^ GetMatrix().GetHashCode();
    }
}
