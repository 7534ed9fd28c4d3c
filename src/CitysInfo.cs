/// <summary>
/// Keeps a count per continent and derives five multipliers from them. Setting a count through its
/// property recomputes one multiplier as the product of (1 + that continent's column) over
/// CityEffectData rows "0" up to the count. Europe drives BuildingIncentory, Asian drives
/// Efficiency, Africa drives MaxWorkerAddition, Oceania drives RefreshCity and America drives
/// BuildEfficiency. Writing the public count fields directly skips that recomputation.
/// </summary>
public class CitysInfo
{
	public int europeNum;
	public int asianNum;
	public int africaNum;
	public int oceaniaNum;
	public int americaNum;

	/// <summary>
	/// All multipliers start at 1 without reading row "0", so they only reflect the table once a
	/// count property changes.
	/// </summary>
	public float buildingIncentory = 1;
	public float maxWorkerAddition = 1;
	public float efficiency = 1;
	public float buildEfficiency = 1;
	public float refreshCity = 1;

	private void ResetBuildingIncentory()
	{
		BuildingIncentory = 1;
		// Runs count + 1 times, so a count of 0 still applies row "0". Example: with m_Europe 0 in
		// row "0" and 0.1 in row "1", EuropeNum = 1 gives 1 × 1 × 1.1 = 1.1. A negative count
		// leaves the multiplier at 1.
		for (var i = 0; i < EuropeNum + 1; i++)
		{
			var data = DataGenerateManager<CityEffectDataGenerate>.GetData(i.ToString());
			BuildingIncentory *= 1 + data.m_Europe;
		}
	}

	private void ResetMaxWorkerAddition()
	{
		MaxWorkerAddition = 1;
		for (var i = 0; i < AfricaNum + 1; i++)
		{
			var data = DataGenerateManager<CityEffectDataGenerate>.GetData(i.ToString());
			MaxWorkerAddition *= (1 + data.m_Africa);
		}
	}

	private void ResetEfficiency()
	{
		Efficiency = 1;
		for (var i = 0; i < AsianNum + 1; i++)
		{
			var data = DataGenerateManager<CityEffectDataGenerate>.GetData(i.ToString());
			Efficiency *= (1 + data.m_Asian);
		}
	}

	private void ResetBuildEfficiency()
	{
		// Starts again from 1, like the other four multipliers.
		BuildEfficiency = 1;
		for (var i = 0; i < AmericaNum + 1; i++)
		{
			var data = DataGenerateManager<CityEffectDataGenerate>.GetData(i.ToString());
			BuildEfficiency *= (1 + data.m_America);
		}
	}

	private void ResetRefreshCity()
	{
		RefreshCity = 1;
		for (var i = 0; i < OceaniaNum + 1; i++)
		{
			var data = DataGenerateManager<CityEffectDataGenerate>.GetData(i.ToString());
			RefreshCity *= (1 + data.m_Oceania);
		}
	}

	#region 属性

	public int EuropeNum
	{
		get => europeNum;
		set
		{
			// The multiplier is rebuilt only when the value actually differs, so assigning the
			// same count again does no table lookups.
			var isChange = europeNum != value;
			europeNum = value;
			if (isChange)
			{
				ResetBuildingIncentory();
			}
		}
	}

	public int AsianNum
	{
		get => asianNum;
		set
		{
			var isChange = asianNum != value;
			asianNum = value;
			if (isChange)
			{
				ResetEfficiency();
			}
		}
	}

	public int AfricaNum
	{
		get => africaNum;
		set
		{
			var isChange = africaNum != value;
			africaNum = value;
			if (isChange)
			{
				ResetMaxWorkerAddition();
			}
		}
	}

	public int OceaniaNum
	{
		get => oceaniaNum;
		set
		{
			var isChange = oceaniaNum != value;
			oceaniaNum = value;
			if (isChange)
			{
				ResetRefreshCity();
			}
		}
	}

	public int AmericaNum
	{
		get => americaNum;
		set
		{
			var isChange = americaNum != value;
			americaNum = value;
			if (isChange)
			{
				ResetBuildEfficiency();
			}
		}
	}

	public float BuildingIncentory
	{
		get => buildingIncentory;
		set => buildingIncentory = value;
	}

	public float MaxWorkerAddition
	{
		get => maxWorkerAddition;
		set => maxWorkerAddition = value;
	}

	public float Efficiency
	{
		get => efficiency;
		set => efficiency = value;
	}

	public float BuildEfficiency
	{
		get => buildEfficiency;
		set => buildEfficiency = value;
	}

	public float RefreshCity
	{
		get => refreshCity;
		set => refreshCity = value;
	}

	#endregion
}
