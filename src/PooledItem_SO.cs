/*
 * Defines one pool: its lookup name, prefab, initial count and whether it may grow.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "PooledItem", fileName = "Pooled item")]

public class PooledItem_SO : ScriptableObject
{
    public string itemName;
    public GameObject prefab;
    public int capacity;
    public bool expandable;
}
