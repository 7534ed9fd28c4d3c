/*
 * Holds the memories save record: how many keys the player has earned and which memories have been
 * read, loaded by Init and written by WriteData through RecordManager.
 */
using UnityEngine;

public class MemoriesManager
{
    private static MemoriesManager instance;
    private MemoriesInfo info;

    public static MemoriesManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MemoriesManager();
            }
            return instance;
        }
        set { instance = value; }
    }

    public MemoriesInfo Info
    {
        get { return info; }
        set
        {
            // Null is replaced by an empty MemoriesInfo, so Info is non-null after any assignment,
            // though it stays null until Init or a set runs.
            info = value;
            if (info == null)
            {
                info = new MemoriesInfo();
            }
        }
    }

    public void Init()
    {
        Info = RecordManager.GetTRecord<MemoriesInfo>(nameof(MemoriesInfo), nameof(MemoriesInfo), new MemoriesInfo());
    }

    public void WriteData()
    {
        RecordManager.SaveRecord<MemoriesInfo>(nameof(MemoriesInfo), nameof(MemoriesInfo), Info);
        Debug.LogWarning($"{Info.MemoryInfos.Count}");
    }

    public void ChangeKeyNum(int value)
    {
        Info.KeyNum += value;
    }

    public MemoryInfo ReadMemory()
    {
        // Each read memory is keyed by its position, so keys run "0", "1", "2" in reading order.
        MemoryInfo _info = NewMemory(Info.MemoryInfos.Count.ToString());
        Info.MemoryInfos.Add(_info);
        return _info;
    }

    private MemoryInfo NewMemory(string key)
    {
        return new MemoryInfo(key);
    }

    public bool HaveNextMemory()
    {
        // True while earned keys exceed memories read, e.g. KeyNum 3 with two memories read.
        return Info.KeyNum > Info.MemoryInfos.Count;
    }

    public bool HaveNextData()
    {
        return Info.MemoryInfos.Count < DataGenerateManager<MemoryDataGenerate>.GetAllDataList().Count;
    }
}
