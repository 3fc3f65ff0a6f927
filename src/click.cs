/*
 * Turns taps on the production area into dumplings. Each tap with dough available spends one dough
 * and raises completion. Once completion passes Max_click, mandoofin fills 14 field spots and
 * disables the click collider. Each spot gets a special dumpling by chance, or a random recipe
 * from the world list whose ingredients check_source can pay for and deducts. When every spot is
 * empty, check_sellCompletion re-enables production and the collider and runs the level, recipe
 * and quest checks. Update mirrors clickstart and onclick into the hand animator every frame.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class click : MonoBehaviour {
    //제조 가능시 클릭 횟수
    public float Max_click = 24.0f;

    //클릭 온오프
    public bool clickstart = true;
    /// <summary>
    /// True while the mouse is held on the collider. It only drives the hand animation.
    /// </summary>
    public bool onclick = false;

    //손 관련
    public Animator hand_anim;
    public GameObject hand_object;

    //제조 진행도
    public float completion;
    /// <summary>
    /// Cleared by check_sellCompletion once every spot is empty.
    /// </summary>
    public List<GameObject> sellmanoo_inst = new List<GameObject>();
    public GameObject production;
    [HideInInspector]
    List<int> getmandoo = new List<int>();


    //만두 랜덤 생산
    public void mandoofin() {
        // i always equals a, so spots 0 to 13 are filled in order, and position_arr and field_num
        // need at least 14 entries.
        int i = 0;
        // getmandoo is a fresh copy of the world list for each batch. Recipes removed below leave
        // the world list untouched and stay out only for this batch.
        getmandoo.Clear();
        foreach (int b in h.script._world.mandoolist) {
            getmandoo.Add(b);
        }
        for (int a = 0; a < 14;a++) {
            //업그레이드 확률로 나오는 갈릭만두 벙커잇트
            if (Random.Range(0, (int)(h.script._upgradeVC.upgrade_arr[4].basic_effect + h.script._upgradeVC.upgrade_arr[4].level01_up_effect * h.script._upgradeVC.upgrade_arr[4].level)).Equals(0)) {
                mandoofin_sub(i, 0,2);
                i++;
            }
            //1% 확률로 나오는 골드밍 왕갈비만두 벙커잇트
            else if (Random.Range(0, 100).Equals(0)) {
                mandoofin_sub(i, 0, 1);
                i++;
            } else {
                //랜덤으로 만두반죽이 뽑히는 곳
                int c = Random.Range(0, getmandoo.Count);
                while (check_source(getmandoo[c]).Equals(1)) {
                    getmandoo.Remove(getmandoo[c]);
                    c = Random.Range(0, getmandoo.Count);
                }
                mandoofin_sub(i, c, 0);
                i++;
            }
        }
        // The collider stays off until check_sellCompletion sees every spot empty.
        h.script._world.click_collider.enabled = false;
        h.script._orderVC.check_source();
    }

    //만두 소스 체크
    int check_source(int a) {
        // Returns 0 when paid and 1 when short. source_grade 1–3 is the number of (ingredient
        // index, amount) pairs in source, and nothing is deducted unless every pair is covered.
        // Example: grade 2 with source {3, 2, 5, 1} needs 2 of ingredient 3 and 1 of ingredient 5.
        // Other grades return 0 and deduct nothing.
        int t = 0;
        //재료
        switch (h.script._mandoo_stats_sub.mandoo_source_arr[a].source_grade) {
            case 1:
                if (h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[0]].count >= h.script._mandoo_stats_sub.mandoo_source_arr[a].source[1]) {
                    h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[0]].count -= h.script._mandoo_stats_sub.mandoo_source_arr[a].source[1];
                } else {
                    t = 1;
                }
            break;
            case 2:
                if (h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[0]].count >= h.script._mandoo_stats_sub.mandoo_source_arr[a].source[1] && h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[2]].count >= h.script._mandoo_stats_sub.mandoo_source_arr[a].source[3]) {
                    h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[0]].count -= h.script._mandoo_stats_sub.mandoo_source_arr[a].source[1];
                    h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[2]].count -= h.script._mandoo_stats_sub.mandoo_source_arr[a].source[3];
                } else {
                    t = 1;
                }
            break;
            case 3:
                if (h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[0]].count >= h.script._mandoo_stats_sub.mandoo_source_arr[a].source[1] && h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[2]].count >= h.script._mandoo_stats_sub.mandoo_source_arr[a].source[3] && h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[4]].count >= h.script._mandoo_stats_sub.mandoo_source_arr[a].source[5]) {
                    h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[0]].count -= h.script._mandoo_stats_sub.mandoo_source_arr[a].source[1];
                    h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[2]].count -= h.script._mandoo_stats_sub.mandoo_source_arr[a].source[3];
                    h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[4]].count -= h.script._mandoo_stats_sub.mandoo_source_arr[a].source[5];
                } else {
                    t = 1;
                }
            break;
        }

        return t;
    }

    /// <summary>
    /// bun 0 spawns the recipe at getmandoo[random], bun 1 spawns 골든주1 and bun 2 spawns 골든주2. The
    /// spot is then marked occupied and its click object shown so it can be sold.
    /// </summary>
    void mandoofin_sub(int spot,int random,int bun) {
        if(bun.Equals(0)) {
            h.script._obj_pool.Get(h.script._mandoo_stats.mandoo_arr[getmandoo[random]].mandoo_object.name, h.script._world.position_arr[spot].transform.position,1);
            h.script._world.field_num[spot].mandoo_num = getmandoo[random];
        }
        else if(bun.Equals(1)) {
            h.script._obj_pool.Get(h.script._mandoo_stats.mandoo_arr[(int)mandooname.골든주1].mandoo_object.name, h.script._world.position_arr[spot].transform.position,1);
            h.script._world.field_num[spot].mandoo_num = (int)mandooname.골든주1;
        }
        else {
            h.script._obj_pool.Get(h.script._mandoo_stats.mandoo_arr[(int)mandooname.골든주2].mandoo_object.name, h.script._world.position_arr[spot].transform.position,1);
            h.script._world.field_num[spot].mandoo_num = (int)mandooname.골든주2;
        }
        h.script._world.field_num[spot].mandoo_able = 1;
        h.script._world.field_num[spot].click_object.SetActive(true);

    }

    void OnMouseDown() {
        // A tap needs at least one dough and is ignored while clickstart is false, that is, from a
        // finished batch until every spot is sold.
        if (h.script._world.dough_now >= 1) {
            if (clickstart) {
                onclick = true;
                h.script._world.effect_sound_play(2);
                h.script._world.dough_now--;
                h.script._questVC.totaldough++;
                h.script._setupVC.check_total_history();
                completion++;
                check_produceCompletion();
                h.script._world.manjok_up();
            }
        }
        // Runs on every tap, including ignored ones.
        h.script._world.check_dough();
    }

    void OnMouseUp() {
        onclick = false;
    }

    //제조 완료 체크
    public void check_produceCompletion() {
        // The check is strictly greater, so with Max_click at 24 the 25th counted tap completes
        // the batch.
        if(completion > Max_click) {
            completion = 0;
            clickstart = false;
            mandoofin();
            //안개 제거
            h.script._world.steam();
        }
    }

    //만두 판매 체크
    public void check_sellCompletion() {
        // The loop breaks at the first occupied spot. Reaching the last index means every spot,
        // the last one included, is empty. An empty field_num does nothing.
        for (int i = 0; i < h.script._world.field_num.Length; i++) {
            if (h.script._world.field_num[i].mandoo_able.Equals(1)) {
                break;
            }

            if (i.Equals(h.script._world.field_num.Length - 1)) {
                h.script._click.sellmanoo_inst.Clear();
                h.script._click.clickstart = true;
                // Integer ranges give a 1 in 10 chance for the VIP icon, and a 1 in 13 chance for
                // the bust icon once bust_Onoff is 3 or more.
                if (Random.Range(0, 10).Equals(5)) {
                    h.script._world.icon_vip.gameObject.SetActive(true);
                }
                if (h.script._world.bust_Onoff >= 3) {
                    if (Random.Range(0, 13).Equals(5)) {
                        h.script._world.icon_bust.SetActive(true);
                    }
                }
                h.script._world.check_bust();
                h.script._world.check_userlevel();
                h.script._mandoo_stats.recipe_get_basic();
                h.script._questVC.check_Quest();
                h.script._world.click_collider.enabled = true;
            }
        }
    }

    // Use this for initialization
    void Start() {
        // Cached here for use in Update.
        hand_anim = hand_object.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update() {
        // Both animator parameters are refreshed each frame from the two flags.
        hand_anim.SetBool("Onclick", onclick);
        hand_anim.SetBool("Onproduce", clickstart);
    }
}
