namespace QuaratiaRP.Ui
{
    /// <summary>
    /// The stored preferences under the names the readable callers use: build C's ets.AppSettings.
    /// </summary>
    public static class UserPreferences
    {
        public static bool GetOptionDisabled()
        {
            return ets.AppSettings.UvFS();
        }

        public static void SetOptionDisabled(bool value)
        {
            ets.AppSettings.xvFn(value);
        }
    }
}
