namespace PUi
{
    public static class uUy
    {
    }
}
