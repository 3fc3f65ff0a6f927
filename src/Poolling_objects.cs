/*
 * Returns its object to the shared pool time_disable seconds after each enable; disabling it first
 * cancels the pending return.
 */
using UnityEngine;

public class Poolling_objects : MonoBehaviour {

    public float time_disable;
    void OnEnable()
    {
        Invoke("Destroy", time_disable);
    }

    void Destroy()
    {
        h.script._obj_pool.Free(gameObject);
    }

    void OnDisable()
    {
        CancelInvoke();
        
    }

}
