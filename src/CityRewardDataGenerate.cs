/// <summary>
/// Loads one CityRewardData row by key into an int Weight, a CityRewardType enum and a float Value,
/// and throws when the key is absent.
/// </summary>
public class CityRewardDataGenerate : DataGenerateBase
{
	public string m_key;
	public int m_Weight;
	public CityRewardType m_Type;
	public float m_Value;
	public override void LoadData(string key)
	{
		DataTable data = DataManager.GetData("CityRewardData");
		if(data.ContainsKey(key))
		{
			SingleData singleData = data[key];
			m_key = key;
			m_Weight = singleData.GetInt("Weight");
			m_Type = singleData.GetEnum<CityRewardType>("Type");
			m_Value = singleData.GetFloat("Value");
		}
		else
		{
			throw new System.Exception("CityRewardDataGenerate LoadData Exception Not Fond key ->" + key + "<-");
		}
	}
}
