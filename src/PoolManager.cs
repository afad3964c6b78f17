/*
 * Pools objects by item name. Awake creates one child holder per PooledItem_SO and fills it with
 * inactive prefab copies up to its capacity. Spawn fetches an object from the matching pool,
 * instantiating an extra one when the pool is empty and expandable, then activates it; Despawn
 * deactivates it and pushes it back. poolItems, pools and poolTransforms share the same indices.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : Singleton<PoolManager>
{
    public List<PooledItem_SO> poolItems;

    private List<Pool> pools = new List<Pool>();
    private List<Transform> poolTransforms = new List<Transform>();

    void Awake()
    {
        for (int i = 0; i < poolItems.Count; i++)
        {
            GameObject poolObject = new GameObject(poolItems[i].itemName + "_Pool");
            poolObject.transform.parent = this.transform;
            poolTransforms.Add(poolObject.transform);

            List<GameObject> objects = new List<GameObject>();

            for (int j = 0; j < poolItems[i].capacity; j++)
            {
                GameObject poolMember = Instantiate(poolItems[i].prefab, poolObject.transform);
                objects.Add(poolMember);
                poolMember.SetActive(false);
            }
            pools.Add(new Pool(objects));
        }
    }

    public GameObject Spawn(string itemName, Vector3? spawnPosition)
    {
        for (int i = 0; i < poolItems.Count; i++)
        {
            if (poolItems[i].itemName == itemName)
            {
                GameObject item = pools[i].Fetch();

                // An empty, non-expandable pool makes Spawn return null, and so does an unknown
                // name.
                if (item == null && poolItems[i].expandable)
                {
                    // The extra object is parented under the pool and only joins it when
                    // despawned.
                    item = Instantiate(poolItems[i].prefab, poolTransforms[i]);
                }
                else if (item == null)
                {
                    return null;
                }

                if (spawnPosition.HasValue)
                {
                    item.transform.position = spawnPosition.Value;
                }

                item.SetActive(true);
                return item;
            }
        }
        return null;
    }

    public void Despawn(string itemName, GameObject item)
    {
        item.SetActive(false);
        // With no break, the object is pushed into every pool whose name matches.
        for(int i = 0; i < poolItems.Count; i++)
        {
            if(poolItems[i].itemName == itemName)
            {
                pools[i].Push(item);
            }
        }
    }
}
