/// <summary>
/// Wraps a management key and loads its ManagementData row immediately in the constructor.
/// </summary>
public class ManagementInfo
{
    private string key;

    public ManagementDataGenerate data;

    public ManagementInfo(string l_key)
    {
        key = l_key;
        data = DataGenerateManager<ManagementDataGenerate>.GetData(key);
    }
}
