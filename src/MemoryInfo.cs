/// <summary>
/// A memory entry by key. Its MemoryData row is loaded on the first read of Data and reused after
/// that, so the key must be set before that read.
/// </summary>
public class MemoryInfo
{
    public string key;

    private MemoryDataGenerate data;

    public MemoryInfo()
    {
    }

    public MemoryInfo(string key)
    {
        this.key = key;
    }

    public MemoryDataGenerate Data
    {
        get
        {
            if (data == null)
            {
                data = DataGenerateManager<MemoryDataGenerate>.GetData(key);
            }

            return data;
        }
        set { data = value; }
    }
}
