/*
 * Base for cell style descriptors that pair an ICellStyle with a name and an Id, all three
 * required at construction. Identity rests on Id alone: two descriptors are equal when they share
 * the same runtime type and Id, whatever their names or styles, and the hash and both operators
 * follow that rule. Subclasses decide whether the descriptor can be edited or deleted and what it
 * is a copy of.
 */
using MITEZA.Localization;
using System;

namespace FENDALIO.QuickKeysCycles
{
    public abstract class CellStyleDescriptorBase : ICellStyleDescriptor, INamedItem
    {
        #region Equality & Operators

        /// <summary>
        /// Called only from Equals(object) after the null and type checks, so other is never null
        /// here.
        /// </summary>
        protected bool Equals(CellStyleDescriptorBase other)
        {
            return string.Equals(this.Id, other.Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The runtime types must match exactly, so a descriptor and one of a different
            // subclass with the same Id are unequal.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((CellStyleDescriptorBase)obj);
        }

        public override int GetHashCode()
        {
            // The hash uses only Id, matching Equals. Id has a private setter and is set only in
            // the constructor, so the hash stays fixed while Name and Style change.
            return this.Id == null ? 0 : this.Id.GetHashCode();
        }

        public static bool operator ==(CellStyleDescriptorBase left, CellStyleDescriptorBase right)
        {
            // object.Equals handles nulls: two nulls are equal, a single null is not, and
            // otherwise it calls the override above.
            return object.Equals(left, right);
        }

        public static bool operator !=(CellStyleDescriptorBase left, CellStyleDescriptorBase right)
        {
            return !object.Equals(left, right);
        }

        #endregion

        public abstract bool CanBeDeleted { get; }
        public abstract bool CanBeEdited { get; }
        public abstract string CopyOf { get; }

        /// <summary>
        /// Each argument must be non-null. The exception's parameter name is a localized caption.
        /// </summary>
        protected CellStyleDescriptorBase(ICellStyle style, string name, string id)
        {
            if (style == null)
            {
                throw new ArgumentNullException(ResourceStrings.QuickKeys_styleParamCaption);
            }

            if (name == null)
            {
                throw new ArgumentNullException(ResourceStrings.QuickKeys_nameCaption);
            }

            if (id == null)
            {
                throw new ArgumentNullException(ResourceStrings.QuickKeys_idParamCaption);
            }

            this.Style = style;
            this.Name = name;
            this.Id = id;
        }

        public ICellStyle Style { get; protected set; }

        public string Id { get; private set; }

        public string Name { get; protected set; }

        public override string ToString()
        {
            return this.Name;
        }

    }
}
