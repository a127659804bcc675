/*
 * Event payload that carries one jju.zj6 message, set at construction and exposed read-only to
 * handlers.
 */
using System;

namespace Cjm
{
   public class MessageEventArgs : EventArgs
   {
      private readonly jju.zj6 message;

      public MessageEventArgs(jju.zj6 message)
      {
         this.message = message;
      }

      public jju.zj6 Message
      {
         get
         {
            return this.message;
         }
      }
   }
}
