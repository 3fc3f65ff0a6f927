/*
 * Holds one pool's source object, maximum amount, parent folder and unused instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool {
    public GameObject source;
    public int maxAmount;
    public GameObject folder;
    public List<GameObject> unusedList = new List<GameObject>();
}
