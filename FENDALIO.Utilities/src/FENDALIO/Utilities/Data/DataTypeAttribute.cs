/*
 * Defines attributes that map properties to database columns: ColumnAttribute gives a column name,
 * an optional required flag and a read-only flag, and may appear several times on one property;
 * RelationPropertyNameAttribute gives a property a result-set position and child key names.
 */
using System;

namespace FENDALIO.Utilities.Data
{
	/// <summary>
	/// decorator to allow setting mappings between db-columns and object-properties
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
   public class ColumnAttribute : Attribute
	{
		private string myColumnName;
      private bool? _required;

		public string ColumnName
		{
			// A null or unset column name reads as an empty string.
			get { return myColumnName == null ? string.Empty : myColumnName; }
			set { myColumnName = value; }
		}

		public bool Required
		{
			// Reading Required always throws; IsRequiredOrDefault returns null when Required was
			// never set, which tells an unset flag apart from an explicit false.
			get { throw new InvalidOperationException("Please use IsRequiredOrDefault instead!"); }
			set { _required = value; }
		}

		// This overload is needed to disabiguate between its 2 overloads - since 1 takes an string and another takes bool
      public ColumnAttribute() {}

		public ColumnAttribute(string columnName) : this()
		{
			myColumnName = columnName;
		}

		public ColumnAttribute(string columnName, bool required)
			: this(columnName)
		{
			Required = required;
		}

		public bool? IsRequiredOrDefault
		{
			get { return _required; }
		}

      public bool ReadOnly { get; set; }
   }

   [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
   public sealed class RelationPropertyNameAttribute : Attribute
   {
      public RelationPropertyNameAttribute(int resultSetPosition, params string[] childKey)
      {
         ChildKey = childKey;
         ResultSetPosition = resultSetPosition;
      }

      public int ResultSetPosition { get; set; }
      public string[] ChildKey { get; private set; }
   }
}
