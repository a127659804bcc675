namespace C18p { public class L18J<T> : System.EventArgs { } }
