/*
 * Returns its object to the shared pool when destroy_object is called.
 */
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Networking;

public class mandoo : MonoBehaviour {
    public void destroy_object() {
        h.script._obj_pool.Free(gameObject);
    }
}
