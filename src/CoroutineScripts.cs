/*
 * Spawns background scenery from the object pool on random timers. Start launches two endless
 * coroutines. One places a steam effect at a random spot every 0.5–3 s. The other assembles a
 * small character from head, body, leg and shadow parts, plus an optional emotion part, at one
 * shared random point.
 */
using UnityEngine;
using System.Collections;

public class CoroutineScripts : MonoBehaviour {

    float randomX;
    float randomY;
    float randomTime1;
    float randomX2;
    float randomY2;
    float randomTime2;
    int randombody;
    public Sprite[] minimeehead_list;
    public Sprite[] minimeebody_list;
    public Sprite[] minimeeleg_list;
    public Sprite[] minimeeemo_list;

    //스팀 효과
    IEnumerator steam_effect() {
        while (!gameObject.Equals(null)) {
            randomTime1 = Random.Range(0.5f, 3.0f);
            yield return new WaitForSeconds(randomTime1);
            make_steam();
        }
    }

    //미미 랜덤 출력
    IEnumerator minimee_effect() {
        while (!gameObject.Equals(null)) {
            // Integer Random.Range excludes 5, so the wait is 2, 3 or 4 whole seconds.
            randomTime2 = Random.Range(2, 5);
            yield return new WaitForSeconds(randomTime2);
            make_minimee();
        }
    }

    //스팀 출력
    public void make_steam() {
        // Steam lands anywhere in x -2.08 to 1.94 and y -2.68 to 0.2, at a fixed z of 99.2.
        randomX = Random.Range(-2.08f, 1.94f);
        randomY = Random.Range(-2.68f, 0.2f);
        h.script._obj_pool.Get("effect_steam1",new Vector3(randomX, randomY, 99.2f), 0);
    }
    //미미 출력
    public void make_minimee() {
        randomX2 = Random.Range(-1.03f, 1.05f);
        randomY2 = Random.Range(0.43f, 1.52f);
       
        // While randombody is 0, an emotion object is also placed above the head.
        if (randombody.Equals(0)) { //emo
            h.script._obj_pool.Get("minimee_emo", new Vector3(randomX2, randomY2 + 1.059f, (randomY2 * 0.2f) + 98.7f - 0.003f), 0);
        }
        // All parts share x and are offset in y. Their z grows with y, and each part higher in the
        // stack gets a slightly smaller z. Example: y = 1.0 gives leg z 99.0, body 98.899 and head
        // 98.898.
        h.script._obj_pool.Get("minimee_head_object", new Vector3(randomX2, randomY2 + 0.629f, (randomY2 * 0.2f) + 98.7f - 0.002f), 0);
        h.script._obj_pool.Get("minimee_body_object", new Vector3(randomX2, randomY2 + 0.206f, (randomY2 * 0.2f) + 98.7f - 0.001f), 0);
        h.script._obj_pool.Get("minimee_leg", new Vector3(randomX2, randomY2, (randomY2 * 0.2f) + 98.8f), 0);
        h.script._obj_pool.Get("minimee_shadow", new Vector3(randomX2, randomY2 - 0.13f, (randomY2 * 0.2f) + 98.9f + 0.001f), 0);
    }
    void Start() {
        // Started by name, so they stop only by name or through StopAllCoroutines.
        StartCoroutine("steam_effect");
        StartCoroutine("minimee_effect");
    }
}
