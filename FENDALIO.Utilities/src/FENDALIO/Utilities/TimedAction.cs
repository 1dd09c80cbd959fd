/*
 * Runs an Action after a delay, either once or repeatedly, on System.Threading.Timer callbacks. At
 * most one timer per Action is held in a static dictionary under a shared lock. RunAction either
 * reschedules the existing entry for an Action or creates a new one. The callback copies the
 * entry's state under the lock, runs the action unless all actions are cancelled, and logs any
 * exception; for one-shot runs it also removes the entry and disposes its timer. CancelAllActions
 * disposes every timer and sets a flag that stops callbacks until SetupTimedActions clears it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using FENDALIO.Logging;

namespace FENDALIO.Utilities
{
	public class TimedAction
	{
		#region Private fields and contructors

		private Timer _timer;
		private Action _action;
		private bool _isOneTime;
		static object lockTimedActions = new Object();
		static bool _cancelAllActions;

		private static Dictionary<Action, TimedAction> _timedActions = new Dictionary<Action, TimedAction>();
		private static readonly TimerCallback _timerCallback = TimedActionDelegate;

		static TimedAction()
		{
			_cancelAllActions = false;
		}

		#endregion

		#region Private methods

		private static void TimedActionDelegate(object timedAction)
		{
			if (!(timedAction is TimedAction))
				return;
			TimedAction act = timedAction as TimedAction;
			Action tempAction;
			Timer tempTimer;
			bool tempIsOneTime;
			lock (lockTimedActions)
			{
				tempIsOneTime = act._isOneTime;
				tempAction = act._action;
				tempTimer = act._timer;

				if (tempIsOneTime)
					_timedActions.Remove(act._action);
			}
			try
			{
				if (!_cancelAllActions)
					tempAction.Invoke();
			}
			catch (Exception ex)
			{
				FENDALIO.Logging.Logger.Default.Error(ex);
			}
			finally
			{
				if (tempIsOneTime || _cancelAllActions)
				{
					lock (lockTimedActions)
					{
						TimedAction current;
						// The entry is removed only if it still belongs to this TimedAction, so a
						// new entry that RunAction added for the same Action while this one ran is
						// kept.
						if (_timedActions.TryGetValue(tempAction, out current) && current == act)
							_timedActions.Remove(tempAction);
					}
					tempTimer.Dispose();
				}
			}
			// Autorestart if not "OneTime"
		}

		public static void RunAction(Action action, int delayMilliseconds, int period = -1)
		{
			TimedAction timedAction;

			lock (lockTimedActions)
			{
				// Actions are matched by delegate equality, so passing the same method on the same
				// target again restarts its timer instead of adding one; a period of -1 makes it
				// fire once.
				if (_timedActions.ContainsKey(action)) //restart timer
				{
					if (period == -1)
						_timedActions[action]._isOneTime = true;
					else
						_timedActions[action]._isOneTime = false;
					_timedActions[action]._timer.Change(delayMilliseconds, period);
				}
				else
				{ //New action in the waiting list
					timedAction = new TimedAction();
					timedAction._action = action;
					if (period == -1)
						timedAction._isOneTime = true;
					else
						timedAction._isOneTime = false;
					timedAction._timer = new Timer(_timerCallback, timedAction, delayMilliseconds, period);
					_timedActions.Add(action, timedAction);
				}
			}
		}

		public static void CancelAllActions()
		{
			lock (lockTimedActions)
			{
				foreach (TimedAction timedAction in _timedActions.Values)
				{
					timedAction._timer.Dispose();
				}
				_timedActions.Clear();
				_cancelAllActions = true;
			}
		}

		/// <summary>
		/// Call when we want to use the timers cached in _timeAction
		/// TimedActions which are stopped can happen when we dispose of our TaskPane
		/// </summary>
		public static void SetupTimedActions()
		{
			_cancelAllActions = false;
		}

		#endregion
	}
}
