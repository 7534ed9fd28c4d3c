/// <summary>
/// Loads one ManagementData row by key: a name string plus int columns for cost, the bronze,
/// silver, gold and diamond amounts, and stars. Every value is copied eagerly into public fields,
/// and a key not in the table throws.
/// </summary>
public class ManagementDataGenerate : DataGenerateBase
{
	public string m_key;
	public string m_Name;
	public int m_Cost;
	public int m_Bronze;
	public int m_Silver;
	public int m_Gold;
	public int m_Diamond;
	public int m_Stars;
	public override void LoadData(string key)
	{
		DataTable data = DataManager.GetData("ManagementData");
		if(data.ContainsKey(key))
		{
			SingleData singleData = data[key];
			m_key = key;
			m_Name = singleData.GetString("Name");
			m_Cost = singleData.GetInt("Cost");
			m_Bronze = singleData.GetInt("Bronze");
			m_Silver = singleData.GetInt("Silver");
			m_Gold = singleData.GetInt("Gold");
			m_Diamond = singleData.GetInt("Diamond");
			m_Stars = singleData.GetInt("Stars");
		}
		else
		{
			throw new System.Exception("ManagementDataGenerate LoadData Exception Not Fond key ->" + key + "<-");
		}
	}
}
