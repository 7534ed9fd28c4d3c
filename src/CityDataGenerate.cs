/// <summary>
/// Loads one CityData row by key: name, description and quote as strings, with the CityType column
/// parsed as an enum. An unknown key throws instead of returning an empty record.
/// </summary>
public class CityDataGenerate : DataGenerateBase
{
	public string m_key;
	public string m_Name;
	public CityType m_CityType;
	public string m_Dec;
	public string m_Quote;
	public override void LoadData(string key)
	{
		DataTable data = DataManager.GetData("CityData");
		if(data.ContainsKey(key))
		{
			SingleData singleData = data[key];
			m_key = key;
			m_Name = singleData.GetString("Name");
			m_CityType = singleData.GetEnum<CityType>("CityType");
			m_Dec = singleData.GetString("Dec");
			m_Quote = singleData.GetString("Quote");
		}
		else
		{
			throw new System.Exception("CityDataGenerate LoadData Exception Not Fond key ->" + key + "<-");
		}
	}
}
