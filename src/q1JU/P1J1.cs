namespace q1JU { public class P1J1 : System.EventArgs { } }
