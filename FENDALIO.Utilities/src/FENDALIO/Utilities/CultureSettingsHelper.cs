/*
 * Refreshes the process's view of the user's culture: it reads the culture that a newly started
 * thread receives, records it, flags whether its name differs from this thread's culture, and then
 * applies it to the calling thread.
 */
using System.Linq;
using System.Threading;
namespace FENDALIO.Utilities
{
   internal class State
   {
      public System.Globalization.CultureInfo Result { get; set; }
   }

   public class CultureSettingsHelper
   {
      private static System.Globalization.CultureInfo _currentCultureSetting;
      public static System.Globalization.CultureInfo CurrentCultureSetting
      {
         get
         {
            return _currentCultureSetting;
         }
      }

      private static bool _isCultureSettingChanged;
      public static bool IsCultureSettingChanged
      {
         get
         {
            return _isCultureSettingChanged;
         }
      }

      public static void UpdateWithCurrentCultureSettings()
      {
         // Dropping cached culture data first means the culture read next is rebuilt from current
         // settings rather than from cached values.
         Thread.CurrentThread.CurrentCulture.ClearCachedData();
         System.Globalization.CultureInfo result = null;
         Thread t = new Thread((s) =>
         {
            ((State)s).Result = Thread.CurrentThread.CurrentCulture;
         });
         State state = new State();
         t.Start(state);
         t.Join();
         result = state.Result;

         _currentCultureSetting = result;
         // Only names are compared, so a change from en-US to en-GB sets the flag, while an edited
         // setting that keeps the name en-US leaves it false.
         _isCultureSettingChanged = Thread.CurrentThread.CurrentCulture.Name != result.Name;

         // update the current thread culture
         Thread.CurrentThread.CurrentCulture = _currentCultureSetting;
      }
   }
}
