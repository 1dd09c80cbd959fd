using System;
using System.Data;
using System.Linq;

namespace LanbeLio.OfficeFormulas.ContentCache
{
    /// <summary>
    /// Binary serialized as a SqlImage
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public class CacheBinaryField : Attribute
    {
    }

    /// <summary>
    /// Indicates that this field is a child item
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public class CacheChildItem : Attribute
    {
    }

    /// <summary>
    /// Indicates that this property is a collection of child ICacheItem objects
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public class CacheChildItemsCollection : Attribute
    {
    }

    /// <summary>
    /// Describes a field that will be stored in the SQL database
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public class CacheField : Attribute
    {
        /// <summary>
        /// Defaults are weight 1, not searchable, not queryable, and truncation on.
        /// </summary>
        public CacheField() 
        {
            RelativeWeight = 1.0f;
            Searchable = false;
            Queryable = false;
            Truncate = true;
        }

        public CacheField(bool searchable)
            : this()
        {
            Searchable = searchable;
        }
        public CacheField(bool searchable, bool queryable)
            : this()
        {
            Searchable = searchable;
            Queryable = queryable;
        }

        /// <summary>
        /// Setting Truncate to true again matches the parameterless default.
        /// </summary>
        public CacheField(bool searchable, float relativeWeight): this()
        {
            Searchable = searchable;
            RelativeWeight = relativeWeight;
            Truncate = true;
        }

        public CacheField(bool searchable, float relativeWeight, bool truncate)
            : this()
        {
            Searchable = searchable;
            RelativeWeight = relativeWeight;
            Truncate = truncate;
        }

        /// <summary>
        /// True if this field was a string, and should be added to the searchable text
        /// </summary>
        public bool Searchable { get; set; }

        /// <summary>
        /// True if we should generate a queryable XML element based on field func.
        /// *Only valid for strings... all other fields are always queryable
        /// </summary>
        public bool Queryable { get; set; }

        /// <summary>
        /// Relative weight of a field for sorting purposes... higher weight = more important
        /// </summary>
        public float RelativeWeight { get; set; }

        /// <summary>
        /// True if we should truncate the string to its maximum length (if defined) before inserting to the DB
        /// </summary>
        public bool Truncate { get; set; }
    }

    /// <summary>
    /// Indicates that this property is a collection of strings that will be concatenated to the search text
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CacheFieldCollection : Attribute
    {
    }

    /// <summary>
    /// Describes a column to be included in the database schema
    /// *Add these to a class definition overrided from CacheItem
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class SchemaColumn : Attribute
    {
        /// <summary>
        /// Size 0 means no size was given for the column.
        /// </summary>
        public SchemaColumn(string name, SqlDbType type, bool allowNulls = false)
        {
            this.Name = name;
            this.Type = type;
            this.Size = 0;
            this.AllowNulls = allowNulls;
        }

        public SchemaColumn(string name, SqlDbType type, int size, bool allowNulls = false)
        {
            this.Name = name;
            this.Type = type;
            this.Size = size;
            this.AllowNulls = allowNulls;
        }

        public string Name { get; set; }
        public SqlDbType Type { get; set; }
        public int Size { get; set; }
        public bool AllowNulls { get; set; }
    }

    /// <summary>
    /// Describes a foreign key constraint.
    /// *Add these to a class definition overrided from CacheItem
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class SchemaForeignKey : Attribute
    {
        public SchemaForeignKey(string name, string column, string referencedTable, string referencedColumn)
        {
            this.Name = name;
            this.Column = column;
            this.ReferencedTable = referencedTable;
            this.ReferencedColumn = referencedColumn;
        }

        public string Name { get; set; }
        public string Column { get; set; }
        public string ReferencedTable { get; set; }
        public string ReferencedColumn { get; set; }
    }

    /// <summary>
    /// Describes an index that will be built on the table
    /// *Add these to a class definition overrided from CacheItem
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class SchemaIndex : Attribute
    {
        /// <summary>
        /// Columns are kept in the order given, which sets the column order of the index.
        /// </summary>
        public SchemaIndex(string name, params string[] columns)
        {
            this.Name = name;
            this.Columns = columns;
        }
        public string Name { get; set; }
        public string[] Columns { get; set; }
    }

    /// <summary>
    /// Describes a primary key constraint
    /// *Add these to a class definition overrided from CacheItem
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class SchemaPrimaryKey : Attribute
    {
        /// <summary>
        /// Only one primary key is allowed per class, but it may span several columns.
        /// </summary>
        public SchemaPrimaryKey(string name, params string[] columns)
        {
            this.Name = name;
            this.Columns = columns;
        }

        public string Name { get; set; }
        public string[] Columns { get; set; }
    }

    /// <summary>
    /// Indicates that a class should be cached to a table in the database
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class SchemaTable : Attribute
    {
        public SchemaTable(string name)
        {
            this.Name = name;
        }

        public string Name { get; set; }
    }

}
