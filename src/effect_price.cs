/*
 * Deactivates its object one second after each enable; disabling cancels the pending call.
 */
using UnityEngine;

public class effect_price : MonoBehaviour {

    void OnEnable() {
        Invoke("Destroy", 1.0f);
    }

    void Destroy() {
        gameObject.SetActive(false);
    }

    void OnDisable() {
        CancelInvoke();
    }
}
