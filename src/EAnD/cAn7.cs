namespace EAnD { public class cAn7 { } }
