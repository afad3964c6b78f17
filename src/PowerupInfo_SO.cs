/*
 * Power-up entry whose name comes from its pool definition, with a required knife count and a
 * 0–100 probability.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Knives/PowerupInfos", fileName = "Powerup Infos")]
public class PowerupInfo_SO : ScriptableObject
{
    public string powerupName { get { return poolInfo.itemName; } }

    public PooledItem_SO poolInfo;

    public int knivesRequired;

    [Range (0f, 100f)] public int probability;
}
