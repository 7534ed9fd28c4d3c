/// <summary>
/// Loads one row of the BuildData table by key into string fields. Cost and output stay strings
/// here; BuildingInfo later turns them into ScienceNum values. An unknown key throws instead of
/// leaving a half-filled instance.
/// </summary>
public class BuildDataGenerate : DataGenerateBase
{
	public string m_key;
	public string m_Name;
	public string m_Cost;
	public string m_Output;
	public string m_Description;
	public string m_MaxWorker;
	public string m_Icon;
	public override void LoadData(string key)
	{
		DataTable data = DataManager.GetData("BuildData");
		if(data.ContainsKey(key))
		{
			SingleData singleData = data[key];
			m_key = key;
			m_Name = singleData.GetString("Name");
			m_Cost = singleData.GetString("Cost");
			m_Output = singleData.GetString("Output");
			m_Description = singleData.GetString("Description");
			m_MaxWorker = singleData.GetString("MaxWorker");
			m_Icon = singleData.GetString("Icon");
		}
		else
		{
			throw new System.Exception("BuildDataGenerate LoadData Exception Not Fond key ->" + key + "<-");
		}
	}
}
