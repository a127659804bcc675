namespace O155 { public class J15P : System.EventArgs { } }
