/*
 * Looks for webview2 and host processes whose parent chain does not lead to an EXCEL process, and
 * maps the helper processes below a given process. Process lists come from
 * Process.GetProcessesByName. ParentProcessCheck tests each one with ParentProcessExists, which
 * walks upward one WMI Win32_Process query per level. GetChildProcesses walks downward, recursing
 * only through webview2 and host children. Failures are logged and, in most places, treated as
 * "not found" instead of being thrown. The class keeps no state between calls.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;

namespace WELRINIX.Clients.Office.Common.Utilities
{
	/// <summary>
	/// Finds add-in helper processes (msedgewebview2, the host) whose parent chain no longer
	/// reaches an EXCEL process, and logs them.
	/// </summary>
	public static class UnparentedProcessFinder
	{
		#region Public Fields
		/// <summary>
		/// These names are compared case-insensitively with Process.ProcessName, which carries no
		/// ".exe" suffix.
		/// </summary>
		public const string _welrinixHostProcessName = "WELRINIX.Clients.Office.Host";
		private const string _msedgewebview2ProcessName = "msedgewebview2";
		private const string _excelProcessName = "EXCEL";
		#endregion Public Fields

		#region Public Methods
		/// <summary>
		/// Returns true when at least one process of the chosen type, other than EXCEL itself, has
		/// no EXCEL ancestor.
		/// GetProcessList gives null only for a ProcessType outside its switch, and that case
		/// yields false.
		/// </summary>
		public static bool GetUnparentedProcess(ProcessType processType = ProcessType.All)
		{
			var processList = GetProcessList(processType);

			return processList != null ? ParentProcessCheck(processList) : false;
		}

		/// <summary>
		/// Returns true if any listed process other than EXCEL lacks an EXCEL ancestor. An exception
		/// ends the scan and is logged, and the result keeps whatever was found before it.
		/// </summary>
		public static bool ParentProcessCheck(IProcessWrapper[] ProcessesList)
		{
			bool stuck = false;

			try
			{
				foreach (var process in ProcessesList)
				{
					int processId = process.Id; 

					if (!ParentProcessExists(processId))
					{
						// A host process is logged here too, in addition to the general message
						// below.
						if (string.Equals(process.ProcessName, _welrinixHostProcessName, StringComparison.OrdinalIgnoreCase))
						{
							Logger.Writer.WriteErrorMessage($"Parent process does not exist for Process ID {processId} - {process.ProcessName}");
						}

						// An EXCEL process is the root of the chain, so its lack of an EXCEL ancestor does not count.
						if (!string.Equals(process.ProcessName, _excelProcessName, StringComparison.OrdinalIgnoreCase))
						{
							// The loop goes on after a hit, so every unparented process gets
							// logged.
							stuck = true;
							Logger.Writer.WriteErrorMessage($"Identified a process without a parent, but it's uncertain if it belongs to MELMEFEN Pro add-in. Process ID is {processId} - {process.ProcessName}");
						}
					}
				}
			}
			catch (Exception ex)
			{
				// An exception stops the scan. Processes not yet checked are not counted.
				Logger.Writer.WriteErrorMessage(ex.ToString());
			}

			return stuck;
		}

		public static bool ParentProcessExists(int childProcessId)
		{
			// A process that has exited returns no rows, so the result is false.
			using var searcher = new ManagementObjectSearcher($"SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = {childProcessId}");
			foreach (ManagementObject process in searcher.Get())
			{
				try
				{
					var processId = process["ParentProcessId"];
					if (processId != null)
					{
						var parentProcessId = Convert.ToInt32(processId);
						// A parent id of 0 counts as having no parent.
						if (parentProcessId > 0)
						{
							try
							{
								// GetProcessById throws ArgumentException when the parent is no
								// longer running, and that chain counts as broken.
								string parentProcessName = Process.GetProcessById(parentProcessId).ProcessName;
								if (string.Equals(parentProcessName, _excelProcessName, StringComparison.OrdinalIgnoreCase))
								{
									return true;
								}
								// Example: webview2 300 → host 200 → EXCEL 100. The query for 300
								// gives 200, which is not EXCEL, so it recurses. The query for 200
								// gives 100, which is EXCEL, so the result is true.
								if (ParentProcessExists(parentProcessId))
								{
									return true;
								}
							}
							catch (ArgumentException ex)
							{
								return false;
							}
						}
					}
				}
				catch (Exception ex)
				{
					Logger.Writer.WriteErrorMessage(ex.ToString());
				}
			}
			return false;
		}

		public static Dictionary<int, string> GetChildProcesses(int parentId, bool addProcess = false)
		{
			Dictionary<int, string> processes = new Dictionary<int, string>();
			Dictionary<int, string> parentProcess = new Dictionary<int, string>();

			try
			{
				// Optionally add the parent process itself (if needed)
				if (addProcess)
				{
					// If the parent has already exited, the error is logged and its children are
					// still queried.
					Process parent = Process.GetProcessById(parentId);
					processes[parentId] = parent.ProcessName;
				}
			}
			catch (Exception ex)
			{
				Logger.Writer.WriteErrorMessage(ex.ToString());
			}

			using var searcher = new ManagementObjectSearcher($"SELECT * FROM Win32_Process WHERE ParentProcessId = {parentId}");
			foreach (ManagementObject process in searcher.Get())
			{
				try
				{
					int childPid = Convert.ToInt32(process["ProcessId"]);
					string processHame = Process.GetProcessById(childPid).ProcessName;

					// Children with any other name are skipped along with their whole subtree. For
					// example, a host under a cmd child of parentId is never reached.
					if (string.Compare(processHame, _msedgewebview2ProcessName, StringComparison.OrdinalIgnoreCase) == 0
						|| string.Compare(processHame, _welrinixHostProcessName, StringComparison.OrdinalIgnoreCase) == 0)
					{
						processes[childPid] = processHame;
						parentProcess = GetChildProcesses(childPid);
						// The child's own subtree, gathered by the recursive call, is merged into
						// the running result.
						processes = processes.Concat(parentProcess).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
					}
				}
				catch (Exception ex)
				{
					Logger.Writer.WriteErrorMessage(ex.ToString());
				}
			}

			return processes;
		}

		public static int? GetFirstDescendentChildProcessByName(int parentId, string childProcessName)
		{
			using var searcher = new ManagementObjectSearcher($"SELECT * FROM Win32_Process WHERE ParentProcessId = {parentId}");
			foreach (ManagementObject process in searcher.Get())
			{
				try
				{
					int childPid = Convert.ToInt32(process["ProcessId"]);

					Process childProcess = Process.GetProcessById(childPid);

					if (string.Compare(childProcess.ProcessName, childProcessName, StringComparison.OrdinalIgnoreCase) == 0)
					{
						// Only direct children are checked. The first match in WMI result order is
						// returned.
						return childPid;
					}
				}
				catch (Exception ex)
				{
					Logger.Writer.WriteErrorMessage(ex.ToString());
				}
			}
			return null;
		}
		#region ProcessesQueryies
		public static IProcessWrapper[]? GetProcessList(ProcessType processType = ProcessType.All)
		{
			// This stays null only for a ProcessType value that is not in the switch.
			IProcessWrapper[]? processWrappers = null;

			switch (processType)
			{
				case ProcessType.All:
					// EXCEL processes are included here, and ParentProcessCheck then excludes them
					// from the result.
					var allProcesses = Process.GetProcessesByName(_msedgewebview2ProcessName)
						.Concat(Process.GetProcessesByName(_welrinixHostProcessName))
						.Concat(Process.GetProcessesByName(_excelProcessName));

					processWrappers = allProcesses.Select(p => new ProcessWrapper(p)).ToArray();
					break;

				case ProcessType.WELRINIXHost:
					var welrinixHostProcess = Process.GetProcessesByName(_welrinixHostProcessName);
					processWrappers = welrinixHostProcess.Select(p => new ProcessWrapper(p)).ToArray();
					break;

				case ProcessType.MSEdgeWebView2:
					var msedgewebview2Process = Process.GetProcessesByName(_msedgewebview2ProcessName);
					processWrappers = msedgewebview2Process.Select(p => new ProcessWrapper(p)).ToArray();
					break;

				case ProcessType.Excel:
					var excelProcess = Process.GetProcessesByName(_excelProcessName);
					processWrappers = excelProcess.Select(p => new ProcessWrapper(p)).ToArray();
					break;
			}
			return processWrappers;
		}

		#endregion ProcessesQueryies
		#endregion Public Methods
	}
}
