/*
 * Empty marker type: BuildingInfoManager.DispatchEvent sends one whenever building data changes.
 */
using UnityEngine;

public class BuildInfoChangeEvent
{
    
}
