/*
 * Destroys its own game object deletetime seconds after starting.
 */
using UnityEngine;

public class effect_coin : MonoBehaviour {
    public float deletetime;

    //삭제
    void Start() {
        Destroy(gameObject, deletetime);
    }
}
