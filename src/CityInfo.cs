/// <summary>
/// A city's key and type. The keyed constructor loads the CityData row at once and copies its
/// CityType; an instance made with no arguments loads the row on the first read of Data.
/// </summary>
public class CityInfo
{
	public CityType cityType;
	public string key;

	private CityDataGenerate data;

	public CityInfo()
	{
	}

	public CityInfo(string key)
	{
		this.key = key;
		Data = DataGenerateManager<CityDataGenerate>.GetData(key);
		cityType = Data.m_CityType;
	}

	#region 属性
	public CityType CityType
	{
		get { return cityType; }
		set { cityType = value; }
	}

	public string Key
	{
		get { return key; }
		set { key = value; }
	}

	public CityDataGenerate Data
	{
		get
		{
			if(data == null)
			{
				data = DataGenerateManager<CityDataGenerate>.GetData(Key);
			}
			return data;
		}
		set { data = value; }
	}
	#endregion
}
