/// <summary>
/// Stand-in for the obfuscator's argument-less constructor hook under the name that readable files know it
/// by; it is not the program's logic and does nothing.
/// </summary>
public static class Bootstrap
{
    public static void Initialize()
    {
    }
}
