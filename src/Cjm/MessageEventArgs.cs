/*
 * Event data that carries one Dwr.ProviderMessage, fixed when constructed and exposed read-only
 * through Message.
 */
using System;

namespace Cjm
{
   public class MessageEventArgs : EventArgs
   {
      private readonly Dwr.ProviderMessage message;

      public MessageEventArgs(Dwr.ProviderMessage message)
      {
         this.message = message;
      }

      public Dwr.ProviderMessage Message
      {
         get
         {
            return this.message;
         }
      }
   }
}
