/*
 * Declares a message-less exception type derived from SystemException, with only a parameterless
 * constructor.
 */
using System;

namespace LanbeLio.Client.Net
{
   public class UserCanceledException : SystemException
   {
      public UserCanceledException()
      {
      }
   }
}
