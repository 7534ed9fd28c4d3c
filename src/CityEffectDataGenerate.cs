/// <summary>
/// Loads one CityEffectData row by key, with a float per continent column. CitysInfo reads rows
/// "0", "1" and so on and multiplies in one column per continent count. An unknown key throws.
/// </summary>
public class CityEffectDataGenerate : DataGenerateBase
{
	public string m_key;
	public float m_Europe;
	public float m_Asian;
	public float m_Africa;
	public float m_Oceania;
	public float m_America;
	public override void LoadData(string key)
	{
		DataTable data = DataManager.GetData("CityEffectData");
		if(data.ContainsKey(key))
		{
			SingleData singleData = data[key];
			m_key = key;
			m_Europe = singleData.GetFloat("Europe");
			m_Asian = singleData.GetFloat("Asian");
			m_Africa = singleData.GetFloat("Africa");
			m_Oceania = singleData.GetFloat("Oceania");
			m_America = singleData.GetFloat("America");
		}
		else
		{
			throw new System.Exception("CityEffectDataGenerate LoadData Exception Not Fond key ->" + key + "<-");
		}
	}
}
