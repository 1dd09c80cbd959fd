/*
 * Reads, adds and deletes a worksheet's custom properties through late-bound reflection calls on
 * the CustomProperties object taken from that worksheet. Lookups by name scan every property from
 * 1 to Count comparing names, and a name that is not found maps to index 0, which is then passed
 * to Item. GetProperty turns an ArgumentException or COMException raised through that reflection
 * call into null. The indexers, TryGetValue and Delete report that null as an exception or as
 * false.
 */
using System;
using System.Reflection;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	/// <summary>
	/// Wraps Excel.CustomProperties to provide access to CustomProperties on Excel.Worksheets.
	/// </summary>
	public class CustomExcelPropertiesWrapper
	{
		private object _customProperties = null;
		private Type _customPropertiesType = null;

		public CustomExcelPropertiesWrapper(Worksheet doc)
		{
			if (doc == null)
			{
				throw new ArgumentNullException(ResourceStrings.SheetNullException);
			}

			// The CustomProperties object and its runtime type are kept so every later member call
			// can be made by name through Type.InvokeMember.
			_customProperties = ((Excel._Worksheet)doc.GetUnsafeWorksheet()).CustomProperties;
			_customPropertiesType = _customProperties.GetType();
		}

		public string this[int i]
		{
			get
			{				
				// The index goes unchanged to Excel's Item, so it counts from 1 like
				// IndexforProperty; a null value from a failed lookup becomes
				// IndexOutOfRangeException.
				string value = GetPropertyValue(i);
				
				if (value == null)
				{
					throw new IndexOutOfRangeException(GetIndexOutOfRangeExceptionMessage(i));
				}

				return value;
			}
		}

		public string this[string propName]
		{
			get
			{
				string propertyValue;
				
				if(TryGetValue(propName, out propertyValue))
				{
					return propertyValue;
				}

				throw new ArgumentException(string.Format(ResourceStrings.NotFound, propName));
			}
		}

		public bool TryGetValue(string propertyName, out string propertyValue)
		{
			propertyValue = GetPropertyValue(propertyName);
			if (propertyValue != null)
			{
				return true;
			}
			return false;
		}
		
		
		public bool Contains(string propertyName)
		{
			// IndexforProperty starts at 1, so 0 can only mean that no name matched.
			return IndexforProperty(propertyName) != 0;
		}
		

		public string GetPropertyName(int i)
		{
			object property = GetProperty(i);
			if (property != null)
			{
				return property.GetType().InvokeMember("Name", 
					System.Reflection.BindingFlags.GetProperty, 
					null, 
					property, 
					null).ToString();
			}
			throw new IndexOutOfRangeException(GetIndexOutOfRangeExceptionMessage(i));
		}
		
		private int IndexforProperty(string propertyName)
		{
			// Each pass reads the name through GetPropertyName and compares it with case-sensitive
			// Equals; with names A and B, looking up B returns 2 and looking up b returns 0.
			for (int i = 1; i <= this.Count; ++i)
			{
				if (GetPropertyName(i).Equals(propertyName))
				{
					return i;
				}
			}
			return 0;
		}

		public int Count
		{
			get
			{
				return (int) _customPropertiesType.InvokeMember("Count", 
					System.Reflection.BindingFlags.GetProperty, 
					null, 
					_customProperties, 
					null);
			}
		}

		public void Add(string propertyName, object value)
		{
			_customPropertiesType.InvokeMember("Add",
				System.Reflection.BindingFlags.InvokeMethod,
				null,
				_customProperties,
				new object[] { propertyName, value});
		}

		/// <summary>
		/// Returns false instead of throwing when no property has that name.
		/// </summary>
		public bool Delete(string propertyName)
		{
			object property = GetProperty(propertyName);
			if (property != null)
			{
				property.GetType().InvokeMember("Delete",
					System.Reflection.BindingFlags.InvokeMethod,
					null,
					property,
					null);
				return true;
			}
			return false;
		}

		private string GetPropertyValue(object indexOrName)
		{
			object property = GetProperty(indexOrName);
			if (property != null)
			{
				return property.GetType().InvokeMember("Value",
					System.Reflection.BindingFlags.GetProperty,
					null,
					property,
					null).ToString();
			}
			return null;
		}

		private object GetProperty(object indexOrName)
		{
			try
			{
				int index = indexOrName is int ? (int)indexOrName : 0;
				// Integers are treated as indices; strings are always looked up by name, so a
				// property named "3" is found by its name.
				if (!(indexOrName is int))
				{
					index = IndexforProperty(indexOrName.ToString());
				}
				return _customPropertiesType.InvokeMember("Item",
					System.Reflection.BindingFlags.GetProperty,
					null,
					_customProperties,
					new object[] { index});
			}
			catch (TargetInvocationException e)
			{
				// Only an ArgumentException or COMException inside the TargetInvocationException
				// becomes null; any other inner exception is rethrown.
				ArgumentException targetInvocationException = e.InnerException as ArgumentException;

				System.Runtime.InteropServices.COMException comException = e.InnerException as System.Runtime.InteropServices.COMException;

				if (targetInvocationException != null || comException != null)
				{
					return null;
				}
				else
				{
					throw;
				}

			}
		}

		private string GetIndexOutOfRangeExceptionMessage(int i)
		{
			return String.Format("No property with index {0} found.  There are {1} properties.", i, Count); 
		}
	}
}
