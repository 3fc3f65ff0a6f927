/*
 * Runs a timed VIP mini-event made of three mini-games played side by side, summing their points
 * into TotalScore, which picks a result screen and a reward. MainEvent_enter opens the panel,
 * resets all three games and starts Main_timeCoroutine. Each game's button handler clears its own
 * OnOff flag when done, and the last game to end, or the main timer running out, calls
 * event_finish. Reward then pays by the same score bands. A separate timeCoroutine, started by
 * Start_timeCoroutine, calls MainEvent_exit if it runs down before entry.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class EventVC : MonoBehaviour {

    /// <summary>
    /// Offset of game 0's target area from the dot's start x, drawn in -0.82 to 0.82 on each start.
    /// </summary>
    public float random_fnum;
    public Sprite[] button_sprite;
    public GameObject btn_reward;
    public Text btn_reward_text;
    public Image time_Bar;
    public Image Main_time_Bar;
    /// <summary>
    /// Fill of the pre-entry countdown bar. timeCoroutine takes 0.005 every 0.04 s, so it empties
    /// in about 8 seconds.
    /// </summary>
    public float time_rate = 1.0f;
    /// <summary>
    /// Fill of the in-game bar. Main_timeCoroutine takes 0.004 every 0.04 s, about 10 seconds from
    /// 1 to 0.
    /// </summary>
    public float Main_time_rate = 1.0f;
    public GameObject[] vip_character;
    public GameObject Result;
    public Text Result_Text;
    public GameObject img_Result,Result_cha;
    /// <summary>
    /// Set to 0, 1 or 2 by Random_character. event_finish shows the Result_cha_arr entry at this
    /// index.
    /// </summary>
    int Result_cha_num;
    public GameObject[] Result_cha_arr;
    public Sprite[] Sprite_Result;
    /// <summary>
    /// Sum of all three games: at most 4 from game 0, 4 from game 1 and 5 from game 2. So 13 is a
    /// perfect run and the top band in event_finish and Reward.
    /// </summary>
    int TotalScore = 0;
    AudioSource tictoc;
    

    //Minigame00
    bool event00_Button_OnOff = true;
    /// <summary>
    /// Button flags stay true until the first press starts a timed game. The second press then
    /// stops and scores it.
    /// </summary>
    bool event01_Button_OnOff = true;
    /// <summary>
    /// OnOff flags are true while a game can still score. Once all three are false the event
    /// finishes, and event_finish forces them false so late presses do nothing.
    /// </summary>
    bool event00_OnOff = true;
    bool event01_OnOff = true;
    bool event02_OnOff = true;
    public GameObject event00_button,event00_dot, event00_area, event00_area_tmp, event00_dot_tmp, event00_point;
    public Text event00_buttonText;
    /// <summary>
    /// True while the dot moves left. MainEvent_enter does not reset it, so a new round starts in
    /// the last direction.
    /// </summary>
    bool event00_LeftRight;  //왼쪽에서 오른쪽 방향.

    //Minigame01
    public GameObject event01_button;
    public Text event01_EXtimeText;
    /// <summary>
    /// Target time of 1 to 3 seconds at which the player tries to stop the counter.
    /// </summary>
    float event01_EXtime;
    public Text event01_timeText;
    public Text event01_buttonText;
    float event01_time;

    //Minigame02
    int event02_count = 0;
    public Sprite[] sprite_img;
    /// <summary>
    /// One 0 or 1 per round of game 2. The player must press the button whose sprite matches each
    /// round's value.
    /// </summary>
    public int[] event02_boolsource;
    public GameObject[] event02_imgsource;
    public GameObject[] Dot;
    public Sprite[] Dot_check;
    public GameObject Button_img_00, Button_img_01;


    void Start() {
        // All four texts take the font at the current language index.
        event00_buttonText.font = h.script._world.font_arr[singletone.Instance.lang_num];
        event01_buttonText.font = h.script._world.font_arr[singletone.Instance.lang_num];
        btn_reward_text.font = h.script._world.font_arr[singletone.Instance.lang_num];
        Result_Text.font = h.script._world.font_arr[singletone.Instance.lang_num];
    }

    //제한시간 코루틴 시작
    public void Start_timeCoroutine() {
        StartCoroutine("timeCoroutine");
    }

    //Result 캐릭터 변경 함수
    public void Random_character() {
        // Integer Random.Range excludes 3, so vip_character and Result_cha_arr need at least three
        // entries.
        Result_cha_num = Random.Range(0,3);
        for (int i = 0; i < vip_character.Length; i++) { vip_character[i].SetActive(false); }
        vip_character[Result_cha_num].SetActive(true);
    }


    //############ Vip Function ############
    public void MainEvent_exit() {
        // Resets time_rate so the next countdown starts full, and stops every coroutine of this
        // component, timers and games alike.
        h.script._world.ui_exit();
        time_rate = 1.0f;
        StopAllCoroutines();
        
        tictoc = this.GetComponent<AudioSource>();
        tictoc.Stop();
    }
    public void MainEvent_enter() {
        h.script._world.effect_sound_play(0);
        // The ticking loop plays only when effect_sound_onoff is 0.
        if (singletone.Instance.effect_sound_onoff.Equals(0)) {
            tictoc = this.GetComponent<AudioSource>();
            tictoc.Play();
        }
        time_rate = 1.0f;
        // Entering cancels the pre-entry countdown. Stopping by name works because it was started
        // by name.
        StopCoroutine("timeCoroutine");
        h.script._world.ui_enter(12);

        StartCoroutine("Main_timeCoroutine");

        // All per-round state is reset here because event_finish and the games leave it changed.
        event00_OnOff = true;
        event01_OnOff = true;
        event02_OnOff = true;
        Result.SetActive(false);
        Result_cha.SetActive(false);
        btn_reward.SetActive(false);
        Main_time_rate = 1.0f;
        TotalScore = 0;

        //Minigame00 Start
        event00_Button_OnOff = true;
        // button_sprite index 1 marks a game not yet started, 0 a running game and 2 a stopped
        // one.
        event00_button.GetComponent<Image>().sprite = button_sprite[1];
        event00_buttonText.text = h.script._world.lang.getString("UI_event0");

        //Minigame01 Start
        event01_EXtime = Random.Range(1.0f, 3.0f);
        event01_EXtimeText.text = event01_EXtime.ToString("00.00");
        event01_time = 0f;
        event01_timeText.text = event01_time.ToString("00.00");

        event01_Button_OnOff = true;
        event01_button.GetComponent<Image>().sprite = button_sprite[1];
        event01_buttonText.text = h.script._world.lang.getString("UI_event0");

        //Minigame02 Start
        event00_area.SetActive(false);
        event00_dot.SetActive(false);
        event00_area_tmp.gameObject.SetActive(true);
        event00_dot_tmp.gameObject.SetActive(true);
        // Game 2 always has five rounds, so Dot and event02_boolsource need at least five entries.
        for (int i = 0; i < 5; i++) { Dot[i].gameObject.SetActive(false); }
        event02_count = 0;
        event02_default();
    }


    public void event02_default() {
        for(int i = 0; i < event02_boolsource.Length;i++) {
            int k = Random.Range(0, 2);
            event02_boolsource[i] = k;
        }
        // num01 comes from 0–4 and num02 from 5–9, so the two values always get different sprites
        // and sprite_img needs ten entries.
        int num01 = Random.Range(0, 5);
        int num02 = Random.Range(5, 10);
        for (int j = 0; j < event02_boolsource.Length; j++) {
            // Each answer button takes the sprite of the value it stands for: Button_img_00 for 0
            // and Button_img_01 for 1.
            if(event02_boolsource[j].Equals(0)) {
                event02_imgsource[j].GetComponent<Image>().sprite = sprite_img[num01];
                Button_img_00.GetComponent<Image>().sprite = sprite_img[num01];
            } else {
                event02_imgsource[j].GetComponent<Image>().sprite = sprite_img[num02];
                Button_img_01.GetComponent<Image>().sprite = sprite_img[num02];
            }
        }
    }

    public void start_event00() {
        // First press: swap the placeholders for the real area and dot, place the area, reset the
        // dot and start it sliding.
        if (event00_Button_OnOff && event00_OnOff) {
            event00_area_tmp.gameObject.SetActive(false);
            event00_dot_tmp.gameObject.SetActive(false);
            event00_area.SetActive(true);
            event00_dot.SetActive(true);
            h.script._world.effect_sound_play(1);
            event00_button.GetComponent<Image>().sprite = button_sprite[0];
            // The area lands at -1.250781 minus this offset, so x is about -2.07 to -0.43, inside
            // the dot's bounce range of -2.151 to -0.342.
            random_fnum = Random.Range(-0.82f, 0.82f);
            event00_area.transform.position = new Vector3(-1.250781f - random_fnum, event00_area.transform.position.y, event00_area.transform.position.z);
            event00_dot.transform.position = new Vector3(-1.250781f, event00_dot.transform.position.y, event00_dot.transform.position.z);
            event00_Button_OnOff = false;
            StartCoroutine("event_00");
            event00_buttonText.text = h.script._world.lang.getString("UI_event1");
        } else if (event00_Button_OnOff.Equals(false) && event00_OnOff.Equals(true)) {
            h.script._world.effect_sound_play(1);
            event00_button.GetComponent<Image>().sprite = button_sprite[2];
            event00_buttonText.text = h.script._world.lang.getString("UI_event2");
            event00_OnOff = false;
            StopCoroutine("event_00");

            float dot = 0f;
            // The distance counts y as well as x. Example: a gap of 0.1 falls in the 0.05–0.15
            // band and adds 3, while a gap over 0.3 adds nothing.
            dot = Vector2.Distance(event00_dot.transform.position, event00_area.transform.position);
            if (dot <= 0.05f) {
                TotalScore += 4;
            } else if(dot > 0.05f && dot <= 0.15f) {
                TotalScore += 3;
            } else if(dot > 0.15f && dot <= 0.3f) {
                TotalScore += 1;
            }

            // Whichever game ends last triggers the finish.
            if (event00_OnOff.Equals(false) && event01_OnOff.Equals(false) && event02_OnOff.Equals(false)) {
                event_finish();
            }
        }
    }

    public void start_event01() {
        // Same two-press pattern as game 0: the first press starts the counter, and the second
        // stops and scores it.
        if (event01_Button_OnOff && event01_OnOff) {
            h.script._world.effect_sound_play(1);
            event01_button.GetComponent<Image>().sprite = button_sprite[0];
            event01_Button_OnOff = false;
            event01_buttonText.text = h.script._world.lang.getString("UI_event1");
            StartCoroutine("event_01");
        } else if (event01_Button_OnOff.Equals(false) && event01_OnOff) {
            h.script._world.effect_sound_play(1);
            event01_button.GetComponent<Image>().sprite = button_sprite[2];
            event01_buttonText.text = h.script._world.lang.getString("UI_event2");
            event01_OnOff = false;
            StopCoroutine("event_01");
            // Scoring uses the absolute gap to the target. Example: target 2.00, stopped at 2.40,
            // gives a gap of 0.40 and adds 3. A gap over 1.0 adds nothing.
            float result01 = event01_time - event01_EXtime;
            if(result01 <= 0) {
                result01 *= -1;
            } 
            if(result01 <= 0.3f) {
                TotalScore += 4;
            } else if(result01 > 0.3f && result01 <= 0.5f) {
                TotalScore += 3;
            } else if(result01 > 0.5f && result01 <= 1.0f) {
                TotalScore += 1;
            }

            if (event00_OnOff.Equals(false) && event01_OnOff.Equals(false) && event02_OnOff.Equals(false)) {
                event_finish();
            }
        }
    }

    public void start_event02_0(int n) {
        // n is 0 or 1 from the pressed answer button, and event02_count selects the round. Presses
        // after the fifth are ignored because event02_OnOff is then false.
        if (event02_OnOff) {
            
            switch (event02_count) {
                case 0:
                    h.script._world.effect_sound_play(1);
                    Dot[0].SetActive(true);
                    start_event02_0_sub(0, n); break;
                case 1:
                    h.script._world.effect_sound_play(1);
                    Dot[1].SetActive(true);
                    start_event02_0_sub(1, n); break;
                case 2:
                    h.script._world.effect_sound_play(1);
                    Dot[2].SetActive(true);
                    start_event02_0_sub(2, n); break;
                case 3:
                    h.script._world.effect_sound_play(1);
                    Dot[3].SetActive(true);
                    start_event02_0_sub(3, n); break;
                case 4:
                    h.script._world.effect_sound_play(1);
                    Dot[4].SetActive(true);
                    start_event02_0_sub(4, n);
                    // The fifth answer ends game 2.
                    event02_OnOff = false;
                    if (event00_OnOff.Equals(false) && event01_OnOff.Equals(false) && event02_OnOff.Equals(false)) {
                        event_finish();
                    }
                    break;
            }
        }
    }
    public void start_event02_0_sub(int a, int n) {
        // A match shows Dot_check[0] and adds one point. A mismatch shows Dot_check[1].
        if (event02_boolsource[a].Equals(0) && n.Equals(0)) {
            Dot[a].GetComponent<Image>().sprite = Dot_check[0];
            TotalScore += 1;
        } else if (event02_boolsource[a].Equals(1) && n.Equals(1)) {
            Dot[a].GetComponent<Image>().sprite = Dot_check[0];
            TotalScore += 1;
        } else {
            Dot[a].GetComponent<Image>().sprite = Dot_check[1];
        }
        // Advancing the count sends the next press to the next round.
        event02_count += 1;
    }

    //제한시간
    IEnumerator timeCoroutine() {
        while (!gameObject.Equals(null)) {
            // Each pass waits 0.04 s and then shrinks the bar. Once the bar is below 0,
            // MainEvent_exit stops all coroutines, this one included.
            if(time_rate >= 0) {
                yield return new WaitForSeconds(0.04f);
                time_rate -= 0.005f;
                time_Bar.fillAmount = time_rate;
            } else {
                MainEvent_exit();
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    IEnumerator Main_timeCoroutine() {
        while (!gameObject.Equals(null)) {
            // Dropping below 0 ends the event with whatever score has been earned, even if games
            // are unfinished.
            if (Main_time_rate >= 0) {
                yield return new WaitForSeconds(0.04f);
                Main_time_rate -= 0.004f;
                Main_time_Bar.fillAmount = Main_time_rate;
            } else {
                event_finish();
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    public void event_finish() {
        tictoc = this.GetComponent<AudioSource>();
        tictoc.Stop();
        h.script._world.effect_sound_play(3);
        // Forcing the flags false blocks any scoring after a timeout.
        event00_OnOff = false;
        event01_OnOff = false;
        event02_OnOff = false;
        btn_reward.SetActive(true);
        btn_reward_text.text = h.script._world.lang.getString("UI_subwork1");
        Result.SetActive(true);
        Result_cha.SetActive(true);
        // Bands: 13 gives result 0, 11–12 gives 1, 9–10 gives 2, 7–8 gives 3 and below 7 gives 4.
        // Example: 4 + 3 + 4 = 11 shows Sprite_Result[1].
        if (TotalScore.Equals(13)) {
            img_Result.GetComponent<Image>().sprite = Sprite_Result[0];
            Result_Text.GetComponent<Text>().text = h.script._world.lang.getString("UI_event3");
        } else if(TotalScore < 13 && TotalScore >= 11) {
            img_Result.GetComponent<Image>().sprite = Sprite_Result[1];
            Result_Text.GetComponent<Text>().text = h.script._world.lang.getString("UI_event4");
        } else if (TotalScore < 11 && TotalScore >= 9) {
            img_Result.GetComponent<Image>().sprite = Sprite_Result[2];
            Result_Text.GetComponent<Text>().text = h.script._world.lang.getString("UI_event5");
        } else if (TotalScore < 9 && TotalScore >= 7) {
            img_Result.GetComponent<Image>().sprite = Sprite_Result[3];
            Result_Text.GetComponent<Text>().text = h.script._world.lang.getString("UI_event6");
        } else if (TotalScore < 7) {
            img_Result.GetComponent<Image>().sprite = Sprite_Result[4];
            Result_Text.GetComponent<Text>().text = h.script._world.lang.getString("UI_event7");
        }
        for (int i = 0; i < Result_cha_arr.Length; i++) { Result_cha_arr[i].SetActive(false); }
        Result_cha_arr[Result_cha_num].SetActive(true);
        // Stops the main timer and any game still running.
        StopAllCoroutines();
    }
    
    IEnumerator event_00() {
        while (!gameObject.Equals(null)) {
            // The dot bounces between -2.151 and -0.342, moving 0.04 every 0.02 s, roughly 2 units
            // per second.
            if (event00_dot.transform.position.x <= -2.151f) {
                event00_LeftRight = false;
            } else if (event00_dot.transform.position.x >= -0.342f) {
                event00_LeftRight = true;
            }

            if (event00_LeftRight) {
                yield return new WaitForSeconds(0.02f);
                event00_dot.transform.Translate(-0.04f, 0, 0);
            } else {
                yield return new WaitForSeconds(0.02f);
                event00_dot.transform.Translate(0.04f, 0, 0);  //오른쪽으로 
            }
        }
    }

    IEnumerator event_01() {
        while(!gameObject.Equals(null)) {
            yield return new WaitForSeconds(0.03f);
            // The counter advances 0.03 per 0.03 s wait, so it roughly tracks elapsed seconds.
            event01_time += 0.03f;
            event01_timeText.text = event01_time.ToString("00.00");
        }
    }
    

    public void Reward() {
        h.script._world.ui_exit();
        // Pays by the same bands as event_finish (25000, 10000, 3000, 1000 or 500), using the
        // TotalScore left from the finished event.
        if (TotalScore.Equals(13)) {
            h.script._world.system_POP_EventReward(25000);
        } else if (TotalScore < 13 && TotalScore >= 11) {
            h.script._world.system_POP_EventReward(10000);
        } else if (TotalScore < 11 && TotalScore >= 9) {
            h.script._world.system_POP_EventReward(3000);
        } else if (TotalScore < 9 && TotalScore >= 7) {
            h.script._world.system_POP_EventReward(1000);
        } else if (TotalScore < 7) {
            h.script._world.system_POP_EventReward(500);
        }
        // Each claimed reward counts one VIP event toward quests before the quests are rechecked.
        h.script._questVC.VIP_count++;
        h.script._questVC.check_Quest();
    }
}
