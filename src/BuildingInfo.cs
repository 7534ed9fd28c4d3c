/*
 * Tracks one owned building type: its count, worker amount, time worked, waiting output and build
 * timing. Static table data comes lazily from BuildData through Data, using Key. PopuAddSpeed and
 * Cost are filled from that row's Output and Cost strings the first time they are read while
 * unset. So Key must be set before either of them is read.
 */
using UnityEngine;

public class BuildingInfo 
{
	public int num;
	public string key;

	/// <summary>
	/// 人口增幅速度
	/// </summary>
	public ScienceNum popuAddSpeed;
	
	/// <summary>
	/// 资源建筑等待采集数量
	/// </summary>
	public int waitNum;

	/// <summary>
	/// 建筑被工作的时间
	/// </summary>
	public ScienceNum workedTime;
	
	/// <summary>
	/// 建造花费
	/// </summary>
	private ScienceNum cost;

	private BuildDataGenerate data;

	public ScienceNum worker;

	/// <summary>
	/// 预建造开始时间
	/// </summary>
	public int startTime;
	
	public int costTime;
	
	public float canBuildNum;

	public BuildingInfo()
	{
		workedTime = new ScienceNum(0);
	}

	/// <summary>
	/// Unlike the parameterless constructor, this one also starts worker at zero.
	/// </summary>
	public BuildingInfo(string key, int num)
	{
		Num = num;
		Key = key;
		workedTime = new ScienceNum(0);
		worker = new ScienceNum(0);
	}

	public BuildingInfo(string key, int num, ScienceNum popuAddSpeed)
	{
		Num = num;
		Key = key;
		// The given speed is stored, so PopuAddSpeed will not read Output from the table while its
		// num stays set.
		PopuAddSpeed = popuAddSpeed;
	}

	#region 属性
	public int Num
	{  
		get { return num; }
		set { num = value; }
	}

	public BuildDataGenerate Data
	{
		get
		{
			// With no key it only logs a warning and returns null; the lookup is tried again on
			// the next read.
			if(data == null)
			{
				if(key == null)
				{
					Debug.LogWarning("Init BuildData is Null!");
				}
				else
				{
					data= DataGenerateManager<BuildDataGenerate>.GetData(key);
				}
			}
			return data;
		}
		set { data = value; }
	}
	
	public string Key
	{
		get { return key; }
		set { key = value; }
	}
	
	public ScienceNum PopuAddSpeed
	{
		get
		{
			// A null num marks the speed as not yet loaded; the table's Output string is then
			// parsed once and kept.
			if(popuAddSpeed.num == null)
			{
				popuAddSpeed = new ScienceNum(Data.m_Output);
			}
			return popuAddSpeed;
		}
		set { popuAddSpeed = value; }
	}

	public int WaitNum
	{
		get { return waitNum; }
		set { waitNum = value; }
	}

	public ScienceNum WorkedTime
	{
		get { return workedTime; }
		set { workedTime = value; }
	}

	public ScienceNum Cost
	{
		get
		{
			// Same lazy rule as PopuAddSpeed, using the table's Cost string.
			if(cost.num == null)
			{
				cost = new ScienceNum(Data.m_Cost);
			}
			return cost;
		}
		set { cost = value; }
	}

	public int StartTime
	{
		get { return startTime; }
		set { startTime = value; }
	}

	public int CostTime
	{
		get { return costTime; }
		set { costTime = value; }
	}

	public float CanBuildNum
	{
		get { return canBuildNum; }
		set
		{
			// Clamped between 0 and the manager's MaxCanBuildNum. For example, -2 is stored as
			// 0.
			value = System.Math.Max(value, 0);
			value = System.Math.Min(value, BuildingInfoManager.Instance.MaxCanBuildNum);
			canBuildNum = value;
		}
	}
	#endregion
}
