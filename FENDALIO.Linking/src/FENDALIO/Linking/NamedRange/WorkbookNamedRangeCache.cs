using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.Linking.NamedRange
{
  /// <summary>
  /// Represents all the named-ranges associated with a given workbook
  /// </summary>
  /// <remarks> Uses a HashSet as a way to hold strings with unique entries </remarks>
  public class WorkbookNamedRangeCache
  {
    private HashSet<string> _newNameList;

    public WorkbookNamedRangeCache()
    {
      _newNameList = new HashSet<string>();
    }

    /// <summary>
    /// Checks if a name is in the hashset/cache
    /// </summary>
    /// <param name="name">Name of Named-Range</param>
    /// <returns>True if name is in the hashset/cache false otherwise</returns>
    /// <remarks>Uses a HashSet as a way to hold strings with unique entries</remarks>
    public bool Contains(string name)
    {
      return _newNameList.Contains(name);
    }

    /// <summary>
    /// Adds a name to the hashset/cache
    /// </summary>
    /// <param name="name">Name of Named-Range</param>
    /// <returns>True if added false otherwise</returns>
    /// <remarks> Uses a HashSet as a way to hold strings with unique entries</remarks>
    public bool Add(string name)
    {
      return _newNameList.Add(name);
    }

    /// <summary>
    /// Removes a name from the hashset/cache
    /// </summary>
    /// <param name="name">Name of Named-Range</param>
    /// <returns>True if the item was removed false otherwise</returns>
    /// <remarks> Uses a HashSet as a way to hold strings with unique entries </remarks>
    public bool Remove(string name)
    {
      return _newNameList.Remove(name);
    }

    /// <summary>
    /// Checks if the hashset/cache is empty
    /// </summary>
    /// <returns>True if hashset/cache contains no items Count == 0</returns>
    /// <remarks> Uses a HashSet as a way to hold strings with unique entries </remarks>
    public bool IsEmpty()
    {
      return _newNameList.Count == 0;
    }

    /// <summary>
    /// Converts the hashset to a list of strings
    /// </summary>
    /// <returns>The converted list</returns>
    /// <remarks> Uses a HashSet as a way to hold strings with unique entries </remarks>
    public List<string> ToList()
    {
      return _newNameList.ToList();
    }
  }
}
