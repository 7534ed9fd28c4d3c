/*
 * Holds a key count that starts at 3 and the list of memory entries.
 */
using System.Collections.Generic;

public class MemoriesInfo
{
    public int keyNum = 3;
    public List<MemoryInfo> memoryInfos = new List<MemoryInfo>();

    public int KeyNum
    {
        get { return keyNum; }
        set { keyNum = value; }
    }

    public List<MemoryInfo> MemoryInfos
    {
        get
        {
            // Recreates the list if it was set to null, so callers always get a list to add to.
            if (memoryInfos == null)
            {
                memoryInfos = new List<MemoryInfo>();
            }

            return memoryInfos;
        }
        set { memoryInfos = value; }
    }
}
