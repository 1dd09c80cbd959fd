using System;
using System.Threading;
using FENDALIO.Logging;

namespace FENDALIO.Utilities
{
   /// <summary>
   /// Every helper here logs failures through Logger.Default and returns a default value instead of
   /// throwing. The only exception is the last Retry, when needThrow is set.
   /// </summary>
   public static class Algorithm
   {
      /// <summary>
      /// This helper method accepts a delegate with no arguments and returns the default value for the specified type if an exception occurs
      /// </summary>
      /// <typeparam name="TRet">The type of the returned variable</typeparam>
      /// <param name="tryDel">delegate</param>
      /// <returns>The result of the delegate or the default value of the type if an exception occurred</returns>
      public static TRet Try<TRet>(Func<TRet> tryDel)
      {
         // Any exception is logged and swallowed, so a caller cannot tell a failure from a real
         // result that happens to be 0 or null.
         try
         {
            return tryDel();
         }
         catch(Exception e)
         {
            Logger.Default.Error(e);
         }

         // Reached only after an exception.
         return default(TRet);
      }

      /// <summary>
      /// This helper method swallows the exception if encountered while executing the delegate
      /// </summary>
      /// <param name="tryDel">delegate</param>
      public static void Try(Action tryDel)
      {
         try
         {
            tryDel();
         }
         catch(Exception e)
         {
            Logger.Default.Error(e);
         }
      }

      /// <summary>
      /// This method accepts a delegate with no arguments and retries the call upto the specified max retries with any exception thrown. If the return value specified by the failConditionDel
      /// is true, the delegate is attempted again.
      /// The retries are throttle with the specified wait time
      /// </summary>
      /// <typeparam name="TRet">The return type of the delegate</typeparam>
      /// <param name="tryDel">The delegate for which to retry in case of failure</param>
      /// <param name="minDelay">The minimum time in milliseconds to wait before retrying</param>
      /// <param name="maxDelay">The maximum time in milliseconds to wait before retrying. The actual delay is a randomized time between minDelay and maxDelay</param>
      /// <param name="maxRetries">The number attempts to be made</param>
      /// <param name="failCondition">A predicate delegate which when returns true, causes the retry logic to kick in</param>
      /// <param name="seed">a seed for use by the random number used for calculating the time to wait between retries</param>
      /// <returns>the return value of the delegate</returns>
      public static TRet Retry<TRet>(Func<TRet> tryDel, int minDelay, int maxDelay, int maxRetries, Predicate<TRet> failCondition = null, int? seed = null)
      {
         Exception lastException = null;
         // Passing a seed makes the sequence of delays repeatable, for example in tests.
         Random rand = seed.HasValue ? new Random(seed.Value) : new Random();

         int iTryCount = 0;
         // maxRetries counts all attempts, not retries after the first: 3 means at most three
         // calls. Zero or less means tryDel is never called and default is returned.
         for ( ; iTryCount < maxRetries; iTryCount++)
         {
            // No wait before the first attempt; waits happen only between attempts.
            if(iTryCount > 0)
            {
               // Random.Next excludes maxDelay, so the wait is minDelay to maxDelay - 1 ms, and
               // equal values give exactly minDelay. A maxDelay below minDelay throws here,
               // outside the try.
               Thread.Sleep(rand.Next(minDelay, maxDelay));
            }

            try
            {
               TRet retVal = tryDel();
               
               // A result rejected by the predicate is retried without being logged. If every
               // attempt is rejected this way, default is returned and nothing is logged.
               if(failCondition == null || !failCondition(retVal)) // retVal is fine
               {
                  return retVal;
               }
            }
            catch(Exception e)
            {
               lastException = e;
            }
         }

         if(lastException != null)
         {
            // iTryCount equals maxRetries here, because the loop only exits early by returning.
            Logger.Default.Error(lastException, "# tries = " + iTryCount);
         }

         return default(TRet);
      }

      /// <summary>
      /// This method accepts a delegate with no arguments and retries the call upto the specified max retries with any exception thrown.
      /// The retries are throttle with the specified wait time
      /// </summary>
      /// <param name="tryDel">The delegate for which to retry in case of failure</param>
      /// <param name="minDelay">The minimum time in milliseconds to wait before retrying</param>
      /// <param name="maxDelay">The maximum time in milliseconds to wait before retrying. The actual delay is a randomized time between minDelay and maxDelay</param>
      /// <param name="maxRetries">The number attempts to be made</param>
      /// <param name="seed">a seed for use by the random number used for calculating the time to wait between retries</param>
      public static void Retry(Action tryDel, int minDelay, int maxDelay, int maxRetries, int? seed = null)
      {
         Exception lastException = null;
         Random rand = seed.HasValue ? new Random(seed.Value) : new Random();

         int iTryCount = 0;
         for(; iTryCount < maxRetries ; iTryCount++)
         {
            if(iTryCount > 0)
            {
               Thread.Sleep(rand.Next(minDelay, maxDelay));
            }

            try
            {
               tryDel();
               // Stop at the first call that completes.
               break;
            }
            catch(Exception e)
            {
               lastException = e;
            }
         }

         if(lastException != null)
         {
            Logger.Default.Error(lastException, "# tries = " + iTryCount);
         }
      }

      /// <summary>
      /// This method accepts a delegate with no arguments and retries the call upto the specified max retries with any exception thrown.
      /// The retries are throttle with the specified wait time
      /// </summary>
      /// <param name="tryDel">The delegate for which to retry in case of failure</param>
      /// <param name="minDelay">The minimum time in milliseconds to wait before retrying</param>
      /// <param name="maxDelay">The maximum time in milliseconds to wait before retrying. The actual delay is a randomized time between minDelay and maxDelay</param>
      /// <param name="maxRetries">The number attempts to be made</param>
      /// <param name="exceptionTypeToRetry"> Predicate to evaluate if the exception encountered during the current retry attempt should cause a subsequent retry</param>
      /// <param name="seed">a seed for use by the random number used for calculating the time to wait between retries</param>
      /// <param name="needThrow"> If we should throw exception when we reach the max retries or the predicate rejects it</param>
      public static void Retry(Action tryDel, Func<Exception, bool> exceptionTypeToRetry, int minDelay, int maxDelay, int maxRetries, int? seed = null, bool needThrow = false)
      {
         Exception lastException = null;
         Random rand = seed.HasValue ? new Random(seed.Value) : new Random();

         int iTryCount = 0;
         for(; iTryCount < maxRetries; iTryCount++)
         {
            if(iTryCount > 0)
            {
               Thread.Sleep(rand.Next(minDelay, maxDelay));
            }

            try
            {
               tryDel();
               // Clearing needThrow means a later success never rethrows an earlier failure.
               needThrow = false;
               break;
            }
            catch(Exception e)
            {
               lastException = e;

               // A null predicate retries on every exception; a predicate returning false stops
               // retrying at once.
               if(exceptionTypeToRetry != null && !exceptionTypeToRetry(e))
               {
                  break;
               }
            }
         }
         if(lastException != null)
         {
            Logger.Default.Error(lastException, "# tries = " + iTryCount);
            if(needThrow)
            {
               throw lastException;
            }
         }
      }
   }
}
