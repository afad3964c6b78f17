/*
 * First-in, first-out store of pre-made game objects: the constructor queues the given list in
 * order, Fetch hands objects out and Push returns them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pool
{
    Queue<GameObject> items = new Queue<GameObject>();

    public Pool(List<GameObject> items)
    {
        for(int i = 0; i < items.Count; i++)
        {
            this.items.Enqueue(items[i]);
        }
    }

    public GameObject Fetch()
    {
        GameObject item = null;

        // An empty pool yields null, so callers must check the result.
        if(items.Count > 0)
        {
            item = items.Dequeue();
        }

        return item;
    }

    public void Push(GameObject item)
    {
        // Pushing the same object twice queues it twice.
        items.Enqueue(item);
    }
}
