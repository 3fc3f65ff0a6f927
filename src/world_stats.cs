/*
 * Runs the game's economy: gold, level, satisfaction, dough, the field spots and the timed fever
 * and ad countdown. Start first reads every saved value back through keep while the loading flag
 * is on, then lets the other scripts refresh their displays, and the coroutines take over. Each
 * frame Update turns the employee upgrade rates into simulated taps on the dough and sales from
 * the field. Values are stored as strings in PlayerPrefs under fixed keys, written whenever the
 * HUD or dough display changes and again on pause or quit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Etc.Classes.Lang;

/// <summary>
/// The game's centre: gold, level and satisfaction, dough, the 14 spots of the field, the
/// employees, popups, panels, sounds and effects, and the saved game.
/// </summary>
public class world_stats : MonoBehaviour {
    /// <summary>
    /// One field spot: mandoo_able is 1 while a product sits there, mandoo_num indexes mandoo_arr,
    /// and click_object is the spot's object, hidden again when it is sold.
    /// </summary>
    [System.Serializable]
    public class field
    {
        public int mandoo_able; //만두가 있으면 1
        public int mandoo_num;
        public GameObject click_object;
    }

    /// <summary>
    /// Spot indexes line up with position_arr and with click.sellmanoo_inst, which sell_mandoo
    /// reads with the same index.
    /// </summary>
    [SerializeField]
    public field[] field_num;
    public GameObject[] position_arr;
    /// <summary>
    /// Update sends its simulated mouse presses to this collider's object.
    /// </summary>
    public Collider2D click_collider;
    /// <summary>
    /// Indexed by singletone.Instance.lang_num, so it needs one font per language number.
    /// </summary>
    public Font[] font_arr;
    /// <summary>
    /// Button frames: 0 locked, 1 normal, 2 done or chosen, 3 ready.
    /// </summary>
    public Sprite[] btn_frame_arr;
    public Image icon_vip;
    public GameObject icon_bust;
    public GameObject system_pop;
    public Text system_text;
    public GameObject[] ui_arr;
    public Text text_gold, text_level, text_dough, text_effect;
    public Image manjok_bar;
    /// <summary>
    /// Indexed by effect_sound_play's argument, 0 to 4.
    /// </summary>
    public AudioClip[] effect_sound;
    public GameObject effect_coin_object;
    /// <summary>
    /// check_userlevel subtracts this rather than resetting, so satisfaction above it carries over
    /// to the next level.
    /// </summary>
    public int manjok_max;      //레벨업에 필요한 만족도
    public float fever_time;

    /// <summary>
    /// Both rise together on each sale and event reward.
    /// </summary>
    public long gold, totalgold;
    public int level, dough_now, refill_dough, move_stats, bust_Onoff, AD_delay, manjok;
    public List<int> mandoolist = new List<int>();
    public Lang lang;

    /// <summary>
    /// Sale pay is multiplied by this: 1 normally, 2 from btn_bust until fever_end.
    /// </summary>
    int fever = 1;
    /// <summary>
    /// Fractions of the next employee tap and sale, carried from frame to frame.
    /// </summary>
    float produce_time, sell_time;
    bool loading;

    /// <summary>
    /// A language number of 0 loads the Korean strings; any other loads the English ones.
    /// </summary>
    void Awake() {
        lang = new Lang("lang", singletone.Instance.lang_num.Equals(0) ? "Korean" : "English");
    }

    /// <summary>
    /// Loads every saved value first, because every check_* saves what it shows.
    /// </summary>
    void Start() {
        // While loading is on, world_data, subwork_data and each Save_* read their values back.
        loading = true;
        // These run first and with loading on, so each keep returns the saved value instead of
        // writing the scene's value over the save.
        world_data();
        Save_MandooData();
        Save_UpgradeData();
        Save_SourceData();
        Save_QuestData();
        subwork_data();
        // From here on every keep call writes.
        loading = false;

        singletone.Instance.Check_time_FD();
        // Dough earned while away: an interval of 95 at 10 seconds per dough adds 9, the integer
        // cast dropping the remainder.
        refill_dough += (int)(singletone.Instance.time_Interval / dough_time());

        // The refreshes run after loading, so they show and save the loaded values.
        h.script._mandoo_stats.check_mandooGrade();
        h.script._mandoo_stats.check_getmandoo();
        h.script._upgradeVC.check_upgrade();
        h.script._orderVC.check_source_price();
        h.script._orderVC.check_source();
        h.script._move.check_move();
        h.script._setupVC.check_setup();
        h.script._setupVC.check_total_history();
        UpdateHUD();
        // Started by name, as is the ad countdown, which AD_delayStart stops by the same name.
        StartCoroutine("dough_Coroutine");
        AD_delayStart(AD_delay);
    }

    /// <summary>
    /// The employees tap the dough and sell at their rates, both stopped while Auto is off.
    /// </summary>
    void Update() {
        // pause_Auto scales the frame time, so a value of 0 stops both counters.
        float rate = Time.deltaTime * h.script._setupVC.pause_Auto;
        // With the scene's numbers, slot 0 at level 2 gives 0 + 0.5 × 2 = 1, one tap per second
        // before the move bonus; at level 0 the rate is 0.
        produce_time += rate * upgrade_effect((int)upgrade.제조속도) * (1 + h.script._move.produce_rate_moveUp);
        sell_time += rate * upgrade_effect((int)upgrade.판매주기) * (1 + h.script._move.sell_rate_moveUp);
        // At most one tap per frame; subtracting 1 instead of resetting keeps the leftover
        // fraction.
        if (produce_time >= 1) {
            produce_time -= 1;
            // A press and a release, so the dough's handlers run as they do for a player's tap.
            click_collider.gameObject.SendMessage("OnMouseDown");
            click_collider.gameObject.SendMessage("OnMouseUp");
        }
        if (sell_time >= 1) {
            sell_time -= 1;
            // The lowest-numbered occupied spot is sold first; -1 means the field is empty and
            // nothing happens.
            int spot = System.Array.FindIndex(field_num, f => f.mandoo_able.Equals(1));
            if (spot >= 0) {
                sell_mandoo(spot, 1);
            }
        }
    }

    /// <summary>
    /// Linear in the upgrade level: slot 2 with 100 and 20 gives a dough cap of 160 at level 3.
    /// </summary>
    float upgrade_effect(int n) {
        UpgradeVC.upgrade_list u = h.script._upgradeVC.upgrade_arr[n];
        return u.basic_effect + u.level01_up_effect * u.level;
    }

    /// <summary>
    /// Falls with level: slot 3 with 10 and 0.5 gives 8 seconds at level 4.
    /// </summary>
    float dough_time() {
        UpgradeVC.upgrade_list u = h.script._upgradeVC.upgrade_arr[3];
        return u.basic_effect - u.level01_up_effect * u.level;
    }

    /// <summary>
    /// Waits one dough interval each round, read anew so an upgrade takes effect on the next wait,
    /// and adds dough only while below the truncated cap.
    /// </summary>
    IEnumerator dough_Coroutine() {
        while (gameObject != null) {
            yield return new WaitForSeconds(dough_time());
            if (dough_now < (int)upgrade_effect(2)) {
                dough_now++;
                check_dough();
            }
        }
    }

    public void UpdateHUD() {
        text_gold.text = Currency.currency(gold);
        text_level.text = level.ToString();
        // The ad reward grows with level: level 3 shows 3 × 12300 + 100000, "136,900".
        h.script._setupVC.text_ADreward_gold.text = Currency.currency(level * 12300 + 100000);
        keep("gold", gold);
        keep("totalgold", totalgold);
        keep("level", level);
    }

    /// <summary>
    /// Shows current over cap, "100 / 100" for a full store with the scene's values, and saves both
    /// counts.
    /// </summary>
    public void check_dough() {
        text_dough.text = string.Format("{0} / {1}", dough_now, (int)upgrade_effect(2));
        h.script._setupVC.text_refill_dough.text = Currency.currency(refill_dough);
        keep("dough_now", dough_now);
        keep("refill_dough", refill_dough);
    }

    /// <summary>
    /// who is 0 for the player's tap and 1 for the sales employee.
    /// </summary>
    public void sell_mandoo(int spot, int who) {
        // A spot already emptied is ignored, so a repeated sale cannot pay twice.
        if (field_num[spot].mandoo_able.Equals(1)) {
            mandoo_stats.mandooes m = h.script._mandoo_stats.mandoo_arr[field_num[spot].mandoo_num];
            // Grade 0 sells at open_sell_price; grade g from 1 up sells at sellprice_arr[g - 1].
            float price = m.grade >= 1 ? m.sellprice_arr[m.grade - 1] : m.open_sell_price;
            // Price times move bonus times the slot 5 bonus times fever, rounded down: 10 with a
            // move bonus of 1, slot 5 at level 2 (1 + 0.1 × 2) and a fever gives 10 × 1.2 × 2 =
            // 24.
            long pay = Mathf.FloorToInt(price * h.script._move.price_moveUp
                * (1 + h.script._upgradeVC.upgrade_arr[5].level01_up_effect * h.script._upgradeVC.upgrade_arr[5].level) * fever);
            gold += pay;
            totalgold += pay;
            m.sellcount++;
            h.script._questVC.total_mandoo_sellcount++;
            // The spot is cleared before its object is recycled, and the recycled object is found
            // by the same spot index.
            field_num[spot].mandoo_able = 0;
            field_num[spot].click_object.SetActive(false);
            h.script._click.sellmanoo_inst[spot].GetComponent<mandoo>().destroy_object();
            // The price popup comes from the pool at the spot's position and shows the paid
            // amount.
            h.script._obj_pool.Get("effect_price", position_arr[spot].transform.position, 0).GetComponent<Text>().text = Currency.currency(pay);
            effect_sound_play(2);
            UpdateHUD();
            h.script._setupVC.check_total_history();
            // Runs after sellcount rose, so the grade check sees this sale.
            h.script._mandoo_stats.check_mandooGrade();
            h.script._click.check_sellCompletion();
        }
    }

    /// <summary>
    /// Only fills the bar, 25 of 50 showing half full; levelling up waits for check_userlevel.
    /// </summary>
    public void manjok_up() {
        manjok++;
        manjok_bar.fillAmount = (float)manjok / manjok_max;
    }

    /// <summary>
    /// One level per call: satisfaction of 53 against 50 gives a level and leaves 3.
    /// </summary>
    public void check_userlevel() {
        if (manjok >= manjok_max) {
            manjok -= manjok_max;
            level++;
            manjok_bar.fillAmount = (float)manjok / manjok_max;
            celebration();
            effect_sound_play(4);
            system_POP_sub("system_pop_level", level);
            UpdateHUD();
        }
    }

    /// <summary>
    /// Counts toward the boost; btn_bust sets it back to 0.
    /// </summary>
    public void check_bust() {
        bust_Onoff++;
    }

    /// <summary>
    /// The boost icon's button: a fever of fever_time seconds that doubles every price.
    /// </summary>
    public void btn_bust() {
        icon_bust.SetActive(false);
        bust_Onoff = 0;
        h.script._questVC.Fever_count++;
        h.script._questVC.check_Quest();
        fever = 2;
        // fever_time seconds after the press, fever_end sets the multiplier back to 1.
        Invoke("fever_end", fever_time);
    }

    void fever_end() {
        fever = 1;
    }

    public void steam() {
        h.script._obj_pool.Get("effect_steam1", transform.position, 0);
    }

    /// <summary>
    /// pos is the position in unactive_mandoo_num of the product that got a recipe.
    /// </summary>
    public void effect_text(int pos) {
        text_effect.text = string.Format("+1 {0}", h.script._mandoo_stats.mandoo_arr[h.script._mandoo_stats.unactive_mandoo_num[pos]].name);
    }

    public void celebration() {
        Instantiate(effect_coin_object);
    }

    /// <summary>
    /// 0 VIP, 1 press, 2 tap, 3 success, 4 celebration; played on the effect sound object, so the
    /// effect sound switch mutes it.
    /// </summary>
    public void effect_sound_play(int n) {
        // The clip is played through element 0 of effect_sound_object, not this object.
        h.script._setupVC.effect_sound_object[0].GetComponent<AudioSource>().PlayOneShot(effect_sound[n]);
    }

    public void ui_enter(int n) {
        ui_arr[n].SetActive(true);
    }

    /// <summary>
    /// Hides every panel, whichever one is open.
    /// </summary>
    public void ui_exit() {
        for (int i = 0; i < ui_arr.Length; i++) {
            ui_arr[i].SetActive(false);
        }
    }

    /// <summary>
    /// Stopping first keeps a single countdown running when the delay is restarted.
    /// </summary>
    public void AD_delayStart(int s) {
        AD_delay = s;
        StopCoroutine("AD_delay_Coroutine");
        StartCoroutine("AD_delay_Coroutine");
    }

    /// <summary>
    /// Counts down once a second to 0; world_data saves what remains.
    /// </summary>
    IEnumerator AD_delay_Coroutine() {
        while (AD_delay > 0) {
            yield return new WaitForSeconds(1f);
            AD_delay--;
        }
    }

    public void AD_delayPop() {
        system_POP_sub("system_pop_AD_delay", AD_delay);
    }

    /// <summary>
    /// The key is built from the number: 3 reads "system_pop3".
    /// </summary>
    public void system_POP(int n) {
        system_POP_sub("system_pop" + n);
    }

    /// <summary>
    /// The text's font follows the language number, and the localized string is a format filled
    /// from values.
    /// </summary>
    void system_POP_sub(string key, params object[] values) {
        system_pop.SetActive(true);
        system_text.font = font_arr[singletone.Instance.lang_num];
        system_text.text = string.Format(lang.getString(key), values);
    }

    public void system_POP_EventReward(int a) {
        gold += a;
        totalgold += a;
        UpdateHUD();
        system_POP_sub("system_pop_EventReward", Currency.currency(a));
    }

    public void system_POP_mandooUP(int n) {
        system_POP_sub("system_pop_mandooUP", h.script._mandoo_stats.mandoo_arr[n].name, h.script._mandoo_stats.mandoo_arr[n].grade);
    }

    public void system_POP_NewMandoo(int n) {
        system_POP_sub("system_pop_NewMandoo", h.script._mandoo_stats.mandoo_arr[n].name);
    }

    public void system_POP_Recipereward(int n) {
        system_POP_sub("system_pop_Recipereward", h.script._mandoo_stats.mandoo_arr[n].name);
    }

    public void system_POP_Recipereward_other(int n) {
        // The amount is formatted as "500,000".
        system_POP_sub("system_pop_Recipereward_other", h.script._mandoo_stats.mandoo_arr[n].name, Currency.currency(500000));
    }

    public void system_POP_SubworkReward(int n) {
        system_POP_sub("system_pop_SubworkReward", h.script._subworkVC.sub_work_arr[n].name, h.script._subworkVC.sub_work_arr[n].text_reward.text);
    }

    public void system_POP_SubworkReward_1(int n, int i, int a) {
        system_POP_sub("system_pop_SubworkReward_1", h.script._subworkVC.sub_work_arr[n].name,
            h.script._mandoo_stats.mandoo_arr[h.script._mandoo_stats.unactive_mandoo_num[i]].name, a);
    }

    /// <summary>
    /// Pausing saves as quitting does; resuming reads nothing back.
    /// </summary>
    void OnApplicationPause(bool pause) {
        if (pause) {
            OnApplicationQuit();
        }
    }

    /// <summary>
    /// Saves the world, quest and contract values; products, upgrades and ingredients are saved
    /// through their own public Save_* methods.
    /// </summary>
    void OnApplicationQuit() {
        world_data();
        Save_QuestData();
        subwork_data();
        singletone.Instance.Check_lasttime_FD();
    }

    /// <summary>
    /// Saves value under key, or while Start loads, reads it back; a key never saved keeps the
    /// scene's value, so a new game starts from the scene.
    /// </summary>
    long keep(string key, long value) {
        // Returns the stored string parsed as a number, or the current value when the key was
        // never stored: a stored "2500" gives 2500.
        if (loading) {
            return long.Parse(PlayerPrefs.GetString(key, value.ToString()));
        }
        PlayerPrefs.SetString(key, value.ToString());
        return value;
    }

    /// <summary>
    /// One method for both directions: it loads while loading is on and saves otherwise, casting
    /// the ints back.
    /// </summary>
    void world_data() {
        gold = keep("gold", gold);
        totalgold = keep("totalgold", totalgold);
        level = (int)keep("level", level);
        dough_now = (int)keep("dough_now", dough_now);
        refill_dough = (int)keep("refill_dough", refill_dough);
        move_stats = (int)keep("move_stats", move_stats);
        bust_Onoff = (int)keep("bust_Onoff", bust_Onoff);
        AD_delay = (int)keep("AD_delay", AD_delay);
        manjok = (int)keep("manjok", manjok);
    }

    void subwork_data() {
        SubworkVC.sub_work[] s = h.script._subworkVC.sub_work_arr;
        for (int i = 0; i < s.Length; i++) {
            s[i].state = (int)keep("subwork_state" + i, s[i].state);
            // The timer is stored as a whole number, so 12.7 is saved as 12.
            s[i].timerate = keep("subwork_time" + i, (long)s[i].timerate);
        }
    }

    /// <summary>
    /// Only stock counts are kept; prices always come from the scene.
    /// </summary>
    public void Save_SourceData() {
        source_stats.sources[] s = h.script._source_stats.source_arr;
        for (int i = 0; i < s.Length; i++) {
            s[i].count = (int)keep("source_count" + i, s[i].count);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Keeps the quest counters and each quest's completed state under keys ending in its index,
    /// "quest_completed0" to "quest_completed15" for the scene's 16 quests.
    /// </summary>
    public void Save_QuestData() {
        QuestVC q = h.script._questVC;
        q.total_mandoo_sellcount = keep("total_mandoo_sellcount", q.total_mandoo_sellcount);
        q.totaldough = keep("totaldough", q.totaldough);
        q.VIP_count = (int)keep("VIP_count", q.VIP_count);
        q.Fever_count = (int)keep("Fever_count", q.Fever_count);
        q.ADdough_count = (int)keep("ADdough_count", q.ADdough_count);
        q.subwork_count = (int)keep("subwork_count", q.subwork_count);
        q.Move_count = (int)keep("Move_count", q.Move_count);
        for (int i = 0; i < q.Quest_arr.Length; i++) {
            q.Quest_arr[i].quest_stats_completed = (int)keep("quest_completed" + i, q.Quest_arr[i].quest_stats_completed);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each product's grade, sales and recipe are kept under index-suffixed keys, such as
    /// "mandoo_grade5" for product 5.
    /// </summary>
    public void Save_MandooData() {
        mandoo_stats.mandooes[] m = h.script._mandoo_stats.mandoo_arr;
        for (int i = 0; i < m.Length; i++) {
            m[i].grade = (int)keep("mandoo_grade" + i, m[i].grade);
            m[i].sellcount = (int)keep("mandoo_sellcount" + i, m[i].sellcount);
            m[i].recipe = (int)keep("mandoo_recipe" + i, m[i].recipe);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Upgrade levels drive every rate above, so they are read back before Update first runs.
    /// </summary>
    public void Save_UpgradeData() {
        UpgradeVC.upgrade_list[] u = h.script._upgradeVC.upgrade_arr;
        for (int i = 0; i < u.Length; i++) {
            u[i].level = (int)keep("upgrade_level" + i, u[i].level);
        }
        PlayerPrefs.Save();
    }
}
