/*
 * Measures elapsed time with one stopwatch and writes "[Performance Log] message -- Elapsed time:
 * Nms." info lines. Starting, pausing, resuming and logging are gated by the overridable
 * ShouldLog, which reads RegistryOfficeSettings on each call. A typical run is Start, then
 * optional Pause/Resume pairs that leave the paused span out, then LogAndResetStopwatch.
 */
using System;
using System.Diagnostics;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Helper;

namespace MITEZA.Settings.PerformanceLogger
{
	public class PerformanceLogger
	{
		private Stopwatch stopwatch;

		private FENDALIO.Logging.ILogger logger { get { return GetLogger(); } }

		public PerformanceLogger()
		{
			stopwatch = new Stopwatch();
		}

		public void Stop()
		{
			if (stopwatch.IsRunning)
			{
				stopwatch.Reset();
			}
		}
		public void Start()
		{
			// If the setting is off at this point, the stopwatch never starts, so a later
			// LogAndResetStopwatch returns 0.
			if (ShouldLog())
			{
				if (stopwatch.IsRunning)
				{
					stopwatch.Restart();
					return;
				}
				stopwatch.Start();
			}
		}

		public void LogWithoutResetting(string message)
		{
			// Pause stops the stopwatch, so nothing is logged between Pause and Resume.
			if (ShouldLog() && stopwatch.IsRunning)
			{
				LogMessage(message, stopwatch.ElapsedMilliseconds);
			}
		}

		public void Pause()
		{
			if (ShouldLog())
		    {
				stopwatch.Stop();
			}
		}

		public void Resume()
		{
			if (ShouldLog())
		    {
				stopwatch.Start();
			}
		}

		/// <summary>
		/// Will log the results of the stopwatch and always reset it.
		/// </summary>

		public long LogAndResetStopwatch(string message)
		{
			var duration = stopwatch.ElapsedMilliseconds;

			if (ShouldLog())
			{
				LogMessage(message, duration);
			}
			stopwatch.Reset();

			return duration;
		}

		public void LogExternallyCapturedPerformanceInMilliseconds(string message, int duration)
		{
			if (ShouldLog())
			{
				LogMessage(message, duration);
			}
		}

		private void LogMessage(string message, long duration)
		{
			logger.Info(String.Format("[Performance Log] {0} -- Elapsed time: {1}ms.", message, duration));
		}

		protected virtual bool ShouldLog()
		{
			return RegistryOfficeSettings.Default.IsLoggingPerformanceStatistics;
		}

		protected virtual FENDALIO.Logging.ILogger GetLogger()
		{
			return FENDALIO.Logging.Logger.Default;
		}
	}
}
