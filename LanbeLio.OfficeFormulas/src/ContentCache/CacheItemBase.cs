/*
 * Base for objects stored in the content cache. Reflection over attributed properties turns an
 * item into Field and BinaryField entries held in _knownFields, and turns its child items into
 * ParentChildRel links. Fields and BinaryFields show current property values only after
 * ParseFields has run. SetField, SetSubItem and RemoveField work the other way, pushing loaded
 * fields and children back into properties found through ReflectedTypeName. FlattenChildren and
 * GetParentChildRels walk CacheChildItem and CacheChildItemsCollection properties depth first, and
 * as they are enumerated they set HasSubItems and ParentItemId on the items they visit. Equals
 * parses the fields of both items and then compares fields and descendants.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LanbeLio.OfficeFormulas.ContentCache
{
    public abstract class CacheItemBase
    {
        /// <summary>
        /// Cached type name. While it is empty, ReflectedTypeName computes it from the runtime type
        /// on first read. The setter can store any other name, and SetField, SetSubItem and
        /// RemoveField look up properties on the type resolved from that name.
        /// </summary>
        private string _reflectedTypeName = string.Empty;
        /// <summary>
        /// One key space for all known fields: plain and binary fields are keyed by property name,
        /// and collection elements by CollectionSpecificName. ParseFields, SetField and RemoveField
        /// keep it in step with the properties.
        /// </summary>
        protected Dictionary<string, Field> _knownFields = new Dictionary<string, Field>();

        #region Basic Defs
        public CacheItemBase()
        {
            HasSubItems = false;
            HasBinaryFields = false;
        }

        public ContentCache CacheParent { get; set; }

        public int ItemId { get; set; }

        public int ParentItemId { get; set; }

        /// <summary>
        /// Assigning null or an empty string makes the next read fall back to the runtime type
        /// name.
        /// </summary>
        public string ReflectedTypeName
        {
            get
            {
                if (string.IsNullOrEmpty(_reflectedTypeName))
                    _reflectedTypeName = ReflectionCache.GetFullTypeName(GetType());
                return _reflectedTypeName;
            }
            set { _reflectedTypeName = value; }
        }

        public bool HasSubItems { get; set; }

        public bool HasBinaryFields { get; set; }

        public bool IsRoot { get; set; }

        public double HitRatio { get; set; }

        #endregion

        #region Fields and BinaryFields Collections
        /// <summary>
        /// Fields that should be stored in the SQL 'itemFields' table.
        /// </summary>
        public virtual List<Field> Fields
        {
            // Builds a new list on each read, so it includes collection elements and reflects
            // property values only as of the last ParseFields or SetField.
            get { return _knownFields.Values.Where(f => !(f is BinaryField)).ToList(); }
        }

        /// <summary>
        /// Fields that should be stored in the SQL 'itemBinaryFields' table.
        /// </summary>
        public virtual List<Field> BinaryFields
        {
            // Filters by runtime type, so a BinaryField added through SetField appears here and
            // not in Fields.
            get { return _knownFields.Values.Where(f => f is BinaryField).ToList(); }
        }
        #endregion

        #region Inferring field values from data
        /// <summary>
        /// Infer fields from the current scope/item, extract their CacheField attributes, and populated known fields to use for
        /// writing to database. 
        /// </summary>
        public virtual void ParseFields()
        {
            // A CacheField or CacheFieldCollection attribute ends the scan of that property's
            // attributes. A property that IsSet reports as unset loses any earlier entry, so
            // clearing a property drops its field on the next parse.
            PropertyInfo[] pis = ReflectionCache.GetProperties(GetType());
            // Get all properties and check for fields metadata
            foreach (PropertyInfo pi in pis)
            {
                foreach (Attribute attr in pi.GetCustomAttributes(true))
                {
                    if (attr is CacheField)
                    {
                        if (ReflectionCache.IsSet(pi, this))
                        {
                            // The old entry is still in _knownFields while Populate runs, so
                            // Populate can copy its ItemFieldId through TryGetKnownField when the
                            // new field's ItemFieldId is 0, before the entry is replaced below.
                            Field f = ReflectionCache.GetNewObject<Field>();
                            f.ItemParent = this;
                            f.CacheParent = CacheParent;
                            f.Populate(this, pi);
                            // Remove-then-Add replaces the entry, because Dictionary.Add alone
                            // throws on a key that already exists.
                            if (_knownFields.ContainsKey(f.PropertyName))
                                _knownFields.Remove(f.PropertyName);
                            _knownFields.Add(f.PropertyName, f);
                        }
                        else
                        {
                            // The property is unset, so the entry from an earlier parse is dropped
                            // and is not written again.
                            if (_knownFields.ContainsKey(pi.Name))
                                _knownFields.Remove(pi.Name);
                        }
                        break;
                    }
                    if (attr is CacheBinaryField)
                    {
                        if (ReflectionCache.IsSet(pi, this))
                        {
                            // Once set here, HasBinaryFields is never reset by ParseFields, even
                            // if the binary property is later unset.
                            if (!HasBinaryFields)
                                HasBinaryFields = true;

                            BinaryField bf = ReflectionCache.GetNewObject<BinaryField>();
                            bf.Populate(this, pi);
                            bf.ItemParent = this;
                            bf.CacheParent = CacheParent;
                            // An empty CollectionSpecificName makes HasField, SetField and
                            // RemoveField key this field by its property name.
                            bf.CollectionSpecificName = string.Empty;
                            if (_knownFields.ContainsKey(bf.PropertyName))
                                _knownFields.Remove(bf.PropertyName);
                            _knownFields.Add(bf.PropertyName, bf);
                        }
                        else
                        {
                            if (_knownFields.ContainsKey(pi.Name))
                                _knownFields.Remove(pi.Name);
                        }

                    }
                    // Parse collection and get the items. 
                    if (attr is CacheFieldCollection)
                    {
                        // The elements are stored in _knownFields by reference, so the name and
                        // type assignments below change the collection's own Field objects.
                        IEnumerable<Field> collectionItems = pi.GetValue(this, null) as IEnumerable<Field>;
                        // Deferred query that runs only at the pruning loop below, after the
                        // current elements are added, so it sees both old and new entries for this
                        // property.
                        IEnumerable<Field> prevFields =
                            _knownFields.Values.Where(f => f.PropertyName == pi.Name);
                        
                        // With a null collection the code moves on to the next property without
                        // pruning, so entries from an earlier parse stay known.
                        if (collectionItems == null) break;
                        foreach (Field f in collectionItems)
                        {
                            f.ItemParent = this;
                            f.CacheParent = CacheParent;
                            f.PropertyName = pi.Name;
                            // Each element needs a non-null PropertyValue. The stored type name
                            // comes from the value's runtime type, not from the property type.
                            f.PropertyReflectedTypeName = ReflectionCache.GetFullTypeName(f.PropertyValue.GetType());

                            // A missing name gets a new GUID in "N" form (32 hex digits), written
                            // onto the element itself. The same element then keeps the same key on
                            // later parses, and the lookup below can recover its earlier
                            // ItemFieldId.
                            if (string.IsNullOrWhiteSpace(f.CollectionSpecificName))
                                f.CollectionSpecificName = System.Guid.NewGuid().ToString("N");
                            Field knownField = TryGetKnownField(f.CollectionSpecificName);
                            if (knownField != null)
                                f.ItemFieldId = knownField.ItemFieldId;
                            if (_knownFields.ContainsKey(f.CollectionSpecificName))
                                _knownFields.Remove(f.CollectionSpecificName);
                            _knownFields.Add(f.CollectionSpecificName, f);
                        }
                        
                        if (prevFields == null) break;
                        // ToList takes a snapshot because removing from _knownFields while the
                        // query enumerates its Values would throw. An old entry is dropped unless
                        // the collection holds an equal Field by Field.Equals (same ItemId,
                        // PropertyName and value); current elements always match themselves.
                        foreach (Field f in prevFields.ToList())
                        {
                            if (!collectionItems.Contains(f))
                                _knownFields.Remove(f.CollectionSpecificName);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Used for updating this CacheItemBase from a Field property from a source other than the object
        /// </summary>
        /// <param name="f"></param>
        public virtual void SetField(Field f)
        {
            // Dictionary.Add throws ArgumentException on a key that is already known, so a known
            // field must go through RemoveField first; HasField uses the same key rule.
            if (string.IsNullOrWhiteSpace(f.CollectionSpecificName))
                _knownFields.Add(f.PropertyName, f);
            else
                _knownFields.Add(f.CollectionSpecificName, f);
            // If no property of the type named by ReflectedTypeName matches the field's
            // PropertyName, only the dictionary entry is added.
            PropertyInfo propInfo = ReflectionCache.GetProperties(ReflectionCache.GetTypeFromName(ReflectedTypeName)).Where(
               p => p.Name == f.PropertyName).FirstOrDefault();
            // A collection element is appended to the property's existing ICollection<Field>,
            // which must not be null; any other field overwrites the property with its
            // PropertyValue.
            if (propInfo != null)
                if (!string.IsNullOrWhiteSpace(f.CollectionSpecificName))
                    ((ICollection<Field>)propInfo.GetValue(this, null)).Add(f);
                else
                    propInfo.SetValue(this, f.PropertyValue, null);
        }

        /// <summary>
        /// Used for updating this CacheItemBase from a CacheItemBase from a source other than the object
        /// </summary>
        /// <param name="relInfo"></param>
        public virtual void SetSubItem(ParentChildRel relInfo)
        {
            // Nothing changes when no property has relInfo.PropertyName.
            PropertyInfo propInfo = ReflectionCache.GetProperties(ReflectionCache.GetTypeFromName(ReflectedTypeName)).Where(
                p => p.Name == relInfo.PropertyName).FirstOrDefault();
            if (propInfo != null)
            {
                if (relInfo.IsFromCollection)
                {
                    object collection = propInfo.GetValue(this, null);
                    if (collection == null)
                    {
                        // A newly built collection is assigned back to the property before the
                        // child is added to it.
                        collection = ReflectionCache.GetNewObject(propInfo.PropertyType);
                        propInfo.SetValue(this, collection, null);
                    }
                    // Add is resolved by name at run time, so the collection property only needs a
                    // public Add method that accepts the child.
                    collection.GetType().GetMethod("Add").Invoke(collection, new[] { relInfo.Child });
                }
                else
                    propInfo.SetValue(this, relInfo.Child, null);
            }
        } 

        /// <summary>
        /// Clear a bad Field out of the CacheItemBase
        /// </summary>
        /// <param name="f"></param>
        public virtual void RemoveField(Field f)
        {
            // A collection element is removed by its collection-specific name and taken out of
            // its collection; other fields are removed by property name.
            if (!string.IsNullOrWhiteSpace(f.CollectionSpecificName))
                _knownFields.Remove(f.CollectionSpecificName);
            else
                _knownFields.Remove(f.PropertyName);
            // After the entry is removed, a collection element is taken out of its collection by
            // Field.Equals, and any other field's property is set to null.
            PropertyInfo propInfo = ReflectionCache.GetProperties(ReflectionCache.GetTypeFromName(ReflectedTypeName)).Where(
                p => p.Name == f.PropertyName).FirstOrDefault();
            if (propInfo != null)
                if (!string.IsNullOrWhiteSpace(f.CollectionSpecificName))
                {
                    ICollection<Field> collection = propInfo.GetValue(this, null) as ICollection<Field>;
                    if (collection != null)
                        collection.Remove(f);
                }
                else
                    propInfo.SetValue(this, null, null);
        }

        /// <summary>
        /// Check if CacheItemBase already contains/known Field.
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        public virtual bool HasField(Field f)
        {
            // Uses the same key rule as SetField and RemoveField.
            if (!string.IsNullOrWhiteSpace(f.CollectionSpecificName))
                return _knownFields.ContainsKey(f.CollectionSpecificName);
            return _knownFields.ContainsKey(f.PropertyName);
        }

        #endregion

        #region Database Helper Functions
        /// <summary>
        /// Populate from a record in the itemData table.
        /// </summary>
        /// <param name="dr"></param>
        public virtual void Populate(IDataReader dr)
        {
            // A NULL parentItemId leaves ParentItemId as it was, which is 0 on a new instance. The
            // itemId, hasSubItems and hasBinaryFields columns must be present and non-null.
            if (!dr.IsDBNull(dr.GetOrdinal("parentItemId")))
                ParentItemId = dr.GetInt32(dr.GetOrdinal("parentItemId"));
            ItemId = dr.GetInt32(dr.GetOrdinal("itemId"));
            HasSubItems = dr.GetBoolean(dr.GetOrdinal("hasSubItems"));
            HasBinaryFields = dr.GetBoolean(dr.GetOrdinal("hasBinaryFields"));
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Returns the field wit hthe given property name, or returns null if it is not in the dictionary.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual Field TryGetKnownField(string propertyName)
        {
            Field f = null;
            // The key is either a property name or a CollectionSpecificName. A null key makes the
            // Dictionary throw ArgumentNullException.
            if (_knownFields.TryGetValue(propertyName, out f))
                return f;
            return null;
        }
        #endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            // Parses the fields of both items before comparing, so Equals changes _knownFields
            // of both.
            if (obj is CacheItemBase)
            {
                var other = obj as CacheItemBase;
                ParseFields();
                other.ParseFields();
                // Items can match only with equal ItemId and type name. GetHashCode uses ItemId
                // alone, which keeps equal items hashing alike.
                if (ItemId == other.ItemId &&
                    ReflectedTypeName.Equals(other.ReflectedTypeName))
                {
                    // Each of this item's fields needs an equal field with the same ItemFieldId in
                    // other. A missing match yields null, and Field.Equals(null) is false. Fields
                    // that exist only in other are not checked.
                    foreach (Field f in Fields)
                    {
                        if (!f.Equals(other.Fields.Where(f2 => f.ItemFieldId == f2.ItemFieldId).FirstOrDefault())) return false;
                    }
                    // BinaryField.Equals compares only ItemFieldId, so this checks only that other
                    // has a binary field with each id.
                    foreach (BinaryField bf in BinaryFields)
                        if (!bf.Equals(other.BinaryFields.Where(f2 => bf.ItemFieldId == f2.ItemFieldId).FirstOrDefault())) return false;
                    // otherChildren includes other itself, while thisChildren leaves out this.
                    // Both are lazy, so otherChildren is walked again for each child, and each
                    // walk sets HasSubItems on the items it visits.
                    IEnumerable<CacheItemBase> otherChildren = FlattenChildren(other);
                    IEnumerable<CacheItemBase> thisChildren = FlattenChildren(this, false);
                    foreach (CacheItemBase child in thisChildren)
                    {
                        CacheItemBase otherChild = otherChildren.Where(cib2 => cib2.ItemId == child.ItemId).FirstOrDefault();
                        if (otherChild == null) return false;
                        // The recursive Equals parses the children's fields again and compares
                        // their own descendants.
                        if (!child.Equals(otherChild)) return false;
                    }
                    return true;
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            return ItemId.GetHashCode();
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Lazy depth-first walk: first the item (when includeItemItself is true), then, for each
        /// child property in GetProperties order, the child and its whole subtree. Example: root R
        /// with a CacheChildItem property holding A, and a later collection holding B (whose child
        /// is D) and C, yields R, A, B, D, C. Nothing runs until the result is enumerated.
        /// </summary>
        public static IEnumerable<CacheItemBase> FlattenChildren(CacheItemBase item, bool includeItemItself = true)
        {
            if (includeItemItself)
                yield return item;
            PropertyInfo[] pis = ReflectionCache.GetProperties(item.GetType());
            // Get all properties and check for fields metadata
            foreach (PropertyInfo pi in pis)
            {
                // Every attribute of each property is examined until a child attribute is
                // found.
                foreach (Attribute attr in pi.GetCustomAttributes(true))
                {
                    if (attr is CacheChildItem)
                    {
                        CacheItemBase ci = pi.GetValue(item, null) as CacheItemBase;
                        if (ci == null) break;
                        item.HasSubItems = true;
                        IEnumerable<CacheItemBase> children = FlattenChildren(ci);
                        if (children == null) break;
                        foreach (CacheItemBase c in children)
                            yield return c;
                        break;
                    }
                    if (attr is CacheChildItemsCollection)
                    {
                        IEnumerable<CacheItemBase> children = pi.GetValue(item, null) as IEnumerable<CacheItemBase>;
                        if (children == null) break;
                        item.HasSubItems = true;
                        foreach (CacheItemBase ci in children)
                        {
                            IEnumerable<CacheItemBase> grandchildren = FlattenChildren(ci);
                            if (grandchildren == null) continue;
                            foreach (CacheItemBase c in grandchildren)
                                yield return c;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Eager: each root is flattened into one LinkedList right away, so the HasSubItems changes
        /// happen at the call, and an item reachable from two roots appears twice.
        /// </summary>
        public static IEnumerable<CacheItemBase> FlattenChildren(IEnumerable<CacheItemBase> items)
        {
            LinkedList<CacheItemBase> allBaseItems = new LinkedList<CacheItemBase>();
            foreach (CacheItemBase cib in items)
            {
                IEnumerable<CacheItemBase> flattened = FlattenChildren(cib);
                foreach (CacheItemBase f in flattened)
                    allBaseItems.AddLast(f);
            }
            return allBaseItems;
        }

        /// <summary>
        /// First yields the item itself as a root rel with ParentItemId 0 and an empty
        /// PropertyName, then one rel per descendant, depth first. Example: R (ItemId 5) whose
        /// child A (7) holds B (9) yields (0, R), (5, A), (7, B). Enumeration also writes
        /// ParentItemId on each child and HasSubItems on each parent.
        /// </summary>
        public static IEnumerable<ParentChildRel> GetParentChildRels(CacheItemBase item)
        {
            yield return new ParentChildRel { ParentItemId = 0, Child = item, PropertyName = String.Empty, IsFromCollection = false };
            PropertyInfo[] pis = ReflectionCache.GetProperties(item.GetType());
            // Get all properties and check for fields metadata
            foreach (PropertyInfo pi in pis)
            {
                foreach (Attribute attr in pi.GetCustomAttributes(true))
                {
                    if (attr is CacheChildItem)
                    {
                        CacheItemBase ci = pi.GetValue(item, null) as CacheItemBase;
                        if (ci == null) break;
                        item.HasSubItems = true;
                        ci.ParentItemId = item.ItemId;
                        // The child is reported with this item as parent; its own descendants
                        // come from the recursive call with their own parents.
                        yield return new ParentChildRel
                        {
                            ParentItemId = item.ItemId,
                            Child = ci,
                            PropertyName = pi.Name,
                            IsFromCollection = false
                        };
                        // Skip(1) drops the child's own root rel, whose ParentItemId of 0 would
                        // repeat the rel just yielded with a wrong parent.
                        IEnumerable<ParentChildRel> children = GetParentChildRels(ci).Skip(1);
                        if (children == null) break;
                        foreach (ParentChildRel c in children)
                        {
                            yield return c;
                        }
                        break;
                    }
                    if (attr is CacheChildItemsCollection)
                    {
                        IEnumerable<CacheItemBase> children = pi.GetValue(item, null) as IEnumerable<CacheItemBase>;
                        if (children == null) break;
                        item.HasSubItems = true;
                        foreach (CacheItemBase ci in children)
                        {
                            ci.ParentItemId = item.ItemId;
                            yield return new ParentChildRel
                            {
                                ParentItemId = item.ItemId,
                                Child = ci,
                                PropertyName = pi.Name,
                                IsFromCollection = true
                            };
                            // Skip(1) drops each element's root rel for the same reason.
                            IEnumerable<ParentChildRel> grandchildren = GetParentChildRels(ci).Skip(1);
                            if (grandchildren == null) continue;
                            foreach (ParentChildRel c in grandchildren)
                            {
                                yield return c;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects each parent and child id once. For the example above the result is {0, 5, 7,
        /// 9}, where 0 comes from the root rel. Enumerating rels here also sets the ParentItemId
        /// and HasSubItems values that GetParentChildRels writes.
        /// </summary>
        public static IEnumerable<int> GetUniqueItemIdsFromParentChildRels(IEnumerable<ParentChildRel> rels)
        {
            HashSet<int> uids = new HashSet<int>();
            foreach (ParentChildRel p in rels)
            {
                if (!uids.Contains(p.ParentItemId))
                    uids.Add(p.ParentItemId);
                if (!uids.Contains(p.Child.ItemId))
                    uids.Add(p.Child.ItemId);
            }
            return uids;
        }
        #endregion
    }

}
