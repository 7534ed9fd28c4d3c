/*
 * A debris item with a key, type, quality, level and chosen flag. IsNullDebris treats a null item,
 * or one whose key is null or empty, as no debris.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebrisInfo
{
	public string key;
	
	public DebrisType debrisType;
	
	public DebrisQuality debrisQuality;

	public int level;

	public bool isChoose;
	public static bool IsNullDebris(DebrisInfo debrisInfo)
	{
		if (debrisInfo == null)
		{
			return true;
		}

		if (string.IsNullOrEmpty(debrisInfo.key))
		{
			return true;
		}

		return false;
	}
}
