/*
 * Holds one read-only jCg value, returned by h78g.
 */
using mEc;
using mCA;

namespace a4b;

public class g4V : hEL
{
    private readonly jCg data;

    public jCg h78g()
    {
        return data;
    }
}
