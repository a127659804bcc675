namespace Quaratia.Platform
{
    /// <summary>
    /// Represents the type of conditional or comparison operator in a logic expression.
    /// </summary>
    public enum LogicalComparison
    {
        /// <summary>
        /// Represents an expression that is automatically true (such as an Else in an If).
        /// </summary>
        Null = -1,
        /// <summary>
        /// Represents a logical AND operator.
        /// </summary>
        And = 1,

        /// <summary>
        /// Represents a logical OR operator.
        /// </summary>
        Or = 2,

        /// <summary>
        /// Represents an equals (==) operator.
        /// </summary>
        Equals = 3,

        /// <summary>
        /// Represents a not equals (!=) operator.
        /// </summary>
        NotEquals = 4,

        /// <summary>
        /// Represents a greater than (&gt;) operator.
        /// </summary>
        GreaterThan = 5,

        /// <summary>
        /// Represents a less than (&lt;) operator.
        /// </summary>
        LessThan = 6,

        /// <summary>
        /// Represents a greater than or equal to (&gt;=) operator.
        /// </summary>
        GreaterThanEqualTo = 7,

        /// <summary>
        /// Represents a less than or equal to (&lt;=) operator.
        /// </summary>
        LessThanEqualTo = 8,

        /// <summary>
        /// Represents a contains operator (the left text holds the right one).
        /// </summary>
        Contains = 9,

        /// <summary>
        /// Represents a does-not-contain operator (the left text does not hold the right one).
        /// </summary>
        DoesNotContain = 10,

        /// <summary>
        /// Represents a starts-with operator (the left text begins with the right one).
        /// </summary>
        StartsWith = 11,

        /// <summary>
        /// Represents an ends-with operator (the left text ends with the right one).
        /// </summary>
        EndsWith = 12
    }
}
