/*
 * Times automation actions with its own stopwatch, separate from the private one in
 * PerformanceLogger. Each call to the parameterless LogAndResetStopwatch reports the time to usage
 * tracking, writes a log line only when the base ShouldLog check passes, and then zeroes the
 * stopwatch.
 */
using FENDALIO.UsageTracking;
using System;
using System.Diagnostics;
using System.Linq;

namespace MITEZA.Settings.PerformanceLogger
{
	public class AutomationActionPerformanceLogger : PerformanceLogger
	{
		private string _actionId;
		private string _category;
		private Stopwatch stopwatch;

		private FENDALIO.Logging.ILogger logger { get { return GetLogger(); } }

		public AutomationActionPerformanceLogger(string actionId, string category) : base()
		{
			_actionId = actionId;
			_category = category;
			stopwatch = new Stopwatch();
		}

		/// <summary>
		/// This version deviates from the base class and is automation specific.
		/// </summary>

		public void Start()
		{
			// Unlike the base Start, this has no ShouldLog gate. It hides the base method rather
			// than overriding it, so a call through a PerformanceLogger reference runs the base
			// version on the base stopwatch.
			if (stopwatch.IsRunning)
			{
				stopwatch.Restart();
				return;
			}
			stopwatch.Start();

		}

		public void LogAndResetStopwatch()
		{
			var elapsedTime = stopwatch.ElapsedMilliseconds;
			UploadToKibana(elapsedTime);
			if (base.ShouldLog())
			{
				LogMessage(_actionId, elapsedTime);
			}
			stopwatch.Reset();
		}

		private void UploadToKibana(long elapsedTime)
		{
			var usageTrackingToken = FENDALIO.UsageTracking.UsageTracking.EnableUsageTracking(_actionId, _category, trackTime: true);
			usageTrackingToken.TotalDuration = (int)elapsedTime;
			try
			{
				// Only the tracking call is guarded. A failure in EnableUsageTracking above
				// propagates to the caller, and a caught failure is logged through Logger.Default
				// rather than GetLogger.
				FENDALIO.UsageTracking.UsageTracking.TrackSuccess(usageTrackingToken);
			}
			catch (System.Exception e)
			{
				FENDALIO.Logging.Logger.Default.Error("Error Uploading " + _actionId + " Load Time to Kibana: " + e.Message + ": " + e.StackTrace.ToString());
			}
			finally
			{
				usageTrackingToken = null;
			}
		}

		private void LogMessage(string message, long duration)
		{
			logger.Info(String.Format("[Performance Log] {0} -- Elapsed time: {1}ms.", message, duration));
		}
	}
}
