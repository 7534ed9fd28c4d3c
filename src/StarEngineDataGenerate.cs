/// <summary>
/// Loads one StarEngineData row by key: a name, a description and three cost columns, all kept as
/// strings. A key missing from the table throws.
/// </summary>
public class StarEngineDataGenerate : DataGenerateBase
{
	public string m_key;
	public string m_Name;
	public string m_Describe;
	public string m_Cost_0;
	public string m_Cost_1;
	public string m_Cost_2;
	public override void LoadData(string key)
	{
		DataTable data = DataManager.GetData("StarEngineData");
		if(data.ContainsKey(key))
		{
			SingleData singleData = data[key];
			m_key = key;
			m_Name = singleData.GetString("Name");
			m_Describe = singleData.GetString("Describe");
			m_Cost_0 = singleData.GetString("Cost_0");
			m_Cost_1 = singleData.GetString("Cost_1");
			m_Cost_2 = singleData.GetString("Cost_2");
		}
		else
		{
			throw new System.Exception("StarEngineDataGenerate LoadData Exception Not Fond key ->" + key + "<-");
		}
	}
}
