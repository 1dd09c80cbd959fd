using System.Collections.Generic;

namespace FENDALIO.Linking.NamedRange
{
  /// <summary>
  /// Represents all input that was stored over multiple runs for the deletion of named-ranges
  /// </summary>
  public class NameToDeleteCache
  {
    private Dictionary<string, WorkbookNamedRangeCache> _namedRangeCache;

    public NameToDeleteCache()
    {
      _namedRangeCache = new Dictionary<string, WorkbookNamedRangeCache>();
    }

    /// <summary>
    /// Checks if a WorkbookNamedRangeCache is empty based on the given filePath
    /// </summary>
    /// <param name="filePath">File path of the workbook</param>
    /// <returns>
    /// true if found and it does not contain a value else false
    /// </returns>
    /// <exception cref="System.IndexOutOfRangeException">Throws this exception if the filePath is not contained</exception>
    public bool IsEmpty(string filePath)
    {
      WorkbookNamedRangeCache cache = null;

      if (_namedRangeCache.TryGetValue(filePath, out cache))
      {
        return cache.IsEmpty();
      }

      throw new System.IndexOutOfRangeException();
    }

    /// <summary>
    /// Checks if a filePath is a key in the NameToDeleteCache
    /// </summary>
    /// <param name="filePath">File path of the workbook</param>
    /// <returns>True if filePath is a key in the NameToDeleteCache</returns>
    public bool Contains(string filePath)
    {
      return _namedRangeCache.ContainsKey(filePath);
    }

    /// <summary>
    /// Checks if a filepath is in the NameToDeleteCache and if the given name is in the WorkbookToNameCache associated with the filepath
    /// </summary>
    /// <param name="filePath">File path of the workbook</param>
    /// <param name="name">Name of the name range</param>
    /// <returns>Returns True if the filepath and name are both in the cache False otherwise</returns>
    public bool Contains(string filePath, string name)
    {
      WorkbookNamedRangeCache cache = null;

      return _namedRangeCache.TryGetValue(filePath, out cache) && cache.Contains(name);
    }

    /// <summary>
    /// Adds a name to a named range cache if the file path already exist else creates a new named range cache
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="name"></param>
    public void Add(string filePath, string name)
    {
      WorkbookNamedRangeCache cache = null;
      if (_namedRangeCache.TryGetValue(filePath, out cache))
      {
        cache.Add(name);
      }
      else
      {
        var wkCache = new WorkbookNamedRangeCache();
        wkCache.Add(name);
        _namedRangeCache.Add(filePath, wkCache);
      }
    }

    /// <summary>
    /// Removes the filePath from the cache
    /// </summary>
    /// <param name="filePath">File path of the workbook</param>
    /// <returns>True if removed false otherwise</returns>
    public bool Remove(string filePath)
    {
      return _namedRangeCache.Remove(filePath);
    }

    /// <summary>
    /// Removes a name from the WorkbookToNameCache based on a key match (filePath)
    /// </summary>
    /// <param name="filePath">File path of the workbook</param>
    /// <param name="name">Name of the name range</param>
    /// <returns>Returns True if remove false otherwise</returns>
    /// <exception cref="System.IndexOutOfRangeException">Throws this exception if the filePath is not contained</exception>
    public bool Remove(string filePath, string name)
    {
      WorkbookNamedRangeCache cache = null;

      if (_namedRangeCache.TryGetValue(filePath, out cache))
      {
        return cache.Remove(name);
      }

      throw new System.IndexOutOfRangeException();
    }

    /// <summary>
    /// Gets a list of names for a specific workbook
    /// </summary>
    /// <param name="filePath">File path of the workbook</param>
    /// <returns>A list of strings containing names of named-ranges associated with the workbook</returns>
    /// <exception cref="System.IndexOutOfRangeException">Throws this exception if the filePath is not contained</exception>
    public List<string> GetNameList(string filePath)
    {
      WorkbookNamedRangeCache cache = null;

      if (_namedRangeCache.TryGetValue(filePath, out cache))
      {
        return cache.ToList();
      }

      throw new System.IndexOutOfRangeException();
    }

    /// <summary>
    /// Removes all entries in NameToDeleteCache
    /// </summary>
    public void Clear()
    {
      _namedRangeCache.Clear();
    }
  }
}
