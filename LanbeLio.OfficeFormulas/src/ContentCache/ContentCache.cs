using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using LanbeLio.OfficeFormulas.ContentCache.Gram;

namespace LanbeLio.OfficeFormulas.ContentCache
{
    /// <summary>
    /// The ICollection members act directly on the database. Add and Remove write at once, Contains
    /// runs a lookup query, Count runs a count query, Clear empties the data tables, and each
    /// enumeration calls GetAll, which reloads every stored item from the file. Nothing is held in
    /// memory between calls except TypeCache.
    /// </summary>
    public class ContentCache : IEnumerable<CacheItemBase>, ICollection<CacheItemBase>
    {

        #region Static

        /// <summary>
        /// The event starts signalled, so the cache begins unpaused.
        /// </summary>
        static ContentCache()
        {
	    _processingEvent = new ManualResetEvent(true); 
        }

        /// <summary>
        /// Blocks the calling thread while the cache is paused. Add paths call this before writing,
        /// so a pause holds new writes at that point.
        /// </summary>
        protected static void PauseIfNecessary()
        {
            // WaitOne with no timeout blocks until Resume is called. In this class it is called
            // only from Add, AddMany, AddManyShallow and AddManyParentChildRels, so Remove,
            // RemoveMany, Clear and all reads keep running while the cache is paused.
            _processingEvent.WaitOne();
        }

        /// <summary>
        /// Resetting the event makes the next PauseIfNecessary call wait until Resume sets it.
        /// </summary>
        public static void Pause()
        {
            // The event is static, so a pause holds back adds in every ContentCache instance in
            // the process, not just this one. ManualResetEvent does not count calls, so several
            // Pause calls are all ended by a single Resume.
            _processingEvent.Reset();
        }

        /// <summary>
        /// Setting the event releases every thread waiting in PauseIfNecessary at once. Later calls
        /// pass straight through until Pause resets it again.
        /// </summary>
        public static void Resume()
        {
            _processingEvent.Set();
        }

	#endregion

        #region Constants

	/// <summary>
	/// Written to SchemaVersion_tbl by CreateSchema and compared by TryUpgradeSchema.
	/// </summary>
	public static string SchemaVersion = "2.0";

        /// <summary>
        /// Each nested class describes one table in two ways: attributes that CreateSchema,
        /// AddIndexesFor and DropIndexesFor read by reflection, and string constants used by the
        /// SQL text built throughout this class. The two must spell every name identically, because
        /// queries built from the constants run against tables created from the attributes.
        /// </summary>
        public static class Schema
        {

            /// <summary>
            /// Holds one row per binary field of an item, with its bytes in contents. When binary
            /// content is not requested, the read methods select only the id, item id and property
            /// name from this table, so the contents column is not read.
            /// </summary>
            [SchemaTable("ItemBinaryField_tbl")]
            [SchemaColumn("itemBinaryFieldId", SqlDbType.Int, false, AllowNulls = false)]
            [SchemaColumn("itemId", SqlDbType.Int, false, AllowNulls = false)]
            [SchemaColumn("contents", SqlDbType.Image, false, AllowNulls = false)]
            [SchemaColumn("propertyName", SqlDbType.NVarChar, false, Size = 255, AllowNulls = false)]
            [SchemaColumn("size", SqlDbType.Int, false, AllowNulls = false)]
            [SchemaPrimaryKey("PK_ItemBinary_tbl_ItemBinaryId", "itemBinaryFieldId")]
            [SchemaIndex("IX_ItemBinary_tbl_ItemBinaryId", "itemBinaryFieldId")]
            [SchemaIndex("IX_ItemBinary_tbl_ItemId", "itemId")]
            public static class ItemBinaryField_tbl
            {
                /// <summary>
                /// Must equal the SchemaTable name above. DropIndexesFor and AddIndexesFor find
                /// this class by comparing that attribute with the string they are given.
                /// </summary>
                public const string Name = "ItemBinaryField_tbl";

                public static class Columns
                {
                    /// <summary>
                    /// AddManyShallow assigns this id itself, as the stored maximum plus one, and
                    /// re-reads the maximum for each item that has binary fields.
                    /// </summary>
                    public const string ItemBinaryFieldId = "itemBinaryFieldId";
                    public const string ItemId = "itemId";
                    public const string PropertyName = "propertyName";
                    public const string Size = "size";
                    public const string Contents = "contents";
                }

                public static class PrimaryKey
                {
                    public const string PK_ItemBinaryFieldId = "PK_ItemBinary_tbl_ItemBinaryId";
                }

                public static class Indexes
                {
                    public const string IX_ItemBinaryFieldId = "IX_ItemBinary_tbl_ItemBinaryId";
                    public const string IX_ItemId = "IX_ItemBinary_tbl_ItemId";
                }

                public static class ForeignKeys
                {
                    public const string FK_ItemBinaryField_tbl_itemId = "FK_ItemBinaryField_tbl_itemId";
                }
            }

            /// <summary>
            /// Holds one row per non-binary field. propertyValueAsString is what QueryItems matches
            /// with LIKE or IN, propertyValueLength and relativeWeight enter the SearchItems score,
            /// and searchable decides whether AddManyShallow writes q-gram rows for the field.
            /// </summary>
            [SchemaTable("ItemField_tbl")]
            [SchemaColumn("itemFieldId", SqlDbType.Int, false, AllowNulls = false)]
            [SchemaColumn("itemId", SqlDbType.Int, false, AllowNulls = false)]
            [SchemaColumn("propertyName", SqlDbType.NVarChar, false, Size = 255, AllowNulls = false)]
            [SchemaColumn("propertyTypeId", SqlDbType.SmallInt, false, AllowNulls = false)]
            [SchemaColumn("propertyValue", SqlDbType.VarBinary, false, Size = 1049, AllowNulls = false)]
            [SchemaColumn("propertyValueAsString", SqlDbType.NVarChar, false, Size = 1024, AllowNulls = true)]
            [SchemaColumn("propertyValueLength", SqlDbType.Int, false, AllowNulls = false)]
            [SchemaColumn("searchable", SqlDbType.Bit, false, AllowNulls = false)]
            [SchemaColumn("queryable", SqlDbType.Bit, false, AllowNulls = false)]
            [SchemaColumn("relativeWeight", SqlDbType.Float, false, AllowNulls = false)]
            [SchemaColumn("collectionSpecificName", SqlDbType.NVarChar, false, Size = 255, AllowNulls = false)]
            [SchemaPrimaryKey("PK_ItemField_tbl_ItemFieldId", "itemFieldId")]
            [SchemaIndex("IX_ItemField_tbl_ItemFieldId", "itemFieldId")]
            [SchemaIndex("IX_ItemField_tbl_ItemId_ItemFieldId", "itemId", "itemFieldId")]
            [SchemaIndex("IX_ItemField_tbl_PropertyValueAsString", "propertyValueAsString")]
            [SchemaIndex("IX_ItemField_tbl_PropertyName", "propertyName")]
            public static class ItemField_tbl
            {
                public const string Name = "ItemField_tbl";

                public static class Columns
                {
                    /// <summary>
                    /// AddManyShallow sets this id before it builds q-gram rows, because each
                    /// Search_Field_QGram_tbl row stores the id of the field it came from.
                    /// </summary>
                    public const string ItemFieldId = "itemFieldId";
                    public const string ItemId = "itemId";
                    public const string PropertyName = "propertyName";
                    public const string PropertyValue = "propertyValue";
                    public const string PropertyTypeId = "propertyTypeId";
                    /// <summary>
                    /// Equals the size given to the propertyValueAsString column above.
                    /// </summary>
                    public const int PropertyValueMaxSize = 1024;
                    public const string PropertyValueAsString = "propertyValueAsString";
                    /// <summary>
                    /// SearchItems divides the shared gram count by this length plus QLength - 1. A
                    /// longer value therefore needs more shared grams to reach the same score.
                    /// </summary>
                    public const string PropertyValueLength = "propertyValueLength";
                    public const string Searchable = "searchable";
                    public const string Queryable = "queryable";
                    /// <summary>
                    /// Multiplies the field's search score. With equal gram overlap, a field
                    /// weighted 2 scores twice as high as a field weighted 1, and the item takes
                    /// its best field's score.
                    /// </summary>
                    public const string RelativeWeight = "relativeWeight";
                    public const string CollectionSpecificName = "collectionSpecificName";
                }

                public static class PrimaryKey
                {
                    public const string PK_ItemFieldId = "PK_ItemField_tbl_ItemFieldId";
                }

                public static class Indexes
                {
                    public const string IX_ItemFieldId = "IX_ItemField_tbl_ItemFieldId";
                    public const string IX_ItemId_ItemFieldId = "IX_ItemField_tbl_ItemId_ItemFieldId";
                    public const string IX_PropertyValueAsString = "IX_ItemField_tbl_PropertyValueAsString";
                    public const string IX_PropertyName = "IX_ItemField_tbl_PropertyName";
                }

                public static class ForeignKeys
                {
                    public const string FK_ItemField_tbl_ItemId = "FK_ItemField_tbl_ItemId";
                }
            }

            /// <summary>
            /// Links a parent item to a child item under a property name. The composite primary key
            /// allows only one row per parent-child pair. Get, QueryItems and SearchItems reach an
            /// item only through a row that names it as the child.
            /// </summary>
            [SchemaTable("ItemTree_tbl")]
            [SchemaColumn("parentItemId", SqlDbType.Int, false, AllowNulls = false)]
            [SchemaColumn("childItemId", SqlDbType.Int, false, AllowNulls = false)]
            [SchemaColumn("propertyName", SqlDbType.NVarChar, false, Size = 255, AllowNulls = false)]
            [SchemaColumn("isFromCollection", SqlDbType.Bit, false, AllowNulls = true)]
            [SchemaIndex("IX_ItemTree_tbl_ItemIds", "parentItemId", "childItemId")]
            [SchemaPrimaryKey("PK_ItemTree_tbl_ItemId_ChildItemId", "parentItemId", "childItemId")]
            public static class ItemTree_tbl
            {
                public const string Name = "ItemTree_tbl";

                public static class Columns
                {
                    public const string ParentItemId = "parentItemId";
                    public const string ChildItemId = "childItemId";
                    public const string PropertyName = "propertyName";
                    public const string IsFromCollection = "isFromCollection";
                }

                public static class PrimaryKey
                {
                    public const string PK_ItemTree_tbl_ItemId_ChildItemId = "PK_ItemTree_tbl_ItemId_ChildItemId";
                }

                public static class Indexes
                {
                    public const string IX_ItemTree_tbl_itemIds = "IX_ItemTree_tbl_ItemIds";
                }

                public static class ForeignKeys
                {
                    public const string FK_ItemTree_tbl_ItemId = "FK_ItemTree_tbl_ItemId";
                    public const string FK_ItemTree_tbl_ChildItemid = "FK_ItemTree_tbl_ChildItemid";
                }
            }

            /// <summary>
            /// One row per item. typeId is resolved through TypeCache. hasSubItems stops the tree
            /// walk at leaves, and hasBinaryFields decides whether GetItemsById and QueryItems run
            /// a binary-field query at all.
            /// </summary>
            [SchemaTable("Item_tbl")]
            [SchemaColumn("itemId", SqlDbType.Int, false, AllowNulls = false)]
            [SchemaColumn("typeId", SqlDbType.SmallInt, false, AllowNulls = false)]
            [SchemaColumn("hasSubItems", SqlDbType.Bit, false, AllowNulls = false)]
            [SchemaColumn("hasBinaryFields", SqlDbType.Bit, false, AllowNulls = false)]
            [SchemaPrimaryKey("PK_Item_tbl_ItemId", "itemId")]
            [SchemaIndex("IX_Item_tbl_TypeId", "typeId")]
            public static class Item_tbl
            {
                public const string Name = "Item_tbl";

                public static class Columns
                {
                    /// <summary>
                    /// AddManyShallow hands out ids starting at 1, or at the stored maximum plus
                    /// one. Remove and Contains therefore treat an id of 0 as an item that was
                    /// never stored.
                    /// </summary>
                    public const string ItemId = "itemId";
                    public const string TypeId = "typeId";
                    public const string HasSubItems = "hasSubItems";
                    public const string HasBinaryFields = "hasBinaryFields";
                }

                public static class PrimaryKey
                {
                    public const string PK_Item_tbl_ItemId = "PK_Item_tbl_ItemId";
                }

                public static class Indexes
                {
                    public const string IX_Item_tbl_TypeId = "IX_Item_tbl_TypeId";
                }
            }

            /// <summary>
            /// CreateSchema writes a single row here. SchemaVersionStored and TryUpgradeSchema read
            /// it with ExecuteScalar, which returns the value from the first row.
            /// </summary>
            [SchemaTable("SchemaVersion_tbl")]
            [SchemaColumn("version", SqlDbType.NVarChar, false, Size = 10, AllowNulls = false)]
            public static class SchemaVersion_tbl
            {
                public const string Name = "SchemaVersion_tbl";

                public static class Columns
                {
                    public const string Version = "version";
                }
            }

            /// <summary>
            /// One row per gram of each searchable field, with its count for that field.
            /// SearchItems joins its own grams to these rows on the gram text and takes the smaller
            /// of the two counts for each gram.
            /// </summary>
            [SchemaTable("Search_Field_QGram_tbl")]
            [SchemaColumn("itemFieldId", SqlDbType.Int, false, AllowNulls = false)]
            [SchemaColumn("gram", SqlDbType.NVarChar, false, Size = 3, AllowNulls = false)]
            [SchemaColumn("count", SqlDbType.SmallInt, false, AllowNulls = false)]
            [SchemaIndex("IX_Search_Field_QGram_tbl_Gram", "gram")]
            [SchemaIndex("IX_Search_Field_QGram_tbl_ItemFieldId", "itemFieldId")]
            public static class Search_Field_QGram_tbl
            {
                public const string Name = "Search_Field_QGram_tbl";

                public static class Columns
                {
                    public const string ItemFieldId = "itemFieldId";
                    public const string Gram = "gram";
                    public const string Count = "count";
                }

                public static class Indexes
                {
                    public const string IX_Search_Field_QGram_tbl_Gram = "IX_Search_Field_QGram_tbl_Gram";
                    public const string IX_Search_Field_QGram_tbl_ItemFieldId = "IX_Search_Field_QGram_tbl_ItemFieldId";
                }

                public static class ForeignKeys
                {
                    public const string FK_ItemField_tbl_ItemFieldId = "FK_ItemField_tbl_ItemFieldId";
                }
            }

            /// <summary>
            /// Maps the small type ids stored in Item_tbl to full type names; TypeCache holds an
            /// in-memory copy. Unlike the other tables, its column names start with a capital, and
            /// AddTypes writes them by these literal names.
            /// </summary>
            [SchemaTable("Type_tbl")]
            [SchemaColumn("TypeId", SqlDbType.SmallInt, false, AllowNulls = false)]
            [SchemaColumn("TypeName", SqlDbType.NVarChar, false, Size = 255, AllowNulls = false)]
            [SchemaPrimaryKey("PK_Type_tbl", "TypeId")]
            public static class Type_tbl
            {
                public const string Name = "Type_tbl";

