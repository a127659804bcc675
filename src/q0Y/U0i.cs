namespace q0Y
{
    public static class U0i
    {
    }
}
