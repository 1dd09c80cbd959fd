/*
 * Base type for every traced object that sits on a sheet. It holds the object's address, the home
 * address used to show it in relative form, whether its workbook is open, and its start position
 * and text in the parent formula. The live-range constructor also records a defined name for the
 * range. When such a name exists, it replaces the address and the header in display.
 */
using Newtonsoft.Json;
using MITEZA.ExcelWrappers;
using System;

namespace MITEZA.Trace.Models
{
    public abstract class ExcelSheetObject : IExpression
    {
        public Guid Id { get; private set; }
        public bool IsWorkbookOpen;
        public ExcelAddressData AddressData { get; protected set; }
        public ExcelAddressData RootAddressData { get; private set; }
        public int IndexStart { get; private set; }
        public string OriginalExpressionString { get; private set; }
        public string RangeName { get; private set; }

        public abstract TraceObjectType TraceType { get; }
        public abstract string Header { get; }
        public abstract string Value { get; }

        /// <summary>
        /// Address-only constructor: Id stays Guid.Empty and RangeName stays null, so display falls
        /// back to the address.
        /// </summary>
        internal ExcelSheetObject(string displayAddress, int start, string originalStr)
        {
            AddressData = new ExcelAddressData() { RangeAddress = displayAddress };            
            IndexStart = start;
            OriginalExpressionString = originalStr;
            this.IsWorkbookOpen = false;
        }

        internal ExcelSheetObject(FENDALIO.ExcelWrappers.Range range, ExcelAddressData originalAddressData, bool isWorkbookOpen, ExcelAddressData rootAddressData, int start, string originalStr)
        {
            this.Id = Guid.NewGuid();
            // A caller-supplied address is used as given; when it is null, the address is built
            // from the range.
            this.AddressData = originalAddressData ?? new ExcelAddressData(range);
            this.RootAddressData = rootAddressData;

            IsWorkbookOpen = isWorkbookOpen;
            IndexStart = start;
            OriginalExpressionString = originalStr;

            string name;
            if (range.TryGetNameString(out name))
            {
                // Names with this fixed prefix are not recorded, so those ranges are shown by
                // address.
                if (!name.StartsWith("CIQANR"))
                {
                    RangeName = name;
                }
            }
        }

        public string DisplayAddress
        {
            get
            {
                if (!string.IsNullOrEmpty(RangeName))
                {
                    return OriginalExpressionString;
                }
                return this.AddressData.ToString(RootAddressData, this.IsWorkbookOpen);
            }
        }

        public string DisplayHeader
        {
            get
            {
                if (!string.IsNullOrEmpty(RangeName))
                {
                    return RangeName;
                }
                return Header;
            }
        }

        /// <summary>
        /// Uses the address's plain ToString instead of the root-relative form that DisplayAddress
        /// uses. It falls back to DisplayAddress only when AddressData is null.
        /// </summary>
        public string FullAddress
        {
            get
            {
                if (AddressData != null)
                {
                    return AddressData.ToString();
                }
                return DisplayAddress;
            }
        }

    }
}