                public static class Columns
                {
                    public const string TypeId = "TypeId";
                    public const string TypeName = "TypeName";
                }

                public static class PrimaryKey
                {
                    public const string PK_Type_tbl = "PK_Type_tbl";
                }
            }
        }

	#endregion

        #region Private Member Vars

        /// <summary>
        /// Shared by all instances, so the pause state is process-wide rather than tied to one
        /// cache file.
        /// </summary>
        private static ManualResetEvent _processingEvent;

        private static string s_sqlCeDependencyErrorMessage = null;
        
        /// <summary>
        /// Every connection is opened from this path through ConnectionString, and Purge deletes
        /// the file at the same path.
        /// </summary>
        private string _dataPath = "data.sdf";
        /// <summary>
        /// Recursion support is needed because public methods that hold a lock call helpers that
        /// take the lock again, for example AddManyShallow calling AddTypes and DropIndexesFor.
        /// </summary>
        private ReaderWriterLockSlim _cacheLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        /// <summary>
        /// Maps stored type ids to full type names in both directions. It is filled lazily from
        /// Type_tbl and extended when new types are added.
        /// </summary>
        public BiDictionary<Int16, string> TypeCache = new BiDictionary<short, string>();

        #endregion

        #region Construction

        /// <summary>
        /// No database work happens here. The file is touched only when a method opens a
        /// connection.
        /// </summary>
        public ContentCache()
        { }

