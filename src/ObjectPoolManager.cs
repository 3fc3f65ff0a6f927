using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One pool per prefab. Get hands out an idle copy (or a new one when none is idle), and Free
/// takes it back.
/// </summary>
public class ObjectPoolManager : MonoBehaviour {
    public GameObject[] prefab_arr;
    public int[] amount_arr;    //미리 만들어 둘 개수
    List<ObjectPool> pool_list = new List<ObjectPool>();

    void Awake() {
        for (int i = 0; i < prefab_arr.Length; i++) {
            ObjectPool pool = new ObjectPool();
            pool.source = prefab_arr[i];
            pool.maxAmount = amount_arr[i];
            pool.folder = new GameObject(prefab_arr[i].name + "_pool");
            for (int j = 0; j < pool.maxAmount; j++) {
                pool.unusedList.Add(make_object(pool));
            }
            pool_list.Add(pool);
        }
    }

    GameObject make_object(ObjectPool pool) {
        GameObject obj = Instantiate(pool.source, pool.folder.transform);
        obj.SetActive(false);
        return obj;
    }

    /// <summary>
    /// kind 1 is a dumpling on the field: it is also listed in click.sellmanoo_inst, so the list
    /// follows the spots in the order they are filled.
    /// </summary>
    public GameObject Get(string name, Vector3 position, int kind) {
        ObjectPool pool = pool_list.Find(p => p.source.name.Equals(name));
        GameObject obj = null;
        if (pool.unusedList.Count > 0) {
            obj = pool.unusedList[0];
            pool.unusedList.RemoveAt(0);
        } else {
            // A copy that hid itself (effect_price) is idle too.
            for (int i = 0; i < pool.folder.transform.childCount && obj == null; i++) {
                if (!pool.folder.transform.GetChild(i).gameObject.activeSelf) {
                    obj = pool.folder.transform.GetChild(i).gameObject;
                }
            }
            if (obj == null) {
                obj = make_object(pool);
            }
        }
        obj.transform.position = position;
        obj.SetActive(true);
        if (kind.Equals(1)) {
            h.script._click.sellmanoo_inst.Add(obj);
        }
        return obj;
    }

    public void Free(GameObject obj) {
        obj.SetActive(false);
        ObjectPool pool = pool_list.Find(p => p.folder.transform == obj.transform.parent);
        if (!pool.unusedList.Contains(obj)) {
            pool.unusedList.Add(obj);
        }
    }
}
