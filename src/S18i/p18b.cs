namespace S18i { public class p18b : System.EventArgs { } }
