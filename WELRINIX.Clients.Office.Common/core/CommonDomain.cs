/*
 * Limits how many critical operations run at once with a counting semaphore whose slot count is
 * fixed at construction. Callers pair each EnterCriticalOperation with a LeaveCriticalOperation.
 * Quiesce claims every slot, so it returns only after all running operations have left, and it
 * then holds off new ones.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Threading;

#pragma warning disable CS1591

namespace WELRINIX.Clients.Office.Common
{
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("8C8BAB3E-7FEE-4D7C-BC24-898BF1C4FC66")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ComDefaultInterface(typeof(ICommonDomain))]
	public class CommonDomain : ICommonDomain, System.IDisposable
	{
		private bool disposed = false;
		private readonly Semaphore criticalOperationSemaphore;
		private readonly int maxConcurrentCriticalOperations;

		public CommonDomain(int maxConcurrentCriticalOperations)
		{
			this.maxConcurrentCriticalOperations = maxConcurrentCriticalOperations;
			// Starts with every slot free. The Semaphore constructor rejects a maximum count below
			// 1.
			this.criticalOperationSemaphore = new Semaphore(maxConcurrentCriticalOperations, maxConcurrentCriticalOperations);
		}

		~CommonDomain()
		{
			// Passes false so the finalizer never touches the semaphore, which may already have
			// been finalized.
			this.Dispose(false);
		}

		public void EnterCriticalOperation()
		{
			this.criticalOperationSemaphore.WaitOne();
		}

		public void LeaveCriticalOperation()
		{
			this.criticalOperationSemaphore.Release();
		}

		public void Quiesce()
		{
			for (int i = 0; i < this.maxConcurrentCriticalOperations; i++)
			{
				this.EnterCriticalOperation();
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					this.criticalOperationSemaphore?.Dispose();
				}

				this.disposed = true;
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
