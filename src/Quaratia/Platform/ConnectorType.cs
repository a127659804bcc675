/*
 * Four connector kinds: RoundedTurn at 0, then SharpTurn, Line and SimpleCurve at 1 to 3.
 */
namespace Quaratia.Platform
{
    public enum ConnectorType
    {
        RoundedTurn = 0, SharpTurn, Line, SimpleCurve
    }
}
