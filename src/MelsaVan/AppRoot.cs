/*
 * When the client's lifetime ends, asks the client for all its windows and closes each with the
 * application-quit message.
 */
using System;
using System.Windows.Forms;

namespace MelsaVan
{
    public class AppRoot:ApplicationContext
    {
        private IClinet client;

        private void ClientLifetimeEnd(object sender, EventArgs e)
        {
            foreach (var window in client.GetAllWindows())
            {
                window.Close(AppMessage.AppQuit);
            }
        }
    }
}
