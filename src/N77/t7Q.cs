namespace N77
{
    /// <summary>
    /// Marks the parts of the colour picker U7u.m7q that show one colour (the value fields U7j.q7C,
    /// the hue/brightness picker iQO.BQ0 and the opacity editor). No caller uses the parts through
    /// this interface, so it declares no members.
    /// </summary>
    public interface t7Q
    {
    }
}
