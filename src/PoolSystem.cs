/*
 * Keeps inactive instances of one prefab for reuse: the constructor pre-creates them, GetObject
 * hands out and activates the oldest, and DestroyObjectPool puts one back inactive at the end.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolSystem
{
    public List<GameObject> list;
    private GameObject pooledObject;

    public PoolSystem(int size, GameObject prefab)
    {
        pooledObject = prefab;
        list = new List<GameObject>();
        list.Clear();

        for (int i = 0; i < size; i++)
        {
            AddItem();
        }
    }

    /// <summary>
    /// Field initializers run before the constructor body, so growth is already on during prefill;
    /// when it is off, an empty pool makes GetObject return null.
    /// </summary>
    public bool willGrow = true;

    public void AddItem()
    {
        GameObject obj = GameObject.Instantiate(pooledObject) as GameObject;

        Object.DontDestroyOnLoad(obj);

        obj.SetActive(false);

        list.Add(obj);
    }

    public void DestroyObjectPool(GameObject obj)
    {
        list.Add(obj);
        obj.SetActive(false);
    }

    public GameObject GetObject()
    {
        if (list.Count == 0 && willGrow)
        {
            AddItem();
        }

        if (list.Count > 0)
        {
            GameObject obj = list[0];
            list.RemoveAt(0);
            obj.SetActive(true);
            return obj;
        }

        return null;
    }

    public void ClearPool()
    {
        // Only objects still in the pool are destroyed, while handed-out ones remain; list then
        // becomes null, so the pool cannot be used afterwards.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            GameObject.Destroy(list[i]);
            list.RemoveAt(i);
        }
        list = null;
    }

}
