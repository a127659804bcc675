namespace G1Ch { public class m1Cm { } }
