/*
 * Wraps a DynamicSharedMemoryManager built from a name, size bounds and a timeout, and forwards
 * each member to it; the virtual members let subclasses substitute behavior. Dispose releases the
 * manager, after which the other members act on a disposed object.
 */
using FENDALIO.IPC.SharedMemory;
using System;

namespace FENDALIO.Linking.NamedRange
{
  public class NameRangeSharedMemory : IDisposable
  {
    private DynamicSharedMemoryManager _namedRangeSharedMemory;

    public NameRangeSharedMemory(string name, long minimumSize, long maximumSize, int timeout)
    {
      _namedRangeSharedMemory = new DynamicSharedMemoryManager(name, minimumSize, maximumSize, timeout);
    }

    public virtual void SetSharedMemoryData<T>(T data)
    {
      _namedRangeSharedMemory.WriteBinaryObject(data);
    }

    public virtual T GetSharedMemoryData<T>()
    {
      return _namedRangeSharedMemory.ReadBinaryObject<T>();
    }

    public bool DataAvailable { get { return _namedRangeSharedMemory.DataAvailable; } }

    public virtual void Clear()
    {
      _namedRangeSharedMemory.Clear();
    }

    public void Dispose()
    {
      _namedRangeSharedMemory.Dispose();
    }
  }
}
