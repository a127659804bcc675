/*
 * A string literal reported under the boundary-direction type name, holding its own direction
 * string beside the inherited raw value.
 */
namespace Quaratia.DocumentModel.Expressions;

using System;

public class BoundaryDirectionLiteral : StringLiteral
{
    private string directionString;

    public BoundaryDirectionLiteral(gzw.qzn model, Guid page) : base(model, page)
    {
    }

    public override string TypeName => ExpressionType.BoundaryDirection;

    public string DirectionString
    {
        get => directionString;
        set => directionString = value;
    }
}
