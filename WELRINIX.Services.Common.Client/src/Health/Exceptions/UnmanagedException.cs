/*
 * A ClientException whose Category is Unmanaged; CreateException builds it through its string
 * constructor.
 */
namespace WELRINIX.Services.Common.Client.Health.Exceptions {
   public class UnmanagedException : ClientException {
      public override ExceptionCategories Category {
         get { return ExceptionCategories.Unmanaged; }
      }

      public UnmanagedException(string message)
         : base(message) { }
   }
}
