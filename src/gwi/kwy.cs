namespace gwi
{
    /// <summary>The handler of AwX.Lwp.Message (build C).</summary>
    public delegate void kwy(object sender, Messaging.MessageEventArgs e);
}
