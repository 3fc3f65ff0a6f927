/*
 * Gives a pooled object a random sprite each time it is enabled, choosing from one of four lists
 * held by h.script._coroutine according to minimee_body_num. It then returns the object to the
 * pool after time_disable seconds.
 */
using UnityEngine;

public class minimee_pooling : MonoBehaviour {
    public float time_disable;
    public int minimee_body_num;
    public GameObject sprite_object;
    int randombody;
    void OnEnable() {
        switch (minimee_body_num)
        {
            case 0:
                randombody = Random.Range(0, 18);
                sprite_object.GetComponent<SpriteRenderer>().sprite = h.script._coroutine.minimeehead_list[randombody];
                break;
            case 1:
                randombody = Random.Range(0, 18);
                sprite_object.GetComponent<SpriteRenderer>().sprite = h.script._coroutine.minimeebody_list[randombody];
                break;
            case 2:
                randombody = Random.Range(0, 15);
                // For legs the sprite is set on this object itself rather than on sprite_object.
                gameObject.GetComponent<SpriteRenderer>().sprite = h.script._coroutine.minimeeleg_list[randombody];
                break;
            case 3:
                randombody = Random.Range(0, 4);
                sprite_object.GetComponent<SpriteRenderer>().sprite = h.script._coroutine.minimeeemo_list[randombody];
                break;
        }
        Invoke("Destroy", time_disable);
    }

    void Destroy()
    {
        h.script._obj_pool.Free(gameObject);
    }

    private void OnDisable()
    {
        // Cancels the pending return, so a scheduled Free does not run after the object has been
        // disabled.
        CancelInvoke();
    }
}
