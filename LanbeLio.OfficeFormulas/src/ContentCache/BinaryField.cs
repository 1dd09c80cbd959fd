using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.ContentCache
{
    /// <summary>
    /// Holds one byte[] property of a cache item; written to the itemBinaryFields table and never
    /// searched, so string, weight and type members are fixed.
    /// </summary>
    public class BinaryField : Field
    {
        private MemoryStream _backingStream;

        #region PropertyValue is stored as a MemoryStream inside a BinaryField
        public BinaryField()
        {
            _backingStream = new MemoryStream();
        }

        /// <summary>
        /// Reads return a fresh copy of the stream contents, so changing the returned array does
        /// not change the field; null is stored as an empty stream and reads back as an empty
        /// array, not null.
        /// </summary>
        public override object PropertyValue
        {
            get { return _backingStream.ToArray(); }
            set
            {
                if (value == null)
                {
                    _backingStream = new MemoryStream();
                    return;
                }
                // A non-byte[] value throws InvalidCastException here.
                _backingStream = new MemoryStream((byte[])value);
            }
        }
        #endregion

        #region PropertyReflectedTypeName is always byte[]
        public override string PropertyReflectedTypeName
        {
            get { return ReflectionCache.GetFullTypeName(typeof (byte[])); }
            // Setter ignores input so the stored type name always stays byte[]; ParseFields can
            // assign it without effect.
            set { }
        }
        #endregion

        #region PropertyValueAsString is always String.Empty
        public override string PropertyValueAsString
        {
            get { return String.Empty; }
        }
        #endregion

        #region PropertyValueLength is length of the current stream
        public override int PropertyValueLength
        {
            // Cast to int caps the reported size at int.MaxValue bytes; larger streams would
            // overflow the cast.
            get { return (int) _backingStream.Length; }
        }
        #endregion

        #region Searchable is always false
        public override bool Searchable
        {
            get { return false; }
        }
        #endregion

        #region RelativeWeight is always 1
        public override float RelativeWeight
        {
            get { return 1.0f; }
            set { }
        }
        #endregion

        #region SetRecord sets a DataRow based on contents of the BinaryField 
        /// <summary>
        /// Column names must match the itemBinaryFields table; the key column is itemBinaryFieldId,
        /// not itemFieldId as in Field.SetRecord.
        /// </summary>
        public override void SetRecord(DataRow record)
        {
            record.SetField("itemBinaryFieldId", ItemFieldId);
            record.SetField("itemId", ItemId);

            record.SetField("propertyName", PropertyName);
            // PropertyValue gives a copy of the bytes, so the row does not share the field's
            // buffer.
            record.SetField("contents", PropertyValue);
            record.SetField("size", PropertyValueLength);
        }
        #endregion

        #region Populate a BinaryField from a PropertyInfo reference
        /// <summary>
        /// Helper method to set properties on a BinaryField based on the given property info.
        /// Automatically determines the CacheField attribute setting for this property. 
        /// Also helpfully calls TryGetKnownField on the outer source and will set the Id of
        /// this field if the field is already in the cache (causing an overwrite). 
        /// </summary>
        /// <param name="source">CacheItemBase that contains the given property.</param>
        /// <param name="pi">PropertyInfo that defines the property to draw from source and the attributes on it.</param>
        public override void Populate(CacheItemBase source, PropertyInfo pi)
        {
            CacheBinaryField cf = null;
            // Every attribute is checked until a CacheBinaryField is found; other attributes are
            // skipped.
            foreach (Attribute a in pi.GetCustomAttributes(false))
            {
                if (a is CacheBinaryField)
                {
                    cf = a as CacheBinaryField;
                    break;
                }
                continue;
            }
            if (cf == null)
                throw new InvalidOperationException(
                    "Attempted to call BinaryField.Populate(PropertyInfo) on a property that was not tagged with a CacheBinaryField() attribute.");
            if (pi.PropertyType != typeof(byte[]))
                throw new InvalidOperationException(
                    "Attempted to call BinaryField.Populate(PropertyInfo) on a property that was not of type Byte[].");
            ItemId = source.ItemId;
            PropertyName = pi.Name;
            // A nonzero id is kept; zero means no row yet, so reuse the id of a field already
            // known under the same name so saving overwrites that row instead of adding one.
            if (ItemFieldId == 0) // haven't gotten it from database or user yet
            {
                Field knownField = source.TryGetKnownField(PropertyName);
                if (knownField != null)
                    ItemFieldId = knownField.ItemFieldId;
            }
            // The type check above means the cast always succeeds; a null property value becomes
            // an empty array through the PropertyValue setter.
            PropertyValue = pi.GetValue(source, null) as byte[];
        }
        #endregion

        #region Populate a BinaryField from a SQLiteDataReader
        /// <summary>
        /// Method to populate a BinaryField from a SQLiteDataReader. Useful when fetching a bunch
        /// of binary fields together where you don't have a CacheItemBase and need to parse from
        /// a row data directly. 
        /// </summary>
        /// <param name="dr"></param>
        public override void Populate(SQLiteDataReader dr)
        {
            ItemId = dr.GetInt32(dr.GetOrdinal("itemId"));
            // The reader must come from the binary table, which names its key itemBinaryFieldId.
            ItemFieldId = dr.GetInt32(dr.GetOrdinal("itemBinaryFieldId"));
            PropertyName = dr.GetString(dr.GetOrdinal("propertyName"));
            // Density note: avoid ReflectionCache uses that produce values we already know. 
            PropertyValue = (byte[]) dr.GetValue(dr.GetOrdinal("contents"));
        }

        /// <summary>
        /// Method to populate a BinaryField from a SQLiteDataReader. Useful when fetching a bunch
        /// of binary fields together where you don't have a CacheItemBase and need to parse from
        /// a row data directly. 
        /// </summary>
        /// <remarks>
        /// A boolean flag may be specified to indicate that the property value should not be loaded 
        /// from the database.  This is useful for speeding up cache loading when you would not be 
        /// needing the data loaded into memory.
        /// </remarks>
        /// <param name="dr"></param>
        /// <param name="fetchPropertyValue">Flag to indicate whether to load the property value or not</param>
        public void Populate(SQLiteDataReader dr, bool fetchPropertyValue = true)
        {
            ItemId = dr.GetInt32(dr.GetOrdinal("itemId"));
            ItemFieldId = dr.GetInt32(dr.GetOrdinal("itemBinaryFieldId"));
            PropertyName = dr.GetString(dr.GetOrdinal("propertyName"));

            // Density note: avoid ReflectionCache uses that produce values we already know. 
            if (fetchPropertyValue)
            {
                // A NULL contents column comes back as DBNull and fails this cast.
                PropertyValue = (byte[])dr.GetValue(dr.GetOrdinal("contents"));
            }
            else
            {
                // When the value is skipped the field reads back as zero bytes, so a later
                // SetRecord would write empty contents over the stored blob.
                PropertyValue = new byte[0];
            }
        }
        #endregion

        /// <summary>
        /// Two binary fields are equal when their ids match, ignoring contents; two unsaved fields
        /// (id 0) always compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is BinaryField))
                return false;
            BinaryField other = obj as BinaryField;
            return ItemFieldId.Equals(other.ItemFieldId);
        }

        public override int GetHashCode()
        {
            // The hash comes from the object reference, so it does not follow Equals; equal fields
            // may sit in different hash buckets.
            return base.GetHashCode();
        }
    }
}
