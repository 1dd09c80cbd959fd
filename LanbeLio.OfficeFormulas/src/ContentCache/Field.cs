using System;
using System.Data;
using System.Data.SQLite;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LanbeLio.OfficeFormulas.ContentCache
{
    /// <summary>
    /// One searchable or queryable property value of a cache item, stored as a row in the
    /// itemFields table with the value serialised to bytes and its type stored as a database-local
    /// type id.
    /// </summary>
    public class Field
    {
        public Field()
        {
        }

        public CacheItemBase ItemParent { get; set; }

        public ContentCache CacheParent { get; set; }

        public virtual int ItemFieldId { get; set; }

        public virtual int ItemId { get; set; }

        public virtual string PropertyName { get; set; }

        public virtual object PropertyValue { get; set; }

        public virtual string PropertyReflectedTypeName { get; set; }

        public virtual string PropertyValueAsString
        {
            get
            {
                // Collection elements and populated fields rely on the value type's ToString for
                // searching.
                return PropertyValue != null
                           ? PropertyValue.ToString()
                           : String.Empty;
            }
        }

        public virtual int PropertyValueLength
        {
            get
            {
                return String.IsNullOrEmpty(PropertyValueAsString)
                           ? 0
                           : PropertyValueAsString.Length;
            }
        }

        public virtual bool Searchable { get; set; }

        public virtual bool Queryable { get; set; }

        public virtual float RelativeWeight { get; set; }

        public virtual string CollectionSpecificName { get; set; }

        public virtual bool Truncate { get; set; }

        /// <summary>
        /// Helper method to populate a Field from a SQLiteDataReader. Useful when fetching a bunch
        /// of fields together where you don't have a CacheItemBase and need to parse from
        /// a row data directly. 
        /// </summary>
        /// <param name="dr"></param>
        public virtual void Populate(SQLiteDataReader dr)
        {
            // it is usually cheaper to call the underlying methods than the type-safe wrappers. 
            ItemId = (dr.GetInt32(dr.GetOrdinal("itemId")));
            ItemFieldId = dr.GetInt32(dr.GetOrdinal("itemFieldId"));
            PropertyName = dr.GetString(dr.GetOrdinal("propertyName"));

            // Number of calls avoidance: 
            byte[] value = (byte[]) dr.GetValue(dr.GetOrdinal("propertyValue"));
            // CacheParent must be set before this call; the type id is read as a 16-bit value.
            PropertyReflectedTypeName =
                CacheParent.TypeCache[dr.GetInt16(dr.GetOrdinal("propertyTypeId"))]; // 16 bits only. 
            PropertyValue = ReflectionCache.GetObjectFromBytes(ReflectionCache.GetTypeFromName(PropertyReflectedTypeName),
                                                               value);

            Searchable = dr.GetBoolean(dr.GetOrdinal("searchable"));
            Queryable = dr.GetBoolean(dr.GetOrdinal("queryable"));
            RelativeWeight = (float) dr.GetDouble(dr.GetOrdinal("relativeWeight"));
            // A NULL collectionSpecificName column makes GetString throw.
            CollectionSpecificName = dr.GetString(dr.GetOrdinal("collectionSpecificName"));
        }

        /// <summary>
        /// Helper method to set properties on a Field based on the given property info.
        /// Automatically determines the CacheField attribute setting for this property. 
        /// Also helpfully calls TryGetKnownField on the outer source and will set the Id of
        /// this field if the field is already in the cache (causing an overwrite). 
        /// </summary>
        /// <param name="source">CacheItemBase that contains the given property.</param>
        /// <param name="pi">PropertyInfo that defines the property to draw from source and the attributes on it.</param>
        public virtual void Populate(CacheItemBase source, PropertyInfo pi)
        {
            CacheField cf = null;
            // The first CacheField attribute found on the property is used.
            foreach (Attribute a in pi.GetCustomAttributes(false))
            {
                if (a is CacheField)
                {
                    cf = a as CacheField;
                    break;
                }
            }
            if (cf == null) throw new InvalidOperationException(
                    "Attempted to call Populate(PropertyInfo) on a property that was not tagged with a CacheField() attribute"
                );
            ItemId = source.ItemId;
            PropertyName = pi.Name;
            if (ItemFieldId == 0) // haven't gotten it from database or user yet. 
            {
                Field knownField = source.TryGetKnownField(PropertyName);
                if (knownField != null)
                    ItemFieldId = knownField.ItemFieldId;
            }
            PropertyReflectedTypeName = ReflectionCache.GetFullTypeName(pi.PropertyType);
            PropertyValue = pi.GetValue(source, null);
            Truncate = cf.Truncate;
            // Applied before the value is written so stored and in-memory text agree.
            TruncateCheck();
            Searchable = cf.Searchable;
            Queryable = cf.Queryable;
            RelativeWeight = cf.RelativeWeight;
            // Fields read from a collection instead get a GUID or given name, which is their key
            // in _knownFields.
            CollectionSpecificName = String.Empty; // empty string explicitly denotes not from collection. 
        }

        /// <summary>
        /// Converts this Field to a database record. Useful for updating, inserting, and deleting data. 
        /// </summary>
        /// <param name="record"></param>
        public virtual void SetRecord(DataRow record)
        {
            record.SetField("itemFieldId", ItemFieldId);
            record.SetField("itemId", ItemId);

            record.SetField("propertyName", PropertyName);
            // CacheParent must be set and the type must already be registered in TypeCache.
            record.SetField("propertyTypeId", CacheParent.TypeCache[PropertyReflectedTypeName]);
            TruncateCheck();
            byte[] bin = ReflectionCache.GetBytesForObject(PropertyValue);
            record.SetField("propertyValue", bin);
            // Text is written only for searchable or queryable fields, keeping the column empty
            // for the rest.
            record.SetField("propertyValueAsString",
                            Searchable || Queryable
                                ? PropertyValueAsString
                                : String.Empty);
            record.SetField("propertyValueLength", PropertyValueLength);
            record.SetField("relativeWeight", (double) RelativeWeight);
            record.SetField("searchable", Searchable);
            record.SetField("queryable", Queryable);
            record.SetField("collectionSpecificName", CollectionSpecificName);
        }

        public override bool Equals(object obj)
        {
            if (obj is Field)
            {
                Field other = (Field) obj;
                // Null values compare equal only to null; value
                // equality uses the type's Equals, so arrays compare by reference.
                return other.ItemId.Equals(ItemId) && String.Equals(other.PropertyName, PropertyName) &&
                       Object.Equals(other.PropertyValue, PropertyValue);
            }
            return false;
        }

        private void TruncateCheck()
        {
            // Strings of 1024 characters or more are cut to 1022, e.g. 1500 becomes 1022; strings
            // of exactly 1023 stay as they are.
            if (Truncate && PropertyValue is String && PropertyValueAsString.Length >= 1024)
                PropertyValue = PropertyValueAsString.Substring(0, 1022);
        }

        public override int GetHashCode()
        {
            // Hash follows ItemFieldId though Equals ignores it, so equal fields with different
            // ids hash differently.
            return ItemFieldId.GetHashCode();
        }
    }
}
