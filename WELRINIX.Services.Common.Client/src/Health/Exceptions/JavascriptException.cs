/*
 * A ClientException whose Category is Javascript; CreateException builds it through its string
 * constructor.
 */
namespace WELRINIX.Services.Common.Client.Health.Exceptions {
   public class JavascriptException : ClientException {
      public override ExceptionCategories Category {
         get { return ExceptionCategories.Javascript; }
      }

      public JavascriptException(string message)
         : base(message) { }
   }
}
