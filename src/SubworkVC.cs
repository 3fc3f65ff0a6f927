/*
 * Runs timed contracts. Each sub_work is unlocked with gold, counts down once per second and then
 * waits to be collected for gold, and for some slots a recipe reward. A coroutine started in Start
 * calls check_subwork_time every second; that call steps running contracts and moves finished ones
 * to state 2. btn_subwork handles both the unlock tap and the collect tap. check_subwork redraws
 * every slot from its state, and collecting also raises the quest counter and reruns the quest
 * check.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SubworkVC : MonoBehaviour
{

    [System.Serializable]
    public class sub_work
    {
        public string name;
        public GameObject button;
        public Text text_button;
        public Text text_btn_title;
        public GameObject button_title;
        public Image time_bar;
        public Text text_time;
        public Text text_reward;
         /// <summary>
         /// time is the full duration in seconds and timerate is the seconds left; timerate is
         /// reset to time when a contract starts.
         /// </summary>
         public float time;
        public float timerate;
        public int reward;
        public int price; //계약창 해금 가격
        public GameObject text_price;
        public int state;// 상태 이벤트가 생기면 0(해금전) , 실행전,1(실행중) 2, 끝나면 0

    }

    [SerializeField]
    public sub_work[] sub_work_arr;

    public GameObject subwork_alarm;


    /// <summary>
    /// Shows the alarm while any contract is finished and waiting; the loop stops at the first one
    /// found.
    /// </summary>
    public void check_sub_alarm()
    {
        subwork_alarm.SetActive(false);
        for (int i = 0; i < sub_work_arr.Length; i++)
        {
            if (sub_work_arr[i].state.Equals(2))
            {
                subwork_alarm.SetActive(true);
                break;
            }
                
        }

    }

    public void check_subwork()
    {


        for (int i = 0; i < sub_work_arr.Length; i++)
        {


            if (sub_work_arr[i].state.Equals(0))
            {
               
                sub_work_arr[i].button.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[1];
                sub_work_arr[i].text_btn_title.text = h.script._world.lang.getString("UI_event0");
                sub_work_arr[i].text_price.SetActive(true);
                sub_work_arr[i].button_title.SetActive(false);


                // Splits seconds into hours, minutes and seconds: 3725 gives 1, 2 and 5 and shows
                // "01:02:05".
                int actualHours = (int)sub_work_arr[i].time / 3600;
                int actualMinutes = ((int)sub_work_arr[i].time % 3600 / 60);
                int actualSeconds = ((int)sub_work_arr[i].time % 3600 % 60 % 60);
                h.script._subworkVC.sub_work_arr[i].text_time.text = actualHours.ToString("00") + ":" + actualMinutes.ToString("00") + ":" + actualSeconds.ToString("00");
            }
            else if (sub_work_arr[i].state.Equals(1))
            {
                sub_work_arr[i].button.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[3];
                sub_work_arr[i].text_button.text = h.script._world.lang.getString("UI_subwork0");
                
                sub_work_arr[i].button_title.SetActive(true);
                sub_work_arr[i].text_price.SetActive(false);

            }
            else
            {


                sub_work_arr[i].button.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[2];
                sub_work_arr[i].text_button.text =h.script._world.lang.getString("UI_subwork1");
               
                sub_work_arr[i].time_bar.fillAmount = 1f;
                sub_work_arr[i].button_title.SetActive(true);
                sub_work_arr[i].text_price.SetActive(false);
            }

            // The reward scales with the upgrade level. Reward 1000 with basic_effect 1,
            // level01_up_effect 1 and level 2 shows 1000 * (1 + 1 * 2) = 3000. btn_subwork pays
            // using the same formula.
            sub_work_arr[i].text_reward.text = Currency.currency(Mathf.FloorToInt(sub_work_arr[i].reward * (h.script._upgradeVC.upgrade_arr[(int)upgrade.계약창].basic_effect + h.script._upgradeVC.upgrade_arr[(int)upgrade.계약창].level01_up_effect * h.script._upgradeVC.upgrade_arr[(int)upgrade.계약창].level)));

        }
        check_sub_alarm();
    }

    /// <summary>
    /// A tap in state 0 pays the price and starts the timer, and a tap in state 2 collects. A tap
    /// while running (state 1) does nothing.
    /// </summary>
    public void btn_subwork(int n)
    {
        if (sub_work_arr[n].state.Equals(0))
        {


            if (sub_work_arr[n].price <= h.script._world.gold)
            {
                h.script._world.effect_sound_play(1);
                h.script._world.gold -= h.script._subworkVC.sub_work_arr[n].price;
                h.script._world.UpdateHUD();
                sub_work_arr[n].state = 1;
                sub_work_arr[n].timerate = h.script._subworkVC.sub_work_arr[n].time;
                check_subwork();
            }
            else
            {
                h.script._world.system_POP(0);
            }
        }
        else if (sub_work_arr[n].state.Equals(2))
        {
            // The state goes back to 0, so a collected contract must be paid for again before it
            // runs.
            sub_work_arr[n].time_bar.fillAmount = 0;
            sub_work_arr[n].state = 0;
            h.script._world.gold += (int)(sub_work_arr[n].reward * (h.script._upgradeVC.upgrade_arr[(int)upgrade.계약창].basic_effect + h.script._upgradeVC.upgrade_arr[(int)upgrade.계약창].level01_up_effect * h.script._upgradeVC.upgrade_arr[(int)upgrade.계약창].level));
            h.script._world.totalgold += (int)(sub_work_arr[n].reward * (h.script._upgradeVC.upgrade_arr[(int)upgrade.계약창].basic_effect + h.script._upgradeVC.upgrade_arr[(int)upgrade.계약창].level01_up_effect * h.script._upgradeVC.upgrade_arr[(int)upgrade.계약창].level));
            h.script._world.UpdateHUD();
            // Slots 0 to 2 pay gold only. Higher slots also grant recipe progress while some
            // recipe is still inactive; otherwise they fall back to the gold popup.
            if (n <= 2) //골드
            {


                h.script._world.system_POP_SubworkReward(n);
            }
            else if (h.script._mandoo_stats.unactive_mandoo_num.Count > 0)
            {
                switch (n)//만두
                {
                    case 3:
                        recipe_get_subwork(n, (int)recipe.아침배달업자);
                        break;
                    case 4:
                        recipe_get_subwork(n, (int)recipe.아침배달업자);
                        break;
                    case 5:
                        recipe_get_subwork(n, (int)recipe.아침배달업자);
                        break;
                    case 6:
                        recipe_get_subwork(n, (int)recipe.아침배달업자);
                        break;
                    case 7:
                        recipe_get_subwork(n, (int)recipe.점식배달업자);
                        break;
                    case 8:
                        recipe_get_subwork(n, (int)recipe.점식배달업자);
                        break;
                    case 9:
                        recipe_get_subwork(n, (int)recipe.점식배달업자);
                        break;
                    case 10:
                        recipe_get_subwork(n, (int)recipe.딜리버리왕);
                        break;
                    case 11:
                        recipe_get_subwork(n, (int)recipe.영수증왕);
                        break;

                }
            }

            else
            {
                h.script._world.system_POP_SubworkReward(n); //골드
            }

            h.script._setupVC.text_totalgold.text = Currency.currency(h.script._world.totalgold);

            check_subwork();
            // Each collection counts once toward the quest that reads subwork_count, and the quest
            // check then runs to light that quest's alarm if the target is reached.
            h.script._questVC.subwork_count ++;
            h.script._questVC.check_Quest();
        }




    }

    /// <summary>
    /// Adds a to the recipe count of a random inactive recipe. With more than 25 inactive entries,
    /// the pick comes only from the first 10 positions, because the integer Random.Range excludes
    /// its upper bound. Otherwise any position can be chosen.
    /// </summary>
    public void recipe_get_subwork(int n,int a)
    {
        if(h.script._mandoo_stats.unactive_mandoo_num.Count>25)
        {
            int i = Random.Range(0, 10);
            h.script._mandoo_stats.mandoo_arr[h.script._mandoo_stats.unactive_mandoo_num[i]].recipe = h.script._mandoo_stats.mandoo_arr[h.script._mandoo_stats.unactive_mandoo_num[i]].recipe + a;
            // The popup reads position i before check_mandooGrade rebuilds the list.
            h.script._world.system_POP_SubworkReward_1(n, i, a);// 만두
            h.script._mandoo_stats.check_mandooGrade();
        }else
        {
            int i = Random.Range(0, h.script._mandoo_stats.unactive_mandoo_num.Count);
            h.script._mandoo_stats.mandoo_arr[h.script._mandoo_stats.unactive_mandoo_num[i]].recipe = h.script._mandoo_stats.mandoo_arr[h.script._mandoo_stats.unactive_mandoo_num[i]].recipe + a;
            // The popup reads position i before check_mandooGrade rebuilds the list.
            h.script._world.system_POP_SubworkReward_1(n, i, a);// 만두
            h.script._mandoo_stats.check_mandooGrade();
        }
    }



    /// <summary>
    /// One tick of a running contract. With time 60 and timerate 45 after the decrement, the bar
    /// fills to 0.25 and shows "00:00:45".
    /// </summary>
    public void subwork_inCoroutine_true(int n)
    {
        sub_work_arr[n].timerate--;
        sub_work_arr[n].time_bar.fillAmount = (1f - sub_work_arr[n].timerate / sub_work_arr[n].time);


        int actualHours = (int)sub_work_arr[n].timerate / 3600;
        int actualMinutes = ((int)sub_work_arr[n].timerate % 3600 / 60);
        int actualSeconds = ((int)sub_work_arr[n].timerate % 3600 % 60 % 60);
        h.script._subworkVC.sub_work_arr[n].text_time.text = actualHours.ToString("00") + ":" + actualMinutes.ToString("00") + ":" + actualSeconds.ToString("00");
    }

    /// <summary>
    /// Called once timerate drops below 1. The bar is drawn from what is left, and the slot becomes
    /// collectable.
    /// </summary>
    public void subwork_inCoroutine_false(int n)
    {
        sub_work_arr[n].time_bar.fillAmount = (1f - sub_work_arr[n].timerate / sub_work_arr[n].time);
        sub_work_arr[n].state = 2;
        check_subwork();

    }
     /// <summary>
     /// Only state-1 contracts tick. A contract with time 60 reaches 0 after 60 ticks and finishes
     /// on the 61st.
     /// </summary>
     public void check_subwork_time()
     {
         for (int i = 0; i < sub_work_arr.Length; i++)
         {
             if (sub_work_arr[i].state.Equals(1))
             {
                 if (sub_work_arr[i].timerate >= 1)
                 {
                     subwork_inCoroutine_true(i);
                 }
                 else
                 {
                     subwork_inCoroutine_false(i);
                 }
             }
         }
     }

    /// <summary>
    /// Ticks about once per second, so the countdown advances only while this coroutine is running.
    /// </summary>
    IEnumerator subwork_Coroutine()
    {

        while (gameObject != null)
        {
            yield return new WaitForSeconds(1f);
            check_subwork_time();
        }
    }



    /// <summary>
    /// Starts the once-per-second ticker; check_subwork_time does nothing until some contract is in
    /// state 1.
    /// </summary>
    void Start()
    {
        StartCoroutine("subwork_Coroutine");
    }
}
