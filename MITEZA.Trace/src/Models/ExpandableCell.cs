/*
 * Gives cells that can be expanded in the trace tree a parent link and uses it to find cycles.
 * Each node lazily builds a cached set of full addresses from the root down to itself: it copies
 * its parent's set and adds its own address. Because the set is cached, Parent must be set before
 * the first read.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace MITEZA.Trace.Models
{
    public abstract class ExpandableCell : BasicCell, IExpandable
    {
        [JsonIgnore]
        [ComVisible(false)]
        public IExpandable Parent;

        [JsonIgnore]
        [ComVisible(false)]
        private HashSet<string> _traversalPath;

        protected ExpandableCell(FENDALIO.ExcelWrappers.Cell cell, MITEZA.ExcelWrappers.ExcelAddressData originalAddress, bool isWbOpen, MITEZA.ExcelWrappers.ExcelAddressData rootAddressData, int start, string originalStr) : base(cell, originalAddress, isWbOpen, rootAddressData, start, originalStr)
        {
        }

        [JsonIgnore]
        [ComVisible(false)]
        public ISet<string> TraversalPath
        {
            get
            {
                if (_traversalPath == null)
                {
                    if (Parent != null)
                    {
                        _traversalPath = new HashSet<string>(Parent.TraversalPath);
                    }
                    else
                    {
                        _traversalPath = new HashSet<string>();
                    }
                    _traversalPath.Add(this.FullAddress);
                }

                return _traversalPath;
            }
        }

        /// <summary>
        /// A node is circular when its address is already on its parent's path. For example, in the
        /// chain A1 → B1 → A1, the second A1 finds A1 in B1's path {A1, B1}.
        /// </summary>
        public bool IsCircular
        {
            get
            {
                return Parent != null && Parent.TraversalPath != null && Parent.TraversalPath.Contains(this.FullAddress);
            }
        }

    }
}
