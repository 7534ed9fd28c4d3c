/// <summary>
/// Loads the Info string of one MemoryData row by key; a key that is not in the table throws.
/// </summary>
public class MemoryDataGenerate : DataGenerateBase
{
	public string m_key;
	public string m_Info;
	public override void LoadData(string key)
	{
		DataTable data = DataManager.GetData("MemoryData");
		if(data.ContainsKey(key))
		{
			SingleData singleData = data[key];
			m_key = key;
			m_Info = singleData.GetString("Info");
		}
		else
		{
			throw new System.Exception("MemoryDataGenerate LoadData Exception Not Fond key ->" + key + "<-");
		}
	}
}
