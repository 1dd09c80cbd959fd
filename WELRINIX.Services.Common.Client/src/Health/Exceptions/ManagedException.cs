/*
 * A ClientException whose Category is Managed; CreateException builds it through its string
 * constructor.
 */
namespace WELRINIX.Services.Common.Client.Health.Exceptions {
   public class ManagedException : ClientException {
      public override ExceptionCategories Category {
         get { return ExceptionCategories.Managed; }
      }

      public ManagedException(string message)
         : base(message) { }
   }
}
