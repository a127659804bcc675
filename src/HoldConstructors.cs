/// <summary>
/// Stand-in for the obfuscator's runtime hook that constructors call first, under the name the
/// readable files know it by; it is not the program's logic and does nothing.
/// </summary>
public static class HoldConstructors
{
    public static void Hold()
    {
    }
}
