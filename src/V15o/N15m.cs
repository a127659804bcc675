namespace V15o { public class N15m<T> : System.EventArgs { } }
