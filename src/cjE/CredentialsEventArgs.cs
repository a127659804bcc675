/*
 * Mutable event data holding a user name, server, password, remember-me, auto-sign-in, save and
 * cancel flags, and a Quaratia.User value. Each field is a plain backing store with no validation,
 * so null strings and any combination of flags pass through unchanged. Some values use Get/Set
 * method pairs and others use properties, with no difference in behaviour.
 */
using System;

namespace cjE
{
   public class CredentialsEventArgs : EventArgs
   {
      private string userName;

      private string server;

      private string password;

      private bool rememberMe;

      private bool autoSignIn;

      private bool save;

      private bool cancel;

      private Quaratia.User accountType;

      public string GetUserName()
      {
         return this.userName;
      }

      public void SetUserName(string value)
      {
         this.userName = value;
      }

      public string GetServer()
      {
         return this.server;
      }

      public void SetServer(string value)
      {
         this.server = value;
      }

      /// <summary>
      /// Nothing is set here: strings start null, flags start false, and the account type starts at
      /// its type's default.
      /// </summary>
      public CredentialsEventArgs()
      {
      }

      public string Password
      {
         get
         {
            return this.password;
         }
         set
         {
            this.password = value;
         }
      }

      public bool GetRememberMe()
      {
         return this.rememberMe;
      }

      public void SetRememberMe(bool value)
      {
         this.rememberMe = value;
      }

      public bool GetAutoSignIn()
      {
         return this.autoSignIn;
      }

      public void SetAutoSignIn(bool value)
      {
         this.autoSignIn = value;
      }

      public bool Save
      {
         get
         {
            return this.save;
         }
         set
         {
            this.save = value;
         }
      }

      /// <summary>
      /// The setter is public, so any holder of this instance can change the value after
      /// construction; nothing in this class acts on it.
      /// </summary>
      public bool Cancel
      {
         get
         {
            return this.cancel;
         }
         set
         {
            this.cancel = value;
         }
      }

      public Quaratia.User GetAccountType()
      {
         return this.accountType;
      }

      public void SetAccountType(Quaratia.User value)
      {
         this.accountType = value;
      }
   }
}
