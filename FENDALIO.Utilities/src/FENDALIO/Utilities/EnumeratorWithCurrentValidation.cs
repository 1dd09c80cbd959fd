/*
 * Wraps an enumerator and records whether the last MoveNext succeeded, so IsCurrentValid shows
 * whether Current refers to an element; Current itself is passed through unchecked.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace FENDALIO.Utilities
{
	public class EnumeratorWithCurrentValidation<T> : IEnumerator<T>
	{
		private bool _isCurrentValid;
		private IEnumerator<T> _enumer;

		public EnumeratorWithCurrentValidation(IEnumerator<T> enumer)
		{
			_enumer = enumer;
			// Because the inner enumerator is reset here, one whose Reset throws, such as a yield
			// iterator's, cannot be wrapped.
			Reset();
		}

		public bool IsCurrentValid { get { return _isCurrentValid; } }

		public T Current { get { return _enumer.Current; } }
		object IEnumerator.Current { get { return Current; } }

		public bool MoveNext()
		{
			return (_isCurrentValid = _enumer.MoveNext());
		}

		public void Reset()
		{
			_isCurrentValid = false;
			_enumer.Reset();
		}

		public void Dispose()
		{
			var dispose = _enumer as IDisposable;
			if(dispose != null)
			{
				_enumer.Dispose();
			}
		}
	}
}