        /// <summary>
        /// Chains to the parameterless constructor, then replaces the default path.
        /// </summary>
        public ContentCache(string dataPath)
            : this()
        {
            _dataPath = dataPath;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each operation opens a fresh connection from the current path, so a new value takes
        /// effect on the next call.
        /// </summary>
        public string DataPath
        {
            get
            {
                return _dataPath;
            }

            set
            {
                _dataPath = value;
            }
        }

        /// <summary>
        /// The database file path is the only setting in the connection string.
        /// </summary>
        private string ConnectionString
        {
            get
            {
                // For example, a DataPath of cache.db gives the text Datasource=cache.db; here.
                return string.Format("Datasource={0};", _dataPath);
            }
        }

        /// <summary>
        /// Reads the single version row. It throws if the table is empty, since ExecuteScalar then
        /// returns null.
        /// </summary>
        public string SchemaVersionStored
        {
            get
            {
                _cacheLock.EnterReadLock();
                try
                {
                    using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                    {
                        conn.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand())
                        {
                            cmd.Connection = conn;

                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = string.Format(@"select {1} from {0};",
                                                            ContentCache.Schema.SchemaVersion_tbl.Name,
                                                            ContentCache.Schema.SchemaVersion_tbl.Columns.Version);

                            // ExecuteScalar returns the first column of the first row. ToString
                            // turns that value into text, whatever type the provider boxed it in.
                            return cmd.ExecuteScalar().ToString();
                        }
                    }
                }
                finally
                {
                    _cacheLock.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// SQLite returns count(*) as a 64-bit integer, hence the Int64 cast.
        /// </summary>
        public Int64 ItemCount
        {
            get
            {
                _cacheLock.EnterReadLock();
                try
                {
                    using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                    {
                        conn.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand())
                        {
                            cmd.Connection = conn;

                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = string.Format(@"select count(*) from {0};",
                                                            ContentCache.Schema.Item_tbl.Name);

                            return (Int64)cmd.ExecuteScalar();
                        }
                    }
                }
                finally
                {
                    _cacheLock.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Positional access goes by ascending item id, through GetNthItemId.
        /// </summary>
        public CacheItemBase this[int nThItem]
        {
            get
            {
                // GetNthItemId releases its read lock before Get runs. This matters because Get
                // may need the write lock to fill TypeCache. On an empty table the id is 0, Get(0)
                // finds no row, and the indexer returns null.
                return Get(GetNthItemId(nThItem));
            }
        }

        /// <summary>
        /// True only when the file exists and a transaction can be opened and rolled back on it.
        /// Any exception counts as not initialized.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                // The file's existence is read before the connection opens, because opening a
                // SQLite connection can create an empty file. The result therefore reflects
                // whether the file was there beforehand.
                bool result = File.Exists(_dataPath);

                try
                {
                    using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                    {
                        conn.Open();

                        using (SQLiteTransaction tran = conn.BeginTransaction())
                        {
                            // Starting and rolling back a transaction checks that the connection
                            // works, without writing anything.
                            tran.Rollback();
                        }
                    }
                }
                catch
                {
                    // Any exception from opening the connection or starting the transaction lands
                    // here and is reported as false.
                    return false;
                }

                return result;
            }
        }

        /// <summary>
        /// Loads the type table once, outside any transaction the caller holds. It is skipped when
        /// this thread already holds the write lock, because the cache is then being filled or
        /// changed on that path.
        /// </summary>
        private void FillTypeCache()
        {
            // Once types are loaded, the Count test skips opening a connection at all, which is
            // the usual case after the first read.
            if (!_cacheLock.IsWriteLockHeld && TypeCache.Count == 0)
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand())
                        {
                            cmd.Connection = conn;

                            // The overload below takes the write lock. Get, GetItemsById, GetAll
                            // and QueryItems therefore call this before entering their own read
                            // lock, because a thread holding only a read lock cannot acquire the
                            // write lock.
                            FillTypeCache(cmd);

                            tran.Commit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Double-checked: the count is tested again under the write lock, so threads that raced
        /// past the first check do not load the types twice.
        /// </summary>
        private void FillTypeCache(SQLiteCommand cmd)
        {
            if (TypeCache.Count == 0)
            {
                // This lock is re-entered when the method is reached from PrepareNewTypes,
                // SearchItems or GetItemsByType, which already hold the write or upgradeable lock.
                // The recursion policy on _cacheLock allows that.
                _cacheLock.EnterWriteLock();
                try
                {
                    if (TypeCache.Count == 0)
                    {
                        cmd.CommandType = CommandType.Text;
                        // select * brings both columns back, and they are then looked up by name,
                        // so their order in the table does not matter.
                        cmd.CommandText = string.Format("select * from {0}", Schema.Type_tbl.Name);
                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                // The id is read as Int16 to match TypeCache's key type. AddTypes
                                // also writes ids as Int16.
                                Int16 typeId = rdr.GetInt16(rdr.GetOrdinal(Schema.Type_tbl.Columns.TypeId));
                                string typeName = rdr.GetString(rdr.GetOrdinal(Schema.Type_tbl.Columns.TypeName));

                                TypeCache.Add(typeId, typeName);
                            }
                        }
                    }
                }
                finally
                {
                    _cacheLock.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// Opens its own transaction to register the types of the given items, for callers without
        /// a command.
        /// </summary>
        private void PrepareNewTypes(IEnumerable<CacheItemBase> allItems)
        {
            using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
            {
                conn.Open();

                using (SQLiteTransaction tran = conn.BeginTransaction())
                {
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;

                        PrepareNewTypes(allItems, cmd);

                        tran.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Sets each item's cache parent and parses its fields, then gathers type names for both
        /// items and field values that TypeCache does not yet hold. The HashSet ensures each new
        /// name is registered once.
        /// </summary>
        private void PrepareNewTypes(IEnumerable<CacheItemBase> allItems, SQLiteCommand cmd)
        {
            // The stored types are loaded first, so the ContainsKey checks below see every name
            // already in Type_tbl and no stored name is given a second id.
            FillTypeCache(cmd);

            HashSet<string> names = new HashSet<string>();
            foreach (CacheItemBase item in allItems)
            {
                // Every flattened item, not only the roots, gets this cache as its parent and is
                // parsed here. AddManyShallow then reads Fields and BinaryFields of each one.
                item.CacheParent = this;
                item.ParseFields();

                // For example, two items of one new type, each with one field of a type already
                // known, add only the item type's name, once. If both names are already in
                // TypeCache, nothing is added.
                if (!names.Contains(item.ReflectedTypeName) && !TypeCache.ContainsKey(item.ReflectedTypeName))
                {
                   names.Add(item.ReflectedTypeName);
                }

                foreach (Field field in item.Fields)
                {
                    if (!names.Contains(field.PropertyReflectedTypeName) && !TypeCache.ContainsKey(field.PropertyReflectedTypeName))
                    {
                        names.Add(field.PropertyReflectedTypeName);
                    }
                }
            }

            // AddTypes still runs when names is empty; it then queues no rows, and the Update
            // inserts nothing.
            AddTypes(names, cmd);
        }

        /// <summary>
        /// New type ids continue from the highest stored id + 1, or from 1 on an empty table. Each
        /// name is added to TypeCache as it is queued, so a repeated name in the input is skipped.
        /// </summary>
        private void AddTypes(IEnumerable<string> typeNames, SQLiteCommand cmd)
        {
            // TypeCache is written below, so the write lock keeps threads reading under the read
            // lock from seeing the map while it changes. If the caller already holds the write
            // lock, the lock is simply re-entered.
            _cacheLock.EnterWriteLock();
            try
            {
                // The default of 1 gives the first type on an empty table the id 1, because
                // ExecuteScalar returns null when there is no row.
                Int32 lastTypeId = 1;

                cmd.CommandType = CommandType.Text;
                // For example, with TypeIds 1, 2 and 5 stored, the query returns 6, one past the
                // largest id, rather than filling the gap at 3.
                cmd.CommandText = string.Format("select ({0} + 1) from {1} order by {0} desc limit (1);", Schema.Type_tbl.Columns.TypeId, Schema.Type_tbl.Name);
                var lastTypeIdObj = cmd.ExecuteScalar();
                if (lastTypeIdObj != null)
                {
                    // Convert.ToInt32 accepts whatever numeric type the provider boxes the sum in.
                    lastTypeId = Convert.ToInt32(lastTypeIdObj);
                }

                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format("SELECT * FROM {0}", Schema.Type_tbl.Name);
                // Fill reads every existing Type_tbl row only so the DataSet gets the table's
                // columns. Those rows stay Unchanged, so Update inserts only the rows added below.
                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                using (SQLiteCommandBuilder bld = new SQLiteCommandBuilder(da))
                using (DataSet ds = new DataSet())
                {
                    da.Fill(ds);
                    foreach (string typeName in typeNames)
                    {
                        if (!TypeCache.ContainsKey(typeName))
                        {
                            // Values are set by column name, so the names used here must match the
                            // columns returned by the SELECT * above.
                            DataRow row = ds.Tables[0].NewRow();

                            row["TypeId"] = (Int16)lastTypeId;
                            row["TypeName"] = typeName;
                            ds.Tables[0].Rows.Add(row);

                            TypeCache.Add((Int16)lastTypeId, typeName);
                            lastTypeId++;
                        }
                    }

                    // GetInsertCommand makes the builder generate its INSERT from the select text
                    // now. Update then runs that insert once for each added row.
                    bld.GetInsertCommand();
                    da.Update(ds);
                }
            }
            finally
            {
                _cacheLock.ExitWriteLock();
            }
        }

        #endregion

        #region Public Methods

        #region Add

        /// <summary>
        /// Adds an item and its whole subtree in one transaction. A null item is ignored.
        /// </summary>
        public virtual void Add(CacheItemBase item)
        {
            if (item == null)
            {
                return;
            }

            // An upgradeable lock is used rather than a read lock, because AddManyShallow and
            // AddManyParentChildRels below enter the write lock, which is allowed from an
            // upgradeable lock but not from a plain read lock. Only one thread can hold an
            // upgradeable lock at a time, so concurrent Add calls run one after another.
            _cacheLock.EnterUpgradeableReadLock();
            try
            {
                // During a pause, Add waits here while holding the upgradeable lock. Other
                // upgradeable and write requests, such as GetAll, SearchItems, Remove and Clear,
                // wait as well, while plain read-lock methods such as Get keep running.
                ContentCache.PauseIfNecessary();

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    // Fields are parsed before flattening, so the item's own fields are ready
                    // before the batch insert reads them.
                    item.ParseFields();
                    // AddManyShallow assigns ids to the items in the order this sequence yields
                    // them.
                    IEnumerable<CacheItemBase> allItems = CacheItemBase.FlattenChildren(item);

                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;

                        // If AddManyShallow throws, the using block disposes the uncommitted
                        // transaction, which rolls it back, so none of the rows written so far are
                        // kept.
                        AddManyShallow(allItems, cmd);
                        // Relations are written only when something was inserted.
                        if (allItems.Any())
                        {
                            // Get reaches stored items only through ItemTree rows that name them
                            // as the child. The relations written here therefore decide which of
                            // the new items Get can load.
                            AddManyParentChildRels(CacheItemBase.GetParentChildRels(item), cmd);
                        }
                        tran.Commit();
                    }
                }
            }
            finally
            {
                _cacheLock.ExitUpgradeableReadLock();
            }
        }

        /// <summary>
        /// Adds several item trees in one transaction. The tree relations are written root by root
        /// after all items have ids. A null sequence is ignored.
        /// </summary>
        public virtual void AddMany(IEnumerable<CacheItemBase> items)
        {
            if (items == null)
            {
                return;
            }

            // AddMany takes no cache lock of its own. The wait here happens with no lock held, and
            // the write lock is then entered separately inside AddManyShallow and again for each
            // root's relations, so other threads can run between those steps.
            ContentCache.PauseIfNecessary();

            // All roots are flattened into one sequence, so ids are numbered once across the whole
            // batch and continue from one root's items to the next.
            IEnumerable<CacheItemBase> allItems = CacheItemBase.FlattenChildren(items);

            using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
            {
                conn.Open();

                using (SQLiteTransaction tran = conn.BeginTransaction())
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    AddManyShallow(allItems, cmd);
                    // items is enumerated a second time here. It must yield the same objects it
                    // gave to FlattenChildren, because only those objects received ids from
                    // AddManyShallow.
                    foreach (var item in items)
                    {
                        AddManyParentChildRels(CacheItemBase.GetParentChildRels(item), cmd);
                    }

                    tran.Commit();
                }
            }
        }

        #endregion

        #region Remove

        /// <summary>
        /// Deletes the item and its whole subtree. The order is tree rows, binary fields, q-grams,
        /// fields, then items. The q-gram delete finds its rows through ItemField_tbl, so it must
        /// run before the field rows are gone.
        /// </summary>
        public virtual bool Remove(int itemId)
        {
            // Zero is the id of an item that was never stored, so there is nothing to remove.
            if (itemId == 0)
            {
                return false;
            }

            // The item is read before the write lock is taken, because Get enters a read lock and
            // calls FillTypeCache, which may need the write lock itself.
            CacheItemBase item = Get(itemId);

            // The lock is held for the whole delete, so readers wait until the transaction has
            // committed and the lock is released.
            _cacheLock.EnterWriteLock();
            try
            {
                // For example, ids 10, 11 and 12 give the text 10,11,12, which is placed in each
                // IN clause below.
                string itemIds = string.Join(",", CacheItemBase.FlattenChildren(item).Cast<CacheItemBase>().Select(cib => cib.ItemId.ToString()));

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand())
                        {
                            cmd.Connection = conn;

                            cmd.CommandType = CommandType.Text;
                            // This matches only rows whose parent is in the list. A row that names
                            // this item as the child of some other parent does not satisfy this
                            // condition.
                            cmd.CommandText =
                                string.Format(@"delete from {0} where {1} in ({2});", 
                                              Schema.ItemTree_tbl.Name, 
                                              Schema.ItemTree_tbl.Columns.ParentItemId, 
                                              itemIds);
                            cmd.ExecuteNonQuery();

                            // Binary and field rows are matched by item id alone. Among the steps
                            // after the tree delete, only the q-gram delete depends on field rows
                            // still being present.
                            cmd.CommandText =
                                string.Format(@"delete from {0} where {1} in ({2});", 
                                              Schema.ItemBinaryField_tbl.Name, 
                                              Schema.ItemBinaryField_tbl.Columns.ItemId, 
                                              itemIds);
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = string.Format(@"delete from {0} where {1} in (select {1} from {2} where {3} in ({4}));",
                                                Schema.Search_Field_QGram_tbl.Name,
                                                Schema.Search_Field_QGram_tbl.Columns.ItemFieldId,
                                                Schema.ItemField_tbl.Name,
                                                Schema.ItemField_tbl.Columns.ItemId,
                                                itemIds);
                            cmd.ExecuteNonQuery();

                            cmd.CommandText =
                                string.Format(@"delete from {0} where {1} in ({2});", 
                                              Schema.ItemField_tbl.Name, 
                                              Schema.ItemField_tbl.Columns.ItemId, 
                                              itemIds);
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = 
                                string.Format(@"delete from {0} where {1} in ({2});", 
                                              Schema.Item_tbl.Name, 
                                              Schema.Item_tbl.Columns.ItemId, 
                                              itemIds);
                            // Item rows go last. After the commit, Contains reports false for
                            // every id in the list.
                            cmd.ExecuteNonQuery();

                            tran.Commit();
                        }
                    }
                }

                // True is returned once the transaction commits; the number of deleted rows is not
                // checked.
                return true;
            }
            finally
            {
                _cacheLock.ExitWriteLock();
            }
        }
        
        /// <summary>
        /// Same order as Remove(int). It also deletes tree rows in which this item is the child,
        /// which detaches it from its own parent.
        /// </summary>
        public virtual bool Remove(CacheItemBase item)
        {
            // An id of 0 marks an item that was never stored, so there is nothing to delete.
            if (item == null || item.ItemId == 0)
            {
                return false;
            }

            // Unlike Remove(int), no Get runs first. The id list comes from FlattenChildren on the
            // object as it was passed in, not from a fresh read of the database.
            _cacheLock.EnterWriteLock();
            try
            {
                string itemIds = string.Join(",", CacheItemBase.FlattenChildren(item).Cast<CacheItemBase>().Select(cib => cib.ItemId.ToString()));

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand())
                        {
                            cmd.Connection = conn;

                            cmd.CommandType = CommandType.Text;
                            // For example, with ids 10,11 and item 10, the text is: delete from
                            // ItemTree_tbl where parentItemId in (10,11) or childItemId = 10;
                            cmd.CommandText =
                                string.Format(@"delete from {0} where {1} in ({2}) or {3} = {4};",
                                              Schema.ItemTree_tbl.Name,
                                              Schema.ItemTree_tbl.Columns.ParentItemId,
                                              itemIds,
                                              Schema.ItemTree_tbl.Columns.ChildItemId,
                                              item.ItemId);
                            cmd.ExecuteNonQuery();

                            cmd.CommandText =
                                string.Format(@"delete from {0} where {1} in ({2});",
                                              Schema.ItemBinaryField_tbl.Name,
                                              Schema.ItemBinaryField_tbl.Columns.ItemId,
                                              itemIds);
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = string.Format(@"delete from {0} where {1} in (select {1} from {2} where {3} in ({4}));",
                                                Schema.Search_Field_QGram_tbl.Name,
                                                Schema.Search_Field_QGram_tbl.Columns.ItemFieldId,
                                                Schema.ItemField_tbl.Name,
                                                Schema.ItemField_tbl.Columns.ItemId,
                                                itemIds);
                            cmd.ExecuteNonQuery();

                            cmd.CommandText =
                                string.Format(@"delete from {0} where {1} in ({2});",
                                              Schema.ItemField_tbl.Name,
                                              Schema.ItemField_tbl.Columns.ItemId,
                                              itemIds);
                            cmd.ExecuteNonQuery();

                            cmd.CommandText =
                                string.Format(@"delete from {0} where {1} in ({2});",
                                              Schema.Item_tbl.Name,
                                              Schema.Item_tbl.Columns.ItemId,
                                              itemIds);
                            cmd.ExecuteNonQuery();

                            tran.Commit();
                        }
                    }
                }

                return true;
            }
            finally
            {
                _cacheLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Collects every item and its descendants from all the given roots into one id list, then
        /// deletes them in the same order as Remove. Tree rows are removed whether the item is
        /// their parent or their child.
        /// </summary>
        public virtual void RemoveMany(IEnumerable<CacheItemBase> items)
        {
            // Returns without touching the database on an empty sequence.
            if (!items.Any())
            {
                return;
            }

            // All trees are deleted under one write lock and in one transaction. Either every
            // listed tree is removed, or, if an exception occurs, the undisposed transaction rolls
            // back and none is.
            _cacheLock.EnterWriteLock();
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand())
                        {
                            cmd.Connection = conn;

                            cmd.CommandType = CommandType.Text;
                        
                            // Items are kept in the order FlattenChildren yields them. An item
                            // reachable from two roots appears twice, which only repeats its id in
                            // the IN lists.
                            LinkedList<CacheItemBase> itemList = new LinkedList<CacheItemBase>();
                            foreach (var item in items)
                            {
                                foreach (var cib in CacheItemBase.FlattenChildren(item))
                                {
                                    itemList.AddLast(cib);
                                }
                            }

                            string itemIds = string.Join(",", itemList.Select(cib => cib.ItemId.ToString()));

                            cmd.CommandText =
                                string.Format(@"delete from {0} where {1} in ({2}) or {3} in ({4});",
                                              Schema.ItemTree_tbl.Name,
                                              Schema.ItemTree_tbl.Columns.ParentItemId,
                                              itemIds,
                                              Schema.ItemTree_tbl.Columns.ChildItemId,
                                              itemIds);
                            cmd.ExecuteNonQuery();

                            cmd.CommandText =
                                string.Format(@"delete from {0} where {1} in ({2});",
                                              Schema.ItemBinaryField_tbl.Name,
                                              Schema.ItemBinaryField_tbl.Columns.ItemId,
                                              itemIds);
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = string.Format(@"delete from {0} where {1} in (select {1} from {2} where {3} in ({4}));",
                                                Schema.Search_Field_QGram_tbl.Name,
                                                Schema.Search_Field_QGram_tbl.Columns.ItemFieldId,
                                                Schema.ItemField_tbl.Name,
                                                Schema.ItemField_tbl.Columns.ItemId,
                                                itemIds);
                            cmd.ExecuteNonQuery();

                            cmd.CommandText =
                                string.Format(@"delete from {0} where {1} in ({2});",
                                              Schema.ItemField_tbl.Name,
                                              Schema.ItemField_tbl.Columns.ItemId,
                                              itemIds);
                            cmd.ExecuteNonQuery();

                            cmd.CommandText =
                                string.Format(@"delete from {0} where {1} in ({2});",
                                              Schema.Item_tbl.Name,
                                              Schema.Item_tbl.Columns.ItemId,
                                              itemIds);
                            cmd.ExecuteNonQuery();

                            tran.Commit();
                        }
                    }
                }
            }
            finally
            {
                _cacheLock.ExitWriteLock();
            }
        }

        #endregion

        #region Get

        /// <summary>
        /// The as cast gives null both when the item is missing and when it is not a T.
        /// </summary>
        public virtual T Get<T>(int itemId, bool includeBinaryFields = true, bool includeChildren = true) where T : CacheItemBase
        {
            return Get(itemId, includeBinaryFields, includeChildren) as T;
        }

        /// <summary>
        /// Loads one item with its subtree, fields and, optionally, binary content, all on one
        /// connection. The result is null when the item cannot be found through a tree row.
        /// </summary>
        public virtual CacheItemBase Get(int itemId, bool includeBinaryFields = true, bool includeChildren = true)
        {
            // Runs before the read lock is entered. Filling the type cache takes the write lock,
            // and that cannot be done while holding only a plain read lock.
            FillTypeCache();

            _cacheLock.EnterReadLock();

            try
            {
                // Keyed by item id. GetItemTreeInternal fills this with the root and its loaded
                // descendants, and the field loops below attach each row to the matching object by
                // key.
                Dictionary<int, CacheItemBase> results = new Dictionary<int, CacheItemBase>();

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;

                        // With isRoot true, the walk starts from the item's own row. With
                        // includeChildren false, only that row is loaded and no child query runs.
                        GetItemTreeInternal(cmd, itemId, results, true, includeChildren);

                        if (results.Count == 0)
                        {
                            return null;
                        }

                        // The ids come from the database as integers, so the IN list is a plain
                        // comma-separated run of numbers.
                        string itemIds = string.Join(",", results.Keys.Cast<int>().Select(i => i.ToString()));

                        // Every returned row's item id is in the IN list, so the results lookup
                        // used for ItemParent always finds its key.
                        cmd.CommandText = string.Format(@"select ift.* from {0} ift where ift.{1} in ({2});",
                            Schema.ItemField_tbl.Name,
                            Schema.ItemField_tbl.Columns.ItemId,
                            itemIds);
                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                Field itemField = ReflectionCache.GetNewObject<Field>();
                                itemField.CacheParent = this;
                                itemField.ItemParent = results[rdr.GetInt32(rdr.GetOrdinal(Schema.ItemField_tbl.Columns.ItemId))];
                                itemField.Populate(rdr);
                                results[itemField.ItemId].SetField(itemField);
                            }
                        }

                        // Both branches attach one BinaryField per row. They differ in the columns
                        // selected and in the Populate overload used.
                        if (includeBinaryFields)
                        {
                            cmd.CommandText = string.Format(@"select ibf.* from {0} ibf where ibf.{1} in ({2});",
                                Schema.ItemBinaryField_tbl.Name,
                                Schema.ItemBinaryField_tbl.Columns.ItemId,
                                itemIds);
                            using (SQLiteDataReader rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    BinaryField itemField = ReflectionCache.GetNewObject<BinaryField>();
                                    itemField.CacheParent = this;
                                    itemField.ItemParent = results[rdr.GetInt32(rdr.GetOrdinal(Schema.ItemBinaryField_tbl.Columns.ItemId))];
                                    // The true argument is passed here, where the query selects
                                    // every column, ibf.*, including contents.
                                    itemField.Populate(rdr, true);
                                    results[itemField.ItemId].SetField(itemField);
                                }
                            }
                        }
                        else
                        {
                            // Without content, only the id, item id and property name are read, so
                            // each binary field is known by name while its bytes are not loaded.
                            cmd.CommandText =
                                string.Format(@"select {2}, {1}, {3} from {0} ibf where ibf.{1} in ({4});",
                                              Schema.ItemBinaryField_tbl.Name,
                                              Schema.ItemBinaryField_tbl.Columns.ItemId,
                                              Schema.ItemBinaryField_tbl.Columns.ItemBinaryFieldId,
                                              Schema.ItemBinaryField_tbl.Columns.PropertyName,
                                              itemIds);
                            using (SQLiteDataReader rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    BinaryField binaryObject = ReflectionCache.GetNewObject<BinaryField>();
                                    binaryObject.CacheParent = this;
                                    binaryObject.ItemParent = results[rdr.GetInt32(rdr.GetOrdinal(Schema.ItemBinaryField_tbl.Columns.ItemId))];
                                    // The reader here has only three columns: the binary field id,
                                    // the item id and the property name. The one-argument Populate
                                    // is used with it.
                                    binaryObject.Populate(rdr);
                                    results[binaryObject.ItemId].SetField(binaryObject);
                                }
                            }
                        }
                    }
                }

                // The requested id is a key here, because the root call above added it before any
                // child.
                return results[itemId];
            }
            finally
            {
                _cacheLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Looks up type ids for the given types, collects matching item ids, then loads them
        /// through GetItemsById. An upgradeable lock is used because GetItemsById may need the
        /// write lock for its temporary table.
        /// </summary>
        public virtual IEnumerable<CacheItemBase> GetItemsByType(IEnumerable<Type> types, bool includeBinaryFields = true)
        {
            // The ids are collected and this connection is closed before GetItemsById opens its
            // own connection.
            LinkedList<int> itemIdsLocal = new LinkedList<int>();

            _cacheLock.EnterUpgradeableReadLock();

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;

                        // The command overload is used because this method already holds the
                        // upgradeable lock, from which FillTypeCache can enter the write lock.
                        FillTypeCache(cmd);
                        // Every type must already be in TypeCache, or the indexer fails before any
                        // query runs.
                        string typeIds = string.Join(",", types.Cast<Type>().Select(type => TypeCache[ReflectionCache.GetFullTypeName(type)]));

                        cmd.CommandType = CommandType.Text;
                        // For types that map to ids 2 and 5, the query reads: select itemId from
                        // Item_tbl i where typeId in (2,5).
                        cmd.CommandText = string.Format(@"
                    select itemId from {0} i where {1} in ({2});",
                            Schema.Item_tbl.Name,
                            Schema.Item_tbl.Columns.TypeId,
                            typeIds);

                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                itemIdsLocal.AddLast(rdr.GetInt32(0));
                            }
                        }
                    }
                }

                // This runs under the same upgradeable lock, and GetItemsById enters its own lock
                // recursively. includeChildren keeps its default of true, so the result can also
                // hold descendants of the matched items, whatever their type.
                return GetItemsById(itemIdsLocal, includeBinaryFields);
            }
            finally
            {
                _cacheLock.ExitUpgradeableReadLock();
            }
        }

        public virtual IEnumerable<T> GetItemsByType<T>(bool includeBinaryFields = true) where T : CacheItemBase
        {
            return GetItemsByType(new List<Type>() { typeof(T) }, includeBinaryFields).Cast<T>();
        }

        public virtual IEnumerable<T> GetItemsById<T>(IEnumerable<int> ids, bool includeBinaryFields = true, bool includeChildren = true)
        {
            // Cast<T> is lazy, so an element that is not a T throws only when the result is
            // enumerated.
            return GetItemsById(ids, includeBinaryFields, includeChildren).Cast<T>();
        }

        /// <summary>
        /// Loads items by id. A null or empty id list returns an empty list without opening a
        /// connection.
        /// </summary>
        public virtual IEnumerable<CacheItemBase> GetItemsById(IEnumerable<int> ids, bool includeBinaryFields = true, bool includeChildren = true)
        {
            if (ids == null)
            {
                return new List<CacheItemBase>();
            }

            // ids is enumerated here and again below, so it must yield the same values each time.
            // idCount includes duplicates; for example, {4, 4, 7} counts as 3.
            int idCount = ids.Count();
            // Above 100 ids, field lookups join against a temporary id table instead of using a
            // long IN list. That path creates and drops the table, so it needs an upgradeable lock
            // that can be raised to a write lock. At 100 or fewer ids, a plain read lock is
            // enough.
            int idCountThreshold = 100;
            if (idCount == 0)
            {
                return new List<CacheItemBase>();
            }

            // TypeCache is filled before any lock is entered, as in Get, because filling it may
            // need the write lock.
            FillTypeCache();

            if (idCount > idCountThreshold)
            {
                // Only one thread can hold the upgradeable lock at a time. Requests above the
                // threshold therefore run one after another, while requests of 100 or fewer share
                // the read lock.
                _cacheLock.EnterUpgradeableReadLock();
            }
            else
            {
                _cacheLock.EnterReadLock();
            }

            try
            {
                Dictionary<int, CacheItemBase> results = new Dictionary<int, CacheItemBase>();
                // This text is used only by the no-children query below; it is rebuilt from
                // results.Keys after loading.
                string itemIds = string.Join(",", ids);

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;

                        if (includeChildren)
                        {
                            // With children included, each id is loaded as a root with its
                            // subtree, so the results can hold more items than were requested.
                            foreach (int id in ids)
                            {
                                // Each root walk reuses the same command. An id whose item was
                                // already loaded as part of another tree is not added to results a
                                // second time.
                                GetItemTreeInternal(cmd, id, results, true, includeChildren);
                            }
                        }
                        else
                        {
                            cmd.CommandType = CommandType.Text;
                            // The constant 0 stands in for the parent id column, so the item row
                            // can be populated without a tree join.
                            cmd.CommandText = string.Format(@"
                                            select
                                                0 as {2}
                                                , i.* 
                                            from 
                                                {0} i
                                            where i.{1} in ({3})",
                             Schema.Item_tbl.Name,
                             Schema.Item_tbl.Columns.ItemId,
                             Schema.ItemTree_tbl.Columns.ParentItemId,
                             itemIds);
                            // Unlike the tree path, this query needs no ItemTree row, so an item
                            // without one is still returned here.
                            using (SQLiteDataReader rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    // TypeCache turns the row's type id into a type name.
                                    // ReflectionCache builds an empty item of that type, and
                                    // Populate fills it from the row.
                                    CacheItemBase cib = ReflectionCache.GetNewObject(TypeCache[rdr.GetInt16(rdr.GetOrdinal(Schema.Item_tbl.Columns.TypeId))]) as CacheItemBase;
                                    cib.Populate(rdr);

                                    // Duplicate ids in the input produce duplicate rows; only the
                                    // first is kept.
                                    if (!results.ContainsKey(cib.ItemId))
                                    {
                                        results.Add(cib.ItemId, cib);
                                    }
                                }
                            }
                        }

                        if (results.Count == 0)
                        {
                            // Returning here skips the temporary table and field queries when none
                            // of the ids were found.
                            return new List<CacheItemBase>();
                        }

                        string itemIdTable = string.Empty;

                        // From here on, the id list covers every loaded item, children included,
                        // so fields are loaded for all of them.
                        itemIds = string.Join(",", results.Keys);

                        if (idCount > idCountThreshold)
                        {
                            // A random table name lets concurrent requests each use their own
                            // table.
                            itemIdTable = string.Format("IdRequest{0}_tbl", Guid.NewGuid().ToString("N"));

                            // The write lock is entered from the upgradeable lock taken at the
                            // top. Creating, filling and indexing the table all happen under it.
                            _cacheLock.EnterWriteLock();
                            try
                            {
                                // The single column reuses the itemId name, so the joins below can
                                // compare i.itemId with the itemId column of both the field table
                                // and the binary table.
                                cmd.CommandText = string.Format(@"create table {0} ({1} int);",
                                    itemIdTable,
                                    Schema.ItemField_tbl.Columns.ItemId);
                                cmd.ExecuteNonQuery();

                                cmd.CommandText = string.Format(@"SELECT * FROM {0}",
                                    itemIdTable);
                                cmd.CommandType = CommandType.Text;
                                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                                using (SQLiteCommandBuilder bld = new SQLiteCommandBuilder(da))
                                using (DataSet ds = new DataSet())
                                {
                                    // As in AddTypes, Fill reads the new, still empty table only
                                    // to get its column for the rows added below.
                                    da.Fill(ds);
                                    // The table is filled from results.Keys, not from ids, so it
                                    // also covers children loaded with their roots.
                                    foreach (int id in results.Keys)
                                    {
                                        DataRow row = ds.Tables[0].NewRow();
                                        row[Schema.ItemField_tbl.Columns.ItemId] = id;
                                        ds.Tables[0].Rows.Add(row);
                                    }

                                    bld.GetInsertCommand();
                                    da.Update(ds);
                                }

                                cmd.CommandType = CommandType.Text;
                                // The index is created after the rows are inserted, so it is built
                                // once over the finished table.
                                cmd.CommandText = string.Format(@"create index IX_{0}_{1} on {0}({1})",
                                    itemIdTable,
                                    Schema.ItemField_tbl.Columns.ItemId);
                                cmd.ExecuteNonQuery();
                            }
                            finally
                            {
                                _cacheLock.ExitWriteLock();
                            }


                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = string.Format(@"select ift.* from {0} ift inner join {2} i on i.{1} = ift.{1};",
                                Schema.ItemField_tbl.Name,
                                Schema.ItemField_tbl.Columns.ItemId,
                                itemIdTable);
                        }
                        else
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = 
                                string.Format(@"select ift.* from {0} ift where ift.{1} in ({2})",
                                    Schema.ItemField_tbl.Name,
                                    Schema.ItemField_tbl.Columns.ItemId,
                                    itemIds);
                        }
                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                Field itemField = ReflectionCache.GetNewObject<Field>();
                                itemField.CacheParent = this;
                                itemField.ItemParent = results[rdr.GetInt32(rdr.GetOrdinal(Schema.ItemField_tbl.Columns.ItemId))];
                                itemField.Populate(rdr);
                                results[itemField.ItemId].SetField(itemField);
                            }
                        }

                        // Binary rows are queried only when at least one loaded item is flagged as
                        // having binary fields.
                        if (results.Any(kvp => kvp.Value.HasBinaryFields))
                        {
                            if (includeBinaryFields)
                            {
                                // The test uses idCount, the number of ids requested, not
                                // results.Count. The temporary table therefore exists exactly when
                                // it was created above.
                                if (idCount > idCountThreshold)
                                {
                                    cmd.CommandText =
                                        string.Format(@"select ibf.* from {0} ibf inner join {2} i on i.{1} = ibf.{1};",
                                            Schema.ItemBinaryField_tbl.Name,
                                            Schema.ItemBinaryField_tbl.Columns.ItemId,
                                            itemIdTable);
                                }
                                else
                                {
                                    cmd.CommandText =
                                        string.Format(@"select ibf.* from {0} ibf where ibf.{1} in ({2});",
                                            Schema.ItemBinaryField_tbl.Name,
                                            Schema.ItemBinaryField_tbl.Columns.ItemId,
                                            itemIds);
                                }

                                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                                {
                                    while (rdr.Read())
                                    {
                                        BinaryField binaryObject = ReflectionCache.GetNewObject<BinaryField>();
                                        binaryObject.CacheParent = this;
                                        binaryObject.ItemParent = results[rdr.GetInt32(rdr.GetOrdinal(Schema.ItemBinaryField_tbl.Columns.ItemId))];
                                        binaryObject.Populate(rdr, true);
                                        results[binaryObject.ItemId].SetField(binaryObject);
                                    }
                                }
                            }
                            else
                            {
                                if (idCount > idCountThreshold)
                                {
                                    cmd.CommandText =
                                        string.Format(@"select {2}, ibf.{1}, {3} from {0} ibf inner join {4} i on i.{1} = ibf.{1};",
                                        Schema.ItemBinaryField_tbl.Name,
                                        Schema.ItemBinaryField_tbl.Columns.ItemId,
                                        Schema.ItemBinaryField_tbl.Columns.ItemBinaryFieldId,
                                        Schema.ItemBinaryField_tbl.Columns.PropertyName,
                                        itemIdTable);
                                }
                                else
                                {
                                    cmd.CommandText =
                                        string.Format(@"select {2}, ibf.{1}, {3} from {0} ibf where ibf.{1} in ({4});",
                                                      Schema.ItemBinaryField_tbl.Name,
                                                      Schema.ItemBinaryField_tbl.Columns.ItemId,
                                                      Schema.ItemBinaryField_tbl.Columns.ItemBinaryFieldId,
                                                      Schema.ItemBinaryField_tbl.Columns.PropertyName,
                                                      itemIds);
                                }

                                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                                {
                                    while (rdr.Read())
                                    {
                                        BinaryField binaryObject = ReflectionCache.GetNewObject<BinaryField>();
                                        binaryObject.CacheParent = this;
                                        binaryObject.ItemParent = results[rdr.GetInt32(rdr.GetOrdinal(Schema.ItemBinaryField_tbl.Columns.ItemId))];
                                        binaryObject.Populate(rdr);
                                        results[binaryObject.ItemId].SetField(binaryObject);
                                    }
                                }
                            }
                        }

                        // The temporary table is dropped on the same connection before returning.
                        if (idCount > idCountThreshold)
                        {
                            // The write lock is entered again from the upgradeable lock, which is
                            // still held, so the temporary table can be dropped.
                            _cacheLock.EnterWriteLock();
                            try
                            {
                                cmd.CommandType = CommandType.Text;
                                cmd.CommandText = 
                                    string.Format("drop table {0}", itemIdTable);
                                cmd.ExecuteNonQuery();
                            }
                            finally
                            {
                                _cacheLock.ExitWriteLock();
                            }
                        }
                    }
                }
                // The order of the returned items follows the dictionary, not the order of the
                // requested ids.
                return results.Values;
            }
            finally
            {
                // The exit must match the entry above, so it tests the same idCount against the
                // same threshold.
                if (idCount > idCountThreshold)
                {
                    _cacheLock.ExitUpgradeableReadLock();
                }
                else
                {
                    _cacheLock.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Loads every item through the same tree walk used by Get, then loads fields through a
        /// temporary id table. An upgradeable lock lets the method create and drop that table.
        /// </summary>
        public virtual IEnumerable<CacheItemBase> GetAll(bool includeBinaryFields = true)
        {
            FillTypeCache();

            _cacheLock.EnterUpgradeableReadLock();
            try
            {
                Dictionary<int, CacheItemBase> results = new Dictionary<int, CacheItemBase>();
                LinkedList<int> localIdList = new LinkedList<int>();

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        Stopwatch sw = new Stopwatch();
                        sw.Start();

                        cmd.Connection = conn;

                        cmd.CommandType = CommandType.Text;
                        // Every stored id is read first, and each one becomes a root for the walk
                        // below.
                        cmd.CommandText = string.Format(@"
                    select {1} from {0} i;",
                                            Schema.Item_tbl.Name,
                                            Schema.Item_tbl.Columns.ItemId);
                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                localIdList.AddLast(rdr.GetInt32(0));
                            }
                        }

                        // Every id is walked as a root. Items already added as someone's child are
                        // skipped inside the walk by the ContainsKey checks.
                        foreach (var itemId in localIdList)
                        {
                            // An item with no ItemTree row naming it as the child yields no row
                            // from the root query, so GetAll leaves it out.
                            GetItemTreeInternal(cmd, itemId, results, true, true);
                        }

                        // With an empty Item_tbl, or when no item is reachable through a tree row,
                        // this returns before any temporary table is created.
                        if (results.Count == 0)
                        {
                            return new List<CacheItemBase>();
                        }
                        sw.Stop();

                        string itemIdTable = string.Format("IdRequest{0}_tbl", Guid.NewGuid().ToString("N"));

                        // Unlike GetItemsById, GetAll uses the temporary id table whatever the
                        // item count, even for a single item.
                        _cacheLock.EnterWriteLock();
                        try
                        {
                            cmd.CommandText = string.Format(@"create table {0} ({1} int);",
                                itemIdTable,
                                Schema.ItemField_tbl.Columns.ItemId);
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = string.Format(@"SELECT * FROM {0}",
                                itemIdTable);
                            cmd.CommandType = CommandType.Text;
                            using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                            using (SQLiteCommandBuilder bld = new SQLiteCommandBuilder(da))
                            using (DataSet ds = new DataSet())
                            {
                                da.Fill(ds);
                                // The table is filled from results.Keys, which already include
                                // every child found by the walk.
                                foreach (int id in results.Keys)
                                {
                                    DataRow row = ds.Tables[0].NewRow();
                                    row[Schema.ItemField_tbl.Columns.ItemId] = id;
                                    ds.Tables[0].Rows.Add(row);
                                }

                                bld.GetInsertCommand();
                                da.Update(ds);
                            }

                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = string.Format(@"create index IX_{0}_{1} on {0}({1})",
                                itemIdTable,
                                Schema.ItemField_tbl.Columns.ItemId);
                            cmd.ExecuteNonQuery();
                        }
                        finally
                        {
                            _cacheLock.ExitWriteLock();
                        }

                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = string.Format(@"select ift.* from {0} ift inner join {2} i on i.{1} = ift.{1};",
                            Schema.ItemField_tbl.Name,
                            Schema.ItemField_tbl.Columns.ItemId,
                            itemIdTable);
                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                Field itemField = ReflectionCache.GetNewObject<Field>();
                                itemField.CacheParent = this;
                                itemField.ItemParent = results[rdr.GetInt32(rdr.GetOrdinal(Schema.ItemField_tbl.Columns.ItemId))];
                                itemField.Populate(rdr);
                                results[itemField.ItemId].SetField(itemField);
                            }
                        }

                        if (includeBinaryFields)
                        {
                            cmd.CommandText = string.Format(@"select ibf.* from {0} ibf inner join {2} i on i.{1} = ibf.{1};",
                                Schema.ItemBinaryField_tbl.Name,
                                Schema.ItemBinaryField_tbl.Columns.ItemId,
                                itemIdTable);

                            using (SQLiteDataReader rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    BinaryField binaryObject = ReflectionCache.GetNewObject<BinaryField>();
                                    binaryObject.CacheParent = this;
                                    binaryObject.ItemParent = results[rdr.GetInt32(rdr.GetOrdinal(Schema.ItemBinaryField_tbl.Columns.ItemId))];
                                    binaryObject.Populate(rdr, true);
                                    results[binaryObject.ItemId].SetField(binaryObject);
                                }
                            }
                        }
                        else
                        {
                            cmd.CommandText = string.Format(@"select {2}, ibf.{1}, {3} from {0} ibf inner join {4} i on i.{1} = ibf.{1};",
                                Schema.ItemBinaryField_tbl.Name,
                                Schema.ItemBinaryField_tbl.Columns.ItemId,
                                Schema.ItemBinaryField_tbl.Columns.ItemBinaryFieldId,
                                Schema.ItemBinaryField_tbl.Columns.PropertyName,
                                itemIdTable);

                            using (SQLiteDataReader rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    BinaryField binaryObject = ReflectionCache.GetNewObject<BinaryField>();
                                    binaryObject.CacheParent = this;
                                    binaryObject.ItemParent = results[rdr.GetInt32(rdr.GetOrdinal(Schema.ItemBinaryField_tbl.Columns.ItemId))];
                                    binaryObject.Populate(rdr, false);
                                    results[binaryObject.ItemId].SetField(binaryObject);
                                }
                            }
                        }

                        // The table is dropped on the same connection before it closes. By this
                        // point the results have been fully built.
                        _cacheLock.EnterWriteLock();
                        try
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = 
                                string.Format("drop table {0}", itemIdTable);
                            cmd.ExecuteNonQuery();
                        }
                        finally
                        {
                            _cacheLock.ExitWriteLock();
                        }
                    }
                }

                return results.Values;
            }
            finally
            {
                _cacheLock.ExitUpgradeableReadLock();
            }
        }

        /// <summary>
        /// Gets the id at a zero-based position in ascending id order. It takes the first index + 1
        /// ids, then the largest of those. For example, with ids 5, 7, 9 and 12, index 2 gives 9.
        /// An index past the end gives the last id, and an empty table gives 0.
        /// </summary>
        protected virtual int GetNthItemId(int index)
        {
            _cacheLock.EnterReadLock();
            try
            {
                int itemId = 0;

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        Stopwatch sw = new Stopwatch();
                        sw.Start();

                        cmd.Connection = conn;

                        cmd.CommandType = CommandType.Text;
                        // An index of -1 gives limit (0), so no row is returned and the id stays
                        // 0. SQLite treats a more negative limit as no limit, which yields the
                        // largest id.
                        cmd.CommandText = string.Format(@"
                    select itemId from
                    (
                        select itemId from {0} i order by itemId asc limit ({1})
                    ) a
                    order by a.itemId desc limit (1);",
                                                        Schema.Item_tbl.Name,
                                                        index + 1);
                        var result = cmd.ExecuteScalar();
                        if (result != null)
                        {
                            itemId = (int)result;
                        }
                    }
                }

                return itemId;
            }
            finally
            {
                _cacheLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Gets the item with the highest id. On an empty table the id stays 0 and Get(0) is
        /// returned.
        /// </summary>
        public CacheItemBase Last()
        {
            int itemId = 0;

            _cacheLock.EnterReadLock();
            try
            {

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        Stopwatch sw = new Stopwatch();
                        sw.Start();

                        cmd.Connection = conn;

                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = string.Format(@"
                    select itemId from {0}
                    order by itemId desc limit (1);",
                                                        Schema.Item_tbl.Name);
                        var result = cmd.ExecuteScalar();
                        if (result != null)
                        {
                            itemId = (int)result;
                        }
                    }
                }
            }
            finally
            {
                _cacheLock.ExitReadLock();
            }

            // Get runs after the read lock is released, because Get may need the write lock to
            // fill TypeCache. On an empty table Get(0) finds no row and returns null.
            return Get(itemId);
        }

        #endregion

        #region Search / Query

        /// <summary>
        /// Fuzzy search by q-grams. The search grams are written to a temporary table, joined
        /// against the stored grams, scored, and the matching items are returned ordered by score,
        /// highest first.
        /// </summary>
        public virtual IEnumerable<T> SearchItems<T>(string searchText, int maxResults = 0, IEnumerable<Type> itemTypes = null, bool includeBinaryFields = false) where T : CacheItemBase
        {
            // Only one thread can hold the upgradeable lock, so searches, like Add, run one at a
            // time, while Get and QueryItems can run alongside them.
            _cacheLock.EnterUpgradeableReadLock();
            try
            {
                // The search text is split the same way stored fields were split at insert, so
                // gram lengths and counts are comparable.
                var searchTermQGram = new GramUtil(searchText);
                // Keyed by item id. The query returns one row per field, and this map merges those
                // rows into one item each.
                Dictionary<int, T> itemLookup = new Dictionary<int, T>();

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;

                        // TypeCache is loaded before the query, because each result row is turned
                        // into an item through its type id.
                        FillTypeCache(cmd);

                        // The grams are enumerated twice: once to fill the table and once to sum
                        // their counts for the score.
                        IEnumerable<QGram> grams = searchTermQGram.GetGrams();
                        cmd.CommandType = CommandType.Text;
                        // The GUID in the name gives each search its own table, so grams from
                        // another search cannot mix in.
                        string tableName = string.Format("SearchResults{0}_tbl", Guid.NewGuid().ToString("N"));
                        // The gram column is sized to QLength to match the stored grams.
                        cmd.CommandText = string.Format(@"create table {0} ({1} nvarchar({2}), {3} int);",
                            tableName,
                            Schema.Search_Field_QGram_tbl.Columns.Gram,
                            searchTermQGram.QLength,
                            Schema.Search_Field_QGram_tbl.Columns.Count);

                        // Creating, filling and dropping the per-search table are schema changes,
                        // so each runs under the write lock, raised from the upgradeable read lock
                        // held by the method.
                        try
                        {
                            _cacheLock.EnterWriteLock();
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = string.Format(@"SELECT * FROM {0}",
                                tableName);
                            cmd.CommandType = CommandType.Text;
                            using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                            using (SQLiteCommandBuilder bld = new SQLiteCommandBuilder(da))
                            using (DataSet ds = new DataSet())
                            {
                                da.Fill(ds);
                                foreach (QGram gram in grams)
                                {
                                    DataRow row = ds.Tables[0].NewRow();
                                    // Each QGram becomes one row holding its gram text and its
                                    // count.
                                    row[Schema.Search_Field_QGram_tbl.Columns.Gram] = gram.Gram;
                                    row[Schema.Search_Field_QGram_tbl.Columns.Count] = gram.Count;
                                    ds.Tables[0].Rows.Add(row);
                                }

                                bld.GetInsertCommand();
                                da.Update(ds);
                            }
                        }
                        finally
                        {
                            _cacheLock.ExitWriteLock();
                        }

                        cmd.CommandType = CommandType.Text;
                        // Fuzzy-search scoring. Each item field scores ((shared /
                        // (propertyValueLength + QLength - 1)) * (shared / totalSearchGrams)) *
                        // relativeWeight. "shared" is the sum, over each gram the field and the
                        // search text have in common, of the smaller of the two counts. For
                        // example, with QLength 3, a field of length 10, 6 search grams and 4
                        // shared, the score is (4 / 12) * (4 / 6), about 0.222, times the weight.
                        // The HAVING clause drops any field with fewer than 3 shared grams. An
                        // item's score is the best score among its fields. The limit applies to
                        // items, before the join to all their fields.
                        cmd.CommandText = string.Format(@"
select 
    i.{11}
    , i.{17}
    , pcr.{16}
    , i.{13}
    , itf2.* 
    , sub3.ratio
from 
( 
    select
        sub2.{3} 
        , max(ratio) as ratio
	FROM 
	(
		SELECT
			qn.{3}
			, sub.{4}
			,	((sub.{6} * 1.0 / (qn.{5} + {0})) * (sub.{6} * 1.0 / {1})) * qn.relativeWeight AS ratio
		FROM
		(
			select
				g.{4}
				,	SUM( CASE WHEN g.{6} > q.{6} THEN q.{6} ELSE g.{6} END ) AS {6} 
			FROM 
				{2} q
				INNER JOIN {7} g ON g.{10} = q.{10}
			GROUP BY g.{4}
			HAVING SUM ( CASE WHEN g.{6} > q.{6} THEN q.{6} ELSE g.{6} END ) >= 3
		) sub
		INNER JOIN {8} qn ON qn.{4} = sub.{4}
	) sub2
	group by {3}
    order by ratio desc
    limit ({12})
) sub3
inner join {8} itf2 on itf2.{3} = sub3.{3}
inner join {9} i on i.{3} = sub3.{3}
inner join {14} pcr on i.{3} = pcr.{15}",
                            searchTermQGram.QLength - 1,
                            grams.Sum(gr => gr.Count),
                            tableName,
                            Schema.ItemField_tbl.Columns.ItemId,
                            Schema.ItemField_tbl.Columns.ItemFieldId,
                            Schema.ItemField_tbl.Columns.PropertyValueLength,
                            Schema.Search_Field_QGram_tbl.Columns.Count,
                            Schema.Search_Field_QGram_tbl.Name,
                            Schema.ItemField_tbl.Name,
                            Schema.Item_tbl.Name,
                            Schema.Search_Field_QGram_tbl.Columns.Gram,
                            Schema.Item_tbl.Columns.TypeId,
                            (maxResults == 0 ? 3000 : maxResults),
                            Schema.Item_tbl.Columns.HasSubItems,
                            Schema.ItemTree_tbl.Name,
                            Schema.ItemTree_tbl.Columns.ChildItemId,
                            Schema.ItemTree_tbl.Columns.ParentItemId,
                            Schema.Item_tbl.Columns.HasBinaryFields);

                        if (itemTypes != null)
                        {
                            // The limit inside sub3 has already been applied when this condition
                            // is checked, so the type filter narrows the set of top-scoring items
                            // rather than choosing among all matches.
                            string itemTypeIds = string.Join(",", itemTypes.Cast<Type>().Select(type => TypeCache[ReflectionCache.GetFullTypeName(type)].ToString()).ToArray());
                            // This text is appended after the last join, so the type filter
                            // becomes part of the ItemTree join condition rather than a separate
                            // where clause. Type ids come from TypeCache, so every requested type
                            // must already be registered or the indexer lookup fails.
                            cmd.CommandText += string.Format(" and i.{0} in ({1})", Schema.Item_tbl.Columns.TypeId, itemTypeIds);
                        }

                        // Each row carries the item's typeId, hasBinaryFields, parentItemId and
                        // hasSubItems, next to one full field row and the item's ratio. Both
                        // item.Populate and field.Populate read from that same row.
                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                // Items that no ItemTree row names as the child never reach this
                                // loop, because of the final inner join. The rows come back in no
                                // set order.
                                int itemId = rdr.GetInt32(rdr.GetOrdinal(Schema.ItemField_tbl.Columns.ItemId));
                                // The query returns one row per field of each matching item, so an
                                // item is created on its first row and only gains fields on later
                                // rows.
                                if (!itemLookup.ContainsKey(itemId))
                                {
                                    // The (T) cast throws InvalidCastException for a matched item
                                    // whose stored type is not a T. Passing itemTypes that fit T
                                    // keeps such rows out.
                                    T item = (T)ReflectionCache.GetNewObject(TypeCache[rdr.GetInt16(rdr.GetOrdinal(Schema.Item_tbl.Columns.TypeId))]);
                                    item.CacheParent = this;
                                    item.Populate(rdr);
                                    // The ratio is parsed through its string form, so any numeric
                                    // type the reader returns converts to double.
                                    item.HitRatio = double.Parse(rdr.GetValue(rdr.GetOrdinal("ratio")).ToString());
                                    itemLookup.Add(itemId, item);
                                }

                                Field itemField = ReflectionCache.GetNewObject<Field>();
                                itemField.CacheParent = this;
                                itemField.ItemParent = itemLookup[itemId];
                                itemField.Populate(rdr);
                                itemLookup[itemId].SetField(itemField);
                            }
                        }

                        string itemIds = string.Join(",", itemLookup.Keys.Cast<int>().Select(g => g.ToString()));
                        // With no hits the id list is empty, and the binary-field queries are
                        // skipped.
                        if (itemIds.Length > 0)
                        {
                            if (includeBinaryFields)
                            {
                                cmd.CommandText = string.Format(@"select ibf.* from {0} ibf where ibf.{1} in ({2});",
                                    Schema.ItemBinaryField_tbl.Name,
                                    Schema.ItemBinaryField_tbl.Columns.ItemId,
                                    itemIds);
                                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                                {
                                    while (rdr.Read())
                                    {
                                        BinaryField binaryObject = ReflectionCache.GetNewObject<BinaryField>();
                                        binaryObject.CacheParent = this;
                                        binaryObject.ItemParent = itemLookup[rdr.GetInt32(rdr.GetOrdinal(Schema.ItemBinaryField_tbl.Columns.ItemId))];
                                        binaryObject.Populate(rdr, true);
                                        itemLookup[binaryObject.ItemId].SetField(binaryObject);
                                    }
                                }
                            }
                            else
                            {
                                cmd.CommandText =
                                    string.Format(@"select {2}, {1}, {3} from {0} ibf where ibf.{1} in ({4})",
                                        Schema.ItemBinaryField_tbl.Name,
                                        Schema.ItemBinaryField_tbl.Columns.ItemId,
                                        Schema.ItemBinaryField_tbl.Columns.ItemBinaryFieldId,
                                        Schema.ItemBinaryField_tbl.Columns.PropertyName,
                                        itemIds);
                                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                                {
                                    while (rdr.Read())
                                    {
                                        BinaryField binaryObject = ReflectionCache.GetNewObject<BinaryField>();
                                        binaryObject.CacheParent = this;
                                        binaryObject.ItemParent = itemLookup[rdr.GetInt32(rdr.GetOrdinal(Schema.ItemBinaryField_tbl.Columns.ItemId))];
                                        binaryObject.Populate(rdr);
                                        itemLookup[binaryObject.ItemId].SetField(binaryObject);
                                    }
                                }
                            }
                        }

                        // The search table is dropped before the connection closes, after the last
                        // query that reads from it has run.
                        try
                        {
                            _cacheLock.EnterWriteLock();
                            cmd.CommandText = string.Format("drop table {0};", tableName);
                            cmd.ExecuteNonQuery();
                        }
                        finally
                        {
                            _cacheLock.ExitWriteLock();
                        }
                    }
                }

                // maxResults of 0 means up to 3000 items, a limit set in the SQL above.
                return itemLookup.Values.OrderByDescending(cib => cib.HitRatio);
            }
            finally
            {
                _cacheLock.ExitUpgradeableReadLock();
            }
        }

        /// <summary>
        /// Queries an item or items by field values.  By defaults, item results of 3000 or less are returned.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query"></param>
        /// <param name="maxResults"></param>
        /// <param name="itemTypes"></param>
        /// <param name="includeBinaryFields"></param>
        /// <param name="strict"></param>
        /// <param name="propertyNames"></param>
        /// <returns>Item results of 3000 or less</returns>
        public virtual IEnumerable<T> QueryItems<T>(string query, int maxResults = 0, IEnumerable<Type> itemTypes = null, bool includeBinaryFields = false, bool strict = true, IEnumerable<string> propertyNames = null) where T : CacheItemBase
        {
            // Strict matching means no wildcards on either side, so the field value must equal the
            // query under LIKE rules.
            return QueryItems<T>(query, maxResults, itemTypes, includeBinaryFields, !strict, !strict, propertyNames);
        }

        /// <summary>
        /// Finds items with a field whose string value matches the query by LIKE. Only the item ids
        /// are limited, to maxResults or 3000 when it is 0; every field of those items is then
        /// loaded. Items with no ItemTree row naming them as child are not returned, because of the
        /// inner join.
        /// </summary>
        public virtual IEnumerable<T> QueryItems<T>(string query, int maxResults = 0, IEnumerable<Type> itemTypes = null, bool includeBinaryFields = false, bool wildcardPrefix = true, bool wildcardSuffix = true, IEnumerable<string> propertyNames = null) where T : CacheItemBase
        {
            // A blank or whitespace-only query returns an empty list without touching the
            // database.
            if (string.IsNullOrWhiteSpace(query))
            {
                return new List<T>();
            }

            // As in Get, TypeCache is filled before the read lock is entered, because filling it
            // may need the write lock.
            FillTypeCache();
            // A plain read lock is enough because this method creates no tables, so several
            // queries can run together.
            _cacheLock.EnterReadLock();
            try
            {
                Dictionary<int, T> itemLookup = new Dictionary<int, T>();

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;

                        cmd.CommandType = CommandType.Text;

                        // The wildcards wrap the query as given. For example, "abc" with both
                        // flags becomes "%abc%", and any % or _ already in the query keeps its
                        // LIKE meaning.
                        if (wildcardPrefix)
                        {
                            query = string.Format("%{0}", query);
                        }

                        if (wildcardSuffix)
                        {
                            query = string.Format("{0}%", query);
                        }

                        // The search text is bound as a parameter, not written into the SQL text.
                        cmd.Parameters.Add(new SQLiteParameter("@query", query));

                        string innerSql = string.Empty;

                        string subSelect = string.Empty;
                        if (maxResults == 0)
                        {
                            subSelect = "select \n";
                        }
                        else
                        {
                            subSelect = "select \n";
                        }

                        // The inner select lists only item ids. The outer query joins back to
                        // fetch every field of each chosen item, not only the fields that matched.
                        subSelect += string.Format(@"
                            itf.{0}
                        from
                            {1} itf
                        ", Schema.ItemField_tbl.Columns.ItemId, Schema.ItemField_tbl.Name);

                        // The Item_tbl join is added only when filtering by type, because only
                        // then is typeId needed in the inner select.
                        if (itemTypes != null)
                        {
                            subSelect += string.Format(@"
                            inner join {0} i on itf.{1} = i.{1}", Schema.Item_tbl.Name, Schema.Item_tbl.Columns.ItemId);
                        }

                        // SQLite's LIKE ignores case for ASCII letters by default, so a strict
                        // query for abc also matches ABC.
                        subSelect += string.Format(@"
                        where
                            itf.{0} like @query", Schema.ItemField_tbl.Columns.PropertyValueAsString);

                        // Each property name gets its own numbered parameter, @propertyName0,
                        // @propertyName1 and so on, to restrict which fields are matched.
                        if (propertyNames != null)
                        {
                            List<string> propertyNameParams = new List<string>();
                            foreach (string propertyName in propertyNames)
                            {
                                string paramName = "@propertyName" + propertyNameParams.Count;
                                cmd.Parameters.Add(new SQLiteParameter(paramName, propertyName));
                                propertyNameParams.Add(paramName);
                            }

                            string propertyNamesText = string.Join(",", propertyNameParams);

                            // For two names, the clause reads: and itf.propertyName in
                            // (@propertyName0,@propertyName1).
                            subSelect += string.Format(@"
                            and itf.{0} in ({1})", Schema.ItemField_tbl.Columns.PropertyName, propertyNamesText);
                        }

                        if (itemTypes != null)
                        {
                            // Type ids from TypeCache are written into the SQL as numbers. A type
                            // that was never registered makes the TypeCache lookup fail before the
                            // query runs.
                            string itemTypeIds = string.Join(",", itemTypes.Cast<Type>().Select(type => TypeCache[ReflectionCache.GetFullTypeName(type)].ToString()));

                            subSelect += string.Format(@"
                            and i.{1} in ({0})", itemTypeIds, Schema.Item_tbl.Columns.TypeId);
                        }

                        // Grouping by item id gives one row per item, however many of its fields
                        // match, so the limit counts items.
                        subSelect += string.Format(@"
                        group by itf.{0}", Schema.ItemField_tbl.Columns.ItemId);

                        // With maxResults 0 the limit is 3000; any other value, such as 50, is
                        // used as given.
                        subSelect += string.Format(@"
                        limit ({0})", maxResults == 0 ? 3000 : maxResults);

                        // pcr.* brings the ItemTree row that names the item as the child. Each row
                        // therefore also carries that link's parent id and property name, next to
                        // the item and field columns.
                        innerSql += string.Format(@"
                        select
                        i.{4}, i.{5}, i.{9}, itf.*, pcr.*
                        from
                        (
                            {10}
                        ) a
                        inner join {2} i on a.{3} = i.{3}
                        inner join {0} itf on itf.{3} = i.{3}
                        inner join {7} pcr on pcr.{8} = i.{3}",
                            Schema.ItemField_tbl.Name,
                            Schema.ItemField_tbl.Columns.PropertyValueAsString,
                            Schema.Item_tbl.Name,
                            Schema.Item_tbl.Columns.ItemId,
                            Schema.Item_tbl.Columns.TypeId,
                            Schema.Item_tbl.Columns.HasSubItems,
                            Schema.ItemField_tbl.Columns.PropertyName,
                            Schema.ItemTree_tbl.Name,
                            Schema.ItemTree_tbl.Columns.ChildItemId,
                            Schema.Item_tbl.Columns.HasBinaryFields,
                            subSelect);

                        cmd.CommandText = innerSql;
                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                int itemId = rdr.GetInt32(rdr.GetOrdinal(Schema.ItemField_tbl.Columns.ItemId));
                                if (!itemLookup.ContainsKey(itemId))
                                {
                                    // Every item is cast to T, so a matched item of another type
                                    // throws InvalidCastException here.
                                    T item = (T)ReflectionCache.GetNewObject(TypeCache[rdr.GetInt16(rdr.GetOrdinal(Schema.Item_tbl.Columns.TypeId))]);
                                    item.CacheParent = this;
                                    item.Populate(rdr);
                                    itemLookup.Add(itemId, item);
                                }

                                Field itemField = ReflectionCache.GetNewObject<Field>();
                                itemField.CacheParent = this;
                                itemField.ItemParent = itemLookup[itemId];
                                itemField.Populate(rdr);
                                itemLookup[itemId].SetField(itemField);
                            }
                        }

                        // Binary rows are fetched only for items flagged HasBinaryFields, and the
                        // id list is built from those items alone.
                        if (itemLookup.Any(kvp => kvp.Value.HasBinaryFields))
                        {
                            string itemIds = string.Join(",", itemLookup.Where(kvp => kvp.Value.HasBinaryFields).Select(kvp => kvp.Key));

                            if (itemIds.Length > 0)
                            {
                                if (includeBinaryFields)
                                {
                                    cmd.CommandText = string.Format(@"select ibf.* from {0} ibf where ibf.{1} in ({2});",
                                        Schema.ItemBinaryField_tbl.Name,
                                        Schema.ItemBinaryField_tbl.Columns.ItemId,
                                        itemIds);
                                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                                    {
                                        while (rdr.Read())
                                        {
                                            BinaryField binaryObject = ReflectionCache.GetNewObject<BinaryField>();
                                            binaryObject.CacheParent = this;
                                            binaryObject.ItemParent = itemLookup[rdr.GetInt32(rdr.GetOrdinal(Schema.ItemBinaryField_tbl.Columns.ItemId))];
                                            binaryObject.Populate(rdr, true);
                                            itemLookup[binaryObject.ItemId].SetField(binaryObject);
                                        }
                                    }
                                }
                                else
                                {
                                    cmd.CommandText = string.Format(@"select {2}, {1}, {3} from {0} ibf where ibf.{1} in ({4})",
                                                      Schema.ItemBinaryField_tbl.Name,
                                                      Schema.ItemBinaryField_tbl.Columns.ItemId,
                                                      Schema.ItemBinaryField_tbl.Columns.ItemBinaryFieldId,
                                                      Schema.ItemBinaryField_tbl.Columns.PropertyName,
                                                      itemIds);
                                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                                    {
                                        while (rdr.Read())
                                        {
                                            BinaryField binaryObject = ReflectionCache.GetNewObject<BinaryField>();
                                            // Populate runs first in this branch, so
                                            // binaryObject.ItemId has been read from the row
                                            // before it is used as the key for the ItemParent
                                            // lookup.
                                            binaryObject.Populate(rdr);
                                            binaryObject.CacheParent = this;
                                            binaryObject.ItemParent = itemLookup[binaryObject.ItemId];
                                            itemLookup[binaryObject.ItemId].SetField(binaryObject);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Values come back in dictionary order, not by match quality; this method computes
                // no score.
                return itemLookup.Values;
            }
            finally
            {
                _cacheLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Same shape as the single-query overload, but matches field values by IN against the
        /// given list.
        /// </summary>
        public virtual IEnumerable<T> QueryItems<T>(IEnumerable<string> queries, int maxResults = 0, IEnumerable<Type> itemTypes = null, bool includeBinaryFields = false, bool wildcardPrefix = true, bool wildcardSuffix = true, IEnumerable<string> propertyNames = null) where T : CacheItemBase
        {
            FillTypeCache();

            _cacheLock.EnterReadLock();
            try
            {
                Dictionary<int, T> itemLookup = new Dictionary<int, T>();

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;

                        cmd.CommandType = CommandType.Text;

                        // Each query gets the same wildcard wrapping as in the single-query
                        // overload, before it is bound as @query0, @query1 and so on.
                        List<string> queryStrings = new List<string>();
                        foreach (string query in queries)
                        {
                            string queryString = query; 

                            if (wildcardPrefix)
                            {
                                queryString = string.Format("%{0}", queryString);
                            }

                            if (wildcardSuffix)
                            {
                                queryString = string.Format("{0}%", queryString);
                            }

                            queryStrings.Add(queryString); 
                        }

                        List<string> queryParams = new List<string>();
                        foreach (string queryItem in queryStrings)
                        {
                            // For example, queries a and b give @query0 and @query1, and the
                            // clause itf.propertyValueAsString in (@query0,@query1).
                            string paramName = "@query" + queryParams.Count;
                            cmd.Parameters.Add(new SQLiteParameter(paramName, queryItem));
                            queryParams.Add(paramName);
                        }

                        string innerSql = string.Empty;

                        string subSelect = string.Empty;
                        if (maxResults == 0)
                        {
                            subSelect = "select \n";
                        }
                        else
                        {
                            subSelect = "select \n";
                        }

                        subSelect += string.Format(@"
                            itf.{0}
                        from
                            {1} itf
                        ", Schema.ItemField_tbl.Columns.ItemId, Schema.ItemField_tbl.Name);

                        if (itemTypes != null)
                        {
                            subSelect += string.Format(@"
                            inner join {0} i on itf.{1} = i.{1}", Schema.Item_tbl.Name, Schema.Item_tbl.Columns.ItemId);
                        }

                        // IN compares whole values, as = does, so a field matches only when its
                        // string equals one of the bound values exactly.
                        subSelect += string.Format(@"
                        where
                            itf.{0} in ({1})", Schema.ItemField_tbl.Columns.PropertyValueAsString, string.Join(",", queryParams));

                        if (propertyNames != null)
                        {
                            List<string> propertyNameParams = new List<string>();
                            foreach (string propertyName in propertyNames)
                            {
                                string paramName = "@propertyName" + propertyNameParams.Count;
                                cmd.Parameters.Add(new SQLiteParameter(paramName, propertyName));
                                propertyNameParams.Add(paramName);
                            }

                            string propertyNamesText = string.Join(",", propertyNameParams);

                            subSelect += string.Format(@"
                            and itf.{0} in ({1})", Schema.ItemField_tbl.Columns.PropertyName, propertyNamesText);
                        }

                        if (itemTypes != null)
                        {
                            string itemTypeIds = string.Join(",", itemTypes.Cast<Type>().Select(type => TypeCache[ReflectionCache.GetFullTypeName(type)].ToString()));

                            subSelect += string.Format(@"
                            and i.{1} in ({0})", itemTypeIds, Schema.Item_tbl.Columns.TypeId);
                        }

                        subSelect += string.Format(@"
                        group by itf.{0}", Schema.ItemField_tbl.Columns.ItemId);

                        subSelect += string.Format(@"
                        limit ({0})", maxResults == 0 ? 3000 : maxResults);

                        // The outer query is the same as in the single-query overload, so the rows
                        // below are read the same way.
                        innerSql += string.Format(@"
                        select
                        i.{4}, i.{5}, i.{9}, itf.*, pcr.*
                        from
                        (
                            {10}
                        ) a
                        inner join {2} i on a.{3} = i.{3}
                        inner join {0} itf on itf.{3} = i.{3}
                        inner join {7} pcr on pcr.{8} = i.{3}",
                            Schema.ItemField_tbl.Name,
                            Schema.ItemField_tbl.Columns.PropertyValueAsString,
                            Schema.Item_tbl.Name,
                            Schema.Item_tbl.Columns.ItemId,
                            Schema.Item_tbl.Columns.TypeId,
                            Schema.Item_tbl.Columns.HasSubItems,
                            Schema.ItemField_tbl.Columns.PropertyName,
                            Schema.ItemTree_tbl.Name,
                            Schema.ItemTree_tbl.Columns.ChildItemId,
                            Schema.Item_tbl.Columns.HasBinaryFields,
                            subSelect);

                        cmd.CommandText = innerSql;
                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                int itemId = rdr.GetInt32(rdr.GetOrdinal(Schema.ItemField_tbl.Columns.ItemId));
                                if (!itemLookup.ContainsKey(itemId))
                                {
                                    T item = (T)ReflectionCache.GetNewObject(TypeCache[rdr.GetInt16(rdr.GetOrdinal(Schema.Item_tbl.Columns.TypeId))]);
                                    item.CacheParent = this;
                                    item.Populate(rdr);
                                    itemLookup.Add(itemId, item);
                                }

                                Field itemField = ReflectionCache.GetNewObject<Field>();
                                itemField.CacheParent = this;
                                itemField.ItemParent = itemLookup[itemId];
                                itemField.Populate(rdr);
                                itemLookup[itemId].SetField(itemField);
                            }
                        }

                        if (itemLookup.Any(kvp => kvp.Value.HasBinaryFields))
                        {
                            string itemIds = string.Join(",", itemLookup.Where(kvp => kvp.Value.HasBinaryFields).Select(kvp => kvp.Key));

                            if (itemIds.Length > 0)
                            {
                                if (includeBinaryFields)
                                {
                                    cmd.CommandText = string.Format(@"select ibf.* from {0} ibf where ibf.{1} in ({2});",
                                        Schema.ItemBinaryField_tbl.Name,
                                        Schema.ItemBinaryField_tbl.Columns.ItemId,
                                        itemIds);
                                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                                    {
                                        while (rdr.Read())
                                        {
                                            BinaryField binaryObject = ReflectionCache.GetNewObject<BinaryField>();
                                            binaryObject.CacheParent = this;
                                            binaryObject.ItemParent = itemLookup[rdr.GetInt32(rdr.GetOrdinal(Schema.ItemBinaryField_tbl.Columns.ItemId))];
                                            binaryObject.Populate(rdr, true);
                                            itemLookup[binaryObject.ItemId].SetField(binaryObject);
                                        }
                                    }
                                }
                                else
                                {
                                    cmd.CommandText = string.Format(@"select {2}, {1}, {3} from {0} ibf where ibf.{1} in ({4})",
                                                      Schema.ItemBinaryField_tbl.Name,
                                                      Schema.ItemBinaryField_tbl.Columns.ItemId,
                                                      Schema.ItemBinaryField_tbl.Columns.ItemBinaryFieldId,
                                                      Schema.ItemBinaryField_tbl.Columns.PropertyName,
                                                      itemIds);
                                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                                    {
                                        while (rdr.Read())
                                        {
                                            BinaryField binaryObject = ReflectionCache.GetNewObject<BinaryField>();
                                            // As in the other overload, Populate runs before the
                                            // ItemParent lookup that uses its ItemId.
                                            binaryObject.Populate(rdr);
                                            binaryObject.CacheParent = this;
                                            binaryObject.ItemParent = itemLookup[binaryObject.ItemId];
                                            itemLookup[binaryObject.ItemId].SetField(binaryObject);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return itemLookup.Values;
            }
            finally
            {
                _cacheLock.ExitReadLock();
            }
        }

        #endregion

        #region Cache Management / Setup

        /// <summary>
        /// Deletes the database file. All stored items, types and the schema version are lost.
        /// </summary>
        public void Purge()
        {
            // Deleting the file removes every table at once. IsInitialized then returns false
            // until Initialize creates a new file.
            if (File.Exists(_dataPath))
            {
                File.Delete(_dataPath);
            }
        }

        /// <summary>
        /// Always starts from a fresh file, so any existing cache is discarded before the schema is
        /// created.
        /// </summary>
        public virtual void Initialize()
        {
            try
            {
                // Purge runs first, so the create table statements in CreateSchema do not meet
                // tables that already exist, which would make them fail.
                this.Purge();
                CreateSchema();
            }
            catch (COMException)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true when the file opens and either holds no items or its first item can be
        /// read. If that read fails, a schema upgrade is tried and the read is repeated once.
        /// </summary>
        public virtual bool Verify()
        {
            // IsInitialized is checked first, so a missing or unusable file returns false without
            // any item query.
            if (IsInitialized)
            {
                try
                {
                    if (this.ItemCount > 0)
                    {
                        try
                        {
                            // Reading item 0 runs the tree, field and binary queries and Populate
                            // against the current file. A schema that those steps cannot handle
                            // surfaces here as an exception. A null result still counts as
                            // success.
                            CacheItemBase firstItem = this[0];
                            return true;
                        }
                        catch
                        {
                            if (TryUpgradeSchema())
                            {
                                try
                                {
                                    CacheItemBase firstItem = this[0];
                                    return true;
                                }
                                catch
                                { }
                            }
                            return false;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (SQLiteException)
                {
                    // Only SQLiteException is caught at this level. Other exceptions from
                    // ItemCount propagate to the caller, while those from reading item 0 are
                    // caught by the inner catch blocks.
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Empties the item, field, binary, q-gram and type tables in one transaction; the schema
        /// and version row stay.
        /// </summary>
        public void Clear()
        {
            // The write lock keeps reads from seeing a half-cleared cache while the deletes run.
            _cacheLock.EnterWriteLock();

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand())
                        {
                            cmd.Connection = conn;

                            // All five deletes go in one command text, which the provider runs
                            // statement by statement inside the transaction.
                            string itemRemoveDelete = string.Format(@"
                    delete from {0};
                    delete from {1};
                    delete from {2};
                    delete from {3};
                    delete from {4};
                    ", Schema.ItemBinaryField_tbl.Name,
                            Schema.Search_Field_QGram_tbl.Name,
                            Schema.ItemField_tbl.Name,
                            Schema.Item_tbl.Name,
                            Schema.Type_tbl.Name);

                            cmd.CommandText = itemRemoveDelete;
                            cmd.CommandType = CommandType.Text;
                            cmd.ExecuteNonQuery();

                            tran.Commit();

                            // TypeCache is replaced so the next read reloads it from the now-empty
                            // Type_tbl. Otherwise AddTypes would skip names still cached and store
                            // items with type ids that no longer exist. It is replaced only after
                            // the commit succeeds.
                            TypeCache = new BiDictionary<short, string>();
                        }
                    }
                }
            }
            finally
            {
                _cacheLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Creates one table for each nested type of Schema, using its SchemaTable, SchemaColumn,
        /// SchemaPrimaryKey and SchemaForeignKey attributes, then stores SchemaVersion. Index
        /// attributes are not used here; AddIndexesFor builds the indexes.
        /// </summary>
        protected void CreateSchema()
        {
            _cacheLock.EnterWriteLock();

            try
            {
                // The table layout comes only from reflection over Schema's nested classes, so a
                // new public nested class with a SchemaTable attribute becomes a new table.
                Type schemaType = typeof(Schema);

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand())
                        {
                            cmd.Connection = conn;

                            cmd.CommandType = CommandType.Text;

                            // GetNestedTypes returns only the public classes directly inside
                            // Schema. The Columns, Indexes and similar classes nested one level
                            // deeper are not treated as tables.
                            foreach (Type typeDef in schemaType.GetNestedTypes())
                            {
                                // Every direct nested class of Schema must carry a SchemaTable
                                // attribute, because tableSchema is used below without a null
                                // check.
                                SchemaTable tableSchema =
                                    typeDef.GetCustomAttributes(true).Where(f => f is SchemaTable).FirstOrDefault() as SchemaTable;
                                IEnumerable<SchemaColumn> colsSchema =
                                    typeDef.GetCustomAttributes(true).Where(f => f is SchemaColumn).Select(f => f as SchemaColumn);
                                SchemaPrimaryKey pkSchema =
                                    typeDef.GetCustomAttributes(true).Where(f => f is SchemaPrimaryKey).FirstOrDefault() as SchemaPrimaryKey;

                                StringBuilder createQuery = new StringBuilder();
                                // For Type_tbl, the statement takes the form: create table
                                // Type_tbl ( TypeId ... not null, TypeName ...(255) not null,
                                // PRIMARY KEY (TypeId));
                                createQuery.AppendFormat("create table {0} (", tableSchema.Name);

                                bool isFirst = true;
                                foreach (SchemaColumn colSchema in colsSchema)
                                {
                                    // Columns with no Size are emitted without a length. The
                                    // leading comma is left off only for the first column.
                                    if (colSchema.Size == 0)
                                    {
                                        createQuery.AppendFormat(
                                            "{3} {0} {1} {2}",
                                            colSchema.Name,
                                            colSchema.Type,
                                            colSchema.AllowNulls ? string.Empty : "not null",
                                            isFirst ? "" : ",");
                                    }
                                    else
                                    {
                                        createQuery.AppendFormat(
                                            "{4} {0} {1}({2}) {3}",
                                            colSchema.Name,
                                            colSchema.Type,
                                            colSchema.Size,
                                            colSchema.AllowNulls ? string.Empty : "not null",
                                            isFirst ? "" : ",");
                                    }
                                    isFirst = false;
                                }

                                // Tables without a SchemaPrimaryKey attribute, here
                                // SchemaVersion_tbl and Search_Field_QGram_tbl, get no key clause.
                                // ItemTree_tbl gets the composite PRIMARY KEY
                                // (parentItemId,childItemId).
                                if (pkSchema != null)
                                {
                                    createQuery.AppendFormat(", PRIMARY KEY ({0})", string.Join(",", pkSchema.Columns));
                                }

                                IEnumerable<SchemaForeignKey> fksSchema =
                                    typeDef.GetCustomAttributes(true).Where(f => f is SchemaForeignKey).Select(f => f as SchemaForeignKey);
                                if ((fksSchema != null) && (fksSchema.Any()))
                                {
                                    foreach (SchemaForeignKey fkSchema in fksSchema)
                                    {
                                        createQuery.AppendFormat(", FOREIGN KEY ({0}) references {1}({2})",
                                                fkSchema.Column,
                                                fkSchema.ReferencedTable,
                                                fkSchema.ReferencedColumn);
                                    }
                                }

                                createQuery.Append(");");

                                cmd.CommandText = createQuery.ToString();
                                cmd.ExecuteNonQuery();
                            }


                            cmd.CommandType = CommandType.Text;
                            // The version row is inserted in the same transaction as the tables.
                            // If any create statement fails, the transaction is never committed
                            // and no version row is left behind.
                            cmd.CommandText = string.Format(@"insert into {0} ({1}) values ({2})",
                                                    Schema.SchemaVersion_tbl.Name,
                                                    Schema.SchemaVersion_tbl.Columns.Version,
                                                    ContentCache.SchemaVersion);
                            cmd.ExecuteNonQuery();
                        }

                        tran.Commit();
                    }
                }
            }
            finally
            {
                _cacheLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Upgrades a version 1.0 file by adding the queryable column, defaulted to 0 so existing
        /// rows satisfy not null, then records the current version. Any other stored version
        /// returns false and leaves the file unchanged.
        /// </summary>
        protected bool TryUpgradeSchema()
        {
            // The write lock is held because the alter below changes ItemField_tbl, which every
            // reader queries.
            _cacheLock.EnterWriteLock();

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;

                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = string.Format(@"select {1} from {0};",
                                                        Schema.SchemaVersion_tbl.Name,
                                                        Schema.SchemaVersion_tbl.Columns.Version);

                        // The version table must hold a row here, because ExecuteScalar returns
                        // null on an empty table and ToString is called on the result directly.
                        string currentSchemaVersion = cmd.ExecuteScalar().ToString();

                        if (currentSchemaVersion == "1.0")
                        {
                            // SqlDbType.Bit formats as its name, so the new column is declared as
                            // Bit. The default fills it with 0 on every existing row, which
                            // satisfies not null.
                            cmd.CommandText = string.Format(@"alter table {0} add column {1} {2} not null default 0",
                        Schema.ItemField_tbl.Name,
                        Schema.ItemField_tbl.Columns.Queryable,
                        SqlDbType.Bit);
                            cmd.ExecuteNonQuery();

                            // No transaction is opened in this method, so the alter and this
                            // update each commit separately.
                            cmd.CommandText = string.Format(@"update {0} set {1} = {2} where {3} = 1.0",
                        Schema.SchemaVersion_tbl.Name,
                        Schema.SchemaVersion_tbl.Columns.Version,
                        ContentCache.SchemaVersion,
                        Schema.SchemaVersion_tbl.Columns.Version);
                            cmd.ExecuteNonQuery();

                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            finally
            {
                _cacheLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Drops every index declared on the schema class whose SchemaTable name matches. A
        /// SQLiteException, such as an index that does not exist, ends the method quietly.
        /// </summary>
        protected void DropIndexesFor(string tableName, SQLiteCommand cmd)
        {
            Type schemaType = typeof(Schema);

            _cacheLock.EnterWriteLock();

            try
            {
                // The table name must match a SchemaTable attribute, or FirstOrDefault gives null
                // and the next call throws. For example, Schema.Item_tbl.Name yields one
                // SchemaIndex, IX_Item_tbl_TypeId.
                IEnumerable<SchemaIndex> indexes =
                    schemaType
                    .GetNestedTypes()
                    .Where(
                        t => t
                        .GetCustomAttributes(false)
                        .Where(obj => (obj is SchemaTable) && (((SchemaTable)obj).Name == tableName))
                        .Count() != 0)
                    .FirstOrDefault()
                    .GetCustomAttributes(true)
                    .Where(f => f is SchemaIndex)
                    .Select(f => f as SchemaIndex);

                if (indexes != null && indexes.Any())
                {
                    cmd.CommandType = CommandType.Text;

                    foreach (SchemaIndex indexSchema in indexes)
                    {
                        // Square brackets quote the index name, a form of identifier quoting that
                        // SQLite accepts.
                        cmd.CommandText = string.Format(@"drop index [{0}]", indexSchema.Name);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException)
            {
                // A failed drop ends the loop, so any later index in the list is left untried.
                return;
            }
            finally
            {
                _cacheLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Creates every index declared for the table in its SchemaIndex attributes. The table name
        /// must match a SchemaTable attribute.
        /// </summary>
        protected void AddIndexesFor(string tableName, SQLiteCommand cmd)
        {
            _cacheLock.EnterWriteLock();

            try
            {
                Type schemaType = typeof(Schema);

                // This is the same lookup as in DropIndexesFor. A name with no matching
                // SchemaTable attribute leaves typeDef null, and the next line throws.
                Type typeDef =
                    schemaType
                    .GetNestedTypes()
                    .Where(
                        t => t
                        .GetCustomAttributes(false)
                        .Where(obj => (obj is SchemaTable) && (((SchemaTable)obj).Name == tableName))
                        .Count() != 0)
                    .FirstOrDefault();

                SchemaTable tableSchema =
                    typeDef
                    .GetCustomAttributes(true).Where(f => f is SchemaTable)
                    .FirstOrDefault() as SchemaTable;

                IEnumerable<SchemaIndex> indexes = 
                    typeDef
                    .GetCustomAttributes(true)
                    .Where(f => f is SchemaIndex)
                    .Select(f => f as SchemaIndex);

                if (indexes != null && indexes.Any())
                {
                    cmd.CommandType = CommandType.Text;

                    foreach (SchemaIndex indexSchema in indexes)
                    {
                        // For ItemField_tbl's composite index, this gives: create index
                        // IX_ItemField_tbl_ItemId_ItemFieldId on ItemField_tbl(itemId,itemFieldId)
                        cmd.CommandText = string.Format(@"create index {0} on {1}({2})",
                                indexSchema.Name,
                                tableSchema.Name,
                                string.Join(",", indexSchema.Columns));
                        // There is no if not exists clause, so an index that is still present
                        // makes this throw. In AddManyShallow, each call follows a DropIndexesFor
                        // on the same table.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            finally
            {
                _cacheLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Batch insert of already-flattened items. The order matters: item ids are assigned first,
        /// because field rows copy item.ItemId. Field ids are assigned next, because q-gram rows
        /// reference ItemFieldId. Each table's indexes are dropped before its bulk insert and
        /// rebuilt after it.
        /// </summary>
        protected void AddManyShallow(IEnumerable<CacheItemBase> allItems, SQLiteCommand cmd)
        {
            // When there is nothing to insert, it returns before pausing or taking any lock.
            if ((allItems == null) || !allItems.Any())
            {
                return;
            }

            ContentCache.PauseIfNecessary();

            // Waits up to 5000 milliseconds for the write lock. It is entered at once when this
            // thread already holds the write lock or the upgradeable lock with no other readers.
            _cacheLock.TryEnterWriteLock(5000);

            try
            {
                // Registers any unseen type names first, so that TypeCache[item.ReflectedTypeName]
                // below resolves for every item.
                PrepareNewTypes(allItems, cmd);

                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"select ({0} + 1) from {1} order by {0} desc limit (1);",
                    Schema.Item_tbl.Columns.ItemId,
                    Schema.Item_tbl.Name);
                object id = cmd.ExecuteScalar();

                // The next id is max + 1, or 1 on an empty table, where ExecuteScalar returns
                // null. For example, if the existing ids are 1..41, the new items get 42, 43 and
                // so on in enumeration order.
                Int32 itemId = id == null ? 1 : Convert.ToInt32(id);

                //item batch insert
                DropIndexesFor(Schema.Item_tbl.Name, cmd);
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0}",
                    Schema.Item_tbl.Name);
                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                using (SQLiteCommandBuilder bld = new SQLiteCommandBuilder(da))
                using (DataSet ds = new DataSet())
                {
                    da.Fill(ds);
                    // Each id is written onto the item object as well as onto its row, so the
                    // caller's objects carry their new ids after this loop.
                    foreach (CacheItemBase item in allItems)
                    {
                        DataRow itemRow = ds.Tables[0].NewRow();
                        item.ItemId = itemId;
                        itemRow[Schema.Item_tbl.Columns.ItemId] = item.ItemId;
                        itemRow[Schema.Item_tbl.Columns.TypeId] = TypeCache[item.ReflectedTypeName];
                        itemRow[Schema.Item_tbl.Columns.HasSubItems] = item.HasSubItems;
                        itemRow[Schema.Item_tbl.Columns.HasBinaryFields] = item.HasBinaryFields;
                        ds.Tables[0].Rows.Add(itemRow);
                        itemId++;
                    }

                    bld.GetInsertCommand();
                    da.Update(ds);
                }
                AddIndexesFor(Schema.Item_tbl.Name, cmd);

                //item field batch insert
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"select ({0} + 1) from {1} order by {0} desc limit (1);",
                    Schema.ItemField_tbl.Columns.ItemFieldId,
                    Schema.ItemField_tbl.Name);
                id = cmd.ExecuteScalar();

                // For example, with field ids up to 300 stored and two new items of 3 and 2
                // fields, the new fields get ids 301 to 305, in enumeration order.
                Int32 itemFieldId = id == null ? 1 : Convert.ToInt32(id);

                // DropIndexesFor ignores SQLiteException, so a table that has no indexes yet, as
                // on the first insert after CreateSchema, does not stop the batch. The later
                // AddIndexesFor call then creates them.
                DropIndexesFor(Schema.ItemField_tbl.Name, cmd);
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0}",
                    Schema.ItemField_tbl.Name);
                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                using (SQLiteCommandBuilder bld = new SQLiteCommandBuilder(da))
                using (DataSet ds = new DataSet())
                {
                    da.Fill(ds);
                    foreach (CacheItemBase item in allItems)
                    {
                        foreach (Field itemField in item.Fields)
                        {
                            DataRow itemFieldRow = ds.Tables[0].NewRow();
                            // The field's id and item id are set on the object before SetRecord
                            // copies it into the row, so the row and the object agree.
                            itemField.ItemFieldId = itemFieldId;
                            itemField.ItemId = item.ItemId;
                            itemField.SetRecord(itemFieldRow);

                            ds.Tables[0].Rows.Add(itemFieldRow);
                            itemFieldId++;
                        }
                    }

                    bld.GetInsertCommand();
                    da.Update(ds);
                }
                AddIndexesFor(Schema.ItemField_tbl.Name, cmd);

                //item field q-gram batch insert
                DropIndexesFor(Schema.Search_Field_QGram_tbl.Name, cmd);
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0}",
                    Schema.Search_Field_QGram_tbl.Name);
                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                using (SQLiteCommandBuilder bld = new SQLiteCommandBuilder(da))
                using (DataSet ds = new DataSet())
                {
                    da.Fill(ds);
                    foreach (CacheItemBase item in allItems)
                    {
                        foreach (Field itemField in item.Fields)
                        {
                            // Only fields marked Searchable get q-gram rows, so only those can be
                            // found by SearchItems.
                            if (itemField.Searchable)
                            {
                                // Grams are cut from propertyValueAsString, the same text
                                // QueryItems matches, using the same GramUtil that SearchItems
                                // applies to the search text.
                                var qGrams = new GramUtil(itemField.PropertyValueAsString);

                                foreach (var qGram in qGrams.GetGrams())
                                {
                                    DataRow searchRow = ds.Tables[0].NewRow();
                                    // ItemFieldId was set in the field step above. If this step
                                    // ran first, these rows would not point at the new field rows.
                                    searchRow[Schema.Search_Field_QGram_tbl.Columns.ItemFieldId] = itemField.ItemFieldId;
                                    searchRow[Schema.Search_Field_QGram_tbl.Columns.Gram] = qGram.Gram;
                                    // The count column is declared SmallInt, so the per-field gram
                                    // count is stored as Int16.
                                    searchRow[Schema.Search_Field_QGram_tbl.Columns.Count] = (Int16)qGram.Count;

                                    ds.Tables[0].Rows.Add(searchRow);
                                }
                            }
                        }
                    }

                    bld.GetInsertCommand();
                    da.Update(ds);
                }
                AddIndexesFor(Schema.Search_Field_QGram_tbl.Name, cmd);

                //binary data inserts
                foreach (CacheItemBase item in allItems)
                {
                    // Binary fields are inserted per item. The next binary id is re-read for each
                    // item, so ids stay contiguous across items within one transaction.
                    if (item.BinaryFields.Any())
                    {
                        cmd.CommandText = string.Format(@"select ({0} + 1) from {1} order by {0} desc limit (1);",
                            Schema.ItemBinaryField_tbl.Columns.ItemBinaryFieldId,
                            Schema.ItemBinaryField_tbl.Name);
                        cmd.CommandType = CommandType.Text;
                        id = cmd.ExecuteScalar();

                        // For example, if the table holds binary ids up to 8 and the first item
                        // has two binary fields, they get 9 and 10, and the next item's query
                        // returns 11.
                        Int32 itemBinaryId = id == null ? 1 : Convert.ToInt32(id);

                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = string.Format(@"SELECT * FROM {0}",
                            Schema.ItemBinaryField_tbl.Name);
                        using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                        using (SQLiteCommandBuilder bld = new SQLiteCommandBuilder(da))
                        using (DataSet ds = new DataSet())
                        {
                            da.Fill(ds);
                            foreach (Field itemField in item.BinaryFields)
                            {
                                DataRow itemFieldRow = ds.Tables[0].NewRow();
                                // The binary id is stored in the field's ItemFieldId property and
                                // written through SetRecord in the same way as a normal field.
                                itemField.ItemFieldId = itemBinaryId;
                                itemField.ItemId = item.ItemId;
                                itemField.SetRecord(itemFieldRow);

                                ds.Tables[0].Rows.Add(itemFieldRow);
                                itemBinaryId++;
                            }

                            bld.GetInsertCommand();
                            da.Update(ds);
                        }
                    }
                }
            }
            finally
            {
                _cacheLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Writes the tree rows linking parents to children. It must run after AddManyShallow so
        /// the relations carry the item ids assigned there.
        /// </summary>
        protected void AddManyParentChildRels(IEnumerable<ParentChildRel> pcrs, SQLiteCommand cmd)
        {
            // When there are no relations, nothing is done, not even the pause.
            if (pcrs.Any())
            {
                ContentCache.PauseIfNecessary();

                // In Add, this lock is entered from the upgradeable lock that Add holds. In
                // AddMany, no lock is held before it.
                _cacheLock.EnterWriteLock();
                try
                {

                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = string.Format(@"SELECT * FROM {0}",
                        Schema.ItemTree_tbl.Name);
                    using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                    using (SQLiteCommandBuilder bld = new SQLiteCommandBuilder(da))
                    using (DataSet ds = new DataSet())
                    {
                        // As elsewhere, Fill reads the whole table only for its columns, and
                        // Update inserts only the added rows. A repeated parent-child pair
                        // violates the composite primary key, and the exception rolls back the
                        // caller's transaction.
                        da.Fill(ds);
                        foreach (ParentChildRel pcr in pcrs)
                        {
                            DataRow row = ds.Tables[0].NewRow();
                            pcr.SetRecord(row);

                            ds.Tables[0].Rows.Add(row);
                        }

                        bld.GetInsertCommand();
                        da.Update(ds);
                    }
                }
                finally
                {
                    _cacheLock.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// Loads one item, or one level of children, into itemLookup and recurses down the tree. A
        /// root call reads the item's own row and, if the item has sub-items, calls itself for
        /// them. A child call reads every child row of the given parent, links each child to the
        /// parent with SetSubItem, and recurses into children that have sub-items.
        /// </summary>
        protected void GetItemTreeInternal(SQLiteCommand cmd, Int32 itemId, Dictionary<int, CacheItemBase> itemLookup, bool isRoot = false, bool includeChildren = true)
        {
            // Children are collected here and recursed into only after the reader is closed,
            // because the next call reuses cmd for a new query.
            LinkedList<ParentChildRel> children = new LinkedList<ParentChildRel>();
            cmd.CommandType = CommandType.Text;
            if (isRoot)
            {
                // The root query finds the item only through an ItemTree row that names it as the
                // child. An item with no such row yields nothing, and Get then returns null. The
                // constant columns fill the relation fields so ParentChildRel.Populate can read
                // the item row as a relation.
                cmd.CommandText = string.Format(@"
                select 
                    pcr.{0}
                    , i.{1} as {2}
                    , '' as {3}
                    , cast(0 as bit) as {4}
                    , i.* 
                from 
                    {5} i 
                    inner join {6} pcr on pcr.{9} = i.{1}
                where i.{7} = {8}
                    ",
                Schema.ItemTree_tbl.Columns.ParentItemId,
                Schema.Item_tbl.Columns.ItemId,
                Schema.ItemTree_tbl.Columns.ChildItemId,
                Schema.ItemTree_tbl.Columns.PropertyName,
                Schema.ItemTree_tbl.Columns.IsFromCollection,
                Schema.Item_tbl.Name,
                Schema.ItemTree_tbl.Name,
                Schema.Item_tbl.Columns.ItemId,
                itemId,
                Schema.ItemTree_tbl.Columns.ChildItemId);
            }
            else
            {
                // Rows where the child equals the parent are excluded, so a self-referencing tree
                // row cannot make this recursion loop on the same item.
                cmd.CommandText = string.Format(@"select * from {0} it inner join {1} i on i.{2} = it.{3} where it.{4} = {5} and it.{3} <> {5};",
                    Schema.ItemTree_tbl.Name,
                    Schema.Item_tbl.Name,
                    Schema.Item_tbl.Columns.ItemId,
                    Schema.ItemTree_tbl.Columns.ChildItemId,
                    Schema.ItemTree_tbl.Columns.ParentItemId,
                    itemId);
            }

            // For example, a parent 10 with children 11 and 12 returns two rows, each joining one
            // tree row to the child's Item_tbl row.
            using (SQLiteDataReader rdr = cmd.ExecuteReader())
            {
                while (rdr.Read())
                {
                    ParentChildRel pcr = ReflectionCache.GetNewObject<ParentChildRel>();
                    pcr.CacheParent = this;
                    // pcr.Child is used right after this call, so Populate builds the child item
                    // from the joined Item_tbl columns as well as the relation.
                    pcr.Populate(rdr);

                    if (isRoot)
                    {
                        // IsRoot marks the item the caller asked for; children loaded later are
                        // marked false.
                        pcr.Child.IsRoot = true;

                        // A root item can match several tree rows, one per parent. Only the first
                        // is kept, so the item appears once in the lookup.
                        if (!itemLookup.ContainsKey(itemId))
                        {
                            itemLookup.Add(itemId, pcr.Child);
                        }
                    }
                    else
                    {
                        pcr.Child.IsRoot = false;
                        if (!itemLookup.ContainsKey(pcr.Child.ItemId))
                        {
                            itemLookup.Add(pcr.Child.ItemId, pcr.Child);
                        }

                        // The parent must already be in the lookup. That holds because the parent
                        // is loaded before its children are queried.
                        itemLookup[pcr.ParentItemId].SetSubItem(pcr);
                        children.AddLast(pcr);
                    }
                }
            }

            // The root call loads only the item itself. When it has sub-items and children were
            // requested, one more call loads its direct children, and each of those recurses
            // through the branch below.
            if (isRoot && itemLookup.ContainsKey(itemId) && itemLookup[itemId].HasSubItems && includeChildren)
            {
                GetItemTreeInternal(cmd, itemId, itemLookup, false, true);
                return;
            }
            else
            {
                if (includeChildren)
                {
                    // One query runs for each item that has sub-items, plus one for the root row.
                    // For example, a root with sub-items whose two children include one with
                    // sub-items costs 3 queries.
                    foreach (ParentChildRel pcr in children)
                    {
                        // The recursion goes down only through children flagged HasSubItems, so
                        // leaves cost no further query.
                        if (pcr.Child.HasSubItems)
                        {
                            GetItemTreeInternal(cmd, pcr.Child.ItemId, itemLookup, false, true);
                        }
                    }
                }
                return;
            }
        }

        #endregion

        #endregion


        #region IEnumerable<CacheItemBase> Members

        /// <summary>
        /// Each enumeration runs GetAll with binary content included, so a foreach over the cache
        /// reads the whole file.
        /// </summary>
        public IEnumerator<CacheItemBase> GetEnumerator()
        {
            return GetAll().GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// This is the same full load as the generic enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetAll().GetEnumerator();
        }

        #endregion

        #region ICollection<CacheItemBase> Members

        /// <summary>
        /// Checks only that an Item_tbl row exists with this id. An unsaved item, with id 0, or
        /// null is reported as absent.
        /// </summary>
        public bool Contains(CacheItemBase item)
        {
            if (item == null || item.ItemId == 0)
            {
                return false;
            }

            // No cache lock is taken here. The query reads Item_tbl directly.
            using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;

                    cmd.CommandType = CommandType.Text;
                    // For an item with id 42, this runs: select itemId from Item_tbl i where
                    // itemId = 42; a missing row makes ExecuteScalar return null.
                    cmd.CommandText = string.Format(@"
                    select {1} from {0} i where {1} = {2};",
                                               Schema.Item_tbl.Name,
                                               Schema.Item_tbl.Columns.ItemId,
                                               item.ItemId);
                    return cmd.ExecuteScalar() != null;
                }
            }
        }
        
        /// <summary>
        /// Copies the items from position arrayIndex onward in GetAll order into the array,
        /// starting at arrayIndex.
        /// </summary>
        public void CopyTo(CacheItemBase[] array, int arrayIndex)
        {
            int lastIndex = Count - 1;
            
            int index = 0;
            List<CacheItemBase> toCopy = new List<CacheItemBase>();
            // For example, with 5 items and arrayIndex 2, items 2, 3 and 4 in GetAll order go to
            // array[2], array[3] and array[4].
            foreach (CacheItemBase item in GetAll())
            {
                if (index >= arrayIndex)
                {
                    toCopy.Add(item);
                }
                index++;
            }
            // List.CopyTo throws ArgumentException when the array has too little room from
            // arrayIndex onward.
            toCopy.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Narrows ItemCount to int.
        /// </summary>
        public int Count
        {
            get
            {
                return (int)ItemCount;
            }
        }

        public bool IsReadOnly
        {
            // Reported as writable, since Add, Remove and Clear all change the stored data.
            get { return false; }
        }

        #endregion
  }
}
