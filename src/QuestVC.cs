/*
 * Tracks quest progress for the first sixteen quest slots and pays their rewards. check_Quest
 * copies the counters held here, and counts read from other components, into Quest_arr. It then
 * redraws each slot as in progress, ready to claim or claimed, and saves quest data.
 * btn_quest_complete marks a ready quest as claimed, grants its fixed reward through the helper
 * methods below and reruns check_Quest, so the claimed state shows at once and is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestVC : MonoBehaviour
{

    /// <summary>
    /// These are running totals that check_Quest copies into quest slots. Several slots share one
    /// counter; for example, totaldough feeds slots 0, 9 and 15.
    /// </summary>
    public long total_mandoo_sellcount;
    public long totaldough;
    public int VIP_count;
    public int Fever_count;
    public int ADdough_count;
    public int subwork_count;
    public int Move_count;

    public GameObject quest_alarm;

    public Text golden_mandoo_text;
    public Text fail_mandoo_text;
    public Text quest_produceLevel;
    public Text quest_sellLevel;
    public Text quest_move;
    public Text quest_VIP;
    public Text quest_dough;


    [System.Serializable]
    public class quest
    {
        public long quest_stats;
        public int quest_stats_max;
        /// <summary>
        /// 0 while unclaimed and 1 once btn_quest_complete pays the reward. A claimed quest keeps
        /// its completed look whatever quest_stats holds.
        /// </summary>
        public int quest_stats_completed;
        public GameObject button;
        public GameObject button_title;
        public GameObject alarm;
        public GameObject complete;
        public Text effect;
        public Text text_effect_title;
        public Text text_reward_title;
        public Text text_complete;
    }

    [SerializeField]
    public quest[] Quest_arr;



    /// <summary>
    /// Slot order is fixed: Quest_arr needs at least 16 entries, and each index here matches a
    /// reward case in btn_quest_complete.
    /// </summary>
    public void check_Quest()
    {
        quest_alarm.SetActive(false);

        Quest_arr[0].quest_stats = totaldough;
        Quest_arr[1].quest_stats = total_mandoo_sellcount;
        Quest_arr[2].quest_stats = h.script._mandoo_stats.mandoo_arr[(int)mandooname.골든주1].sellcount;
        Quest_arr[3].quest_stats = h.script._mandoo_stats.mandoo_arr[(int)mandooname.골든주2].sellcount;
        Quest_arr[4].quest_stats = ADdough_count;
        Quest_arr[5].quest_stats = h.script._upgradeVC.upgrade_arr[(int)upgrade.제조속도].level;
        Quest_arr[6].quest_stats = h.script._upgradeVC.upgrade_arr[(int)upgrade.판매주기].level;
        Quest_arr[7].quest_stats = Move_count;
        Quest_arr[8].quest_stats = VIP_count;
        Quest_arr[9].quest_stats = totaldough;
        Quest_arr[10].quest_stats = total_mandoo_sellcount;
        Quest_arr[11].quest_stats = Fever_count;
        Quest_arr[12].quest_stats = ADdough_count;
        Quest_arr[13].quest_stats = h.script._upgradeVC.upgrade_arr[(int)upgrade.계약창].level;
        Quest_arr[14].quest_stats = subwork_count;
        Quest_arr[15].quest_stats = totaldough;
        
        // A quest is ready when quest_stats reaches quest_stats_max. With a max of 100 and a count
        // of 100 it lights its own alarm and the shared quest_alarm; at 60 it shows just the
        // count.
        for (int i = 0; i < Quest_arr.Length; i++)
        {
            if(Quest_arr[i].quest_stats_completed.Equals(0))
            {
                if(Quest_arr[i].quest_stats >= Quest_arr[i].quest_stats_max)
                {
                    Quest_arr[i].alarm.SetActive(true);
                    Quest_arr[i].effect.text = h.script._world.lang.getString("UI_event2");
                    // The ready text comes from the language table, so the font is switched to the
                    // one indexed by the current lang_num.
                    Quest_arr[i].effect.font = h.script._world.font_arr[singletone.Instance.lang_num];
                    quest_alarm.SetActive(true);
                }
                else
                {
                    // Slot 13 shows progress against 4, such as "2 / 4"; the other slots show the
                    // bare count.
                    if (i.Equals(13))
                        Quest_arr[i].effect.text = string.Format("{0} / 4",Currency.currency(Quest_arr[i].quest_stats));
                    else
                        Quest_arr[i].effect.text = string.Format("{0}", Currency.currency(Quest_arr[i].quest_stats));
                }
            }else
            {
                Quest_arr[i].effect.text = h.script._world.lang.getString("UI_event2");
                Quest_arr[i].effect.font = h.script._world.font_arr[singletone.Instance.lang_num];
                Quest_arr[i].alarm.SetActive(false);
                Quest_arr[i].button_title.SetActive(false);
                Quest_arr[i].complete.SetActive(true);
                Quest_arr[i].button.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[2];
            }
        }

        // Saving runs on every refresh, including the one at the end of btn_quest_complete, so a
        // claim is stored right away.
        h.script._world.Save_QuestData();



    }

    /// <summary>
    /// Does nothing unless quest a has reached its target and is still unclaimed, so a second tap
    /// cannot pay twice. check_Quest runs either way.
    /// </summary>
    public void btn_quest_complete(int a)
    {
        if (Quest_arr[a].quest_stats >= Quest_arr[a].quest_stats_max)
        {
            if(Quest_arr[a].quest_stats_completed.Equals(0))
            {
                // The flag is set before the reward is granted, and the check_Quest call at the
                // end saves it.
                Quest_arr[a].quest_stats_completed = 1;

                switch(a)
                {
                    case 0:
                        
                        quest_recipe_allget((int)mandooname.오리지널_슈퍼1);
                        h.script._GPGS.Achievement("YOUR_ACHIEVEMENT_ID_QUEST_0");
                        break;

                    case 1:
                        h.script._mandoo_stats.recipe_get((int)mandooname.레드_크랜2);
                        h.script._GPGS.Achievement("YOUR_ACHIEVEMENT_ID_QUEST_1");
                        break;

                    case 2:
                        h.script._upgradeVC.upgrade_produce(1) ;
                        h.script._GPGS.Achievement("YOUR_ACHIEVEMENT_ID_QUEST_2");
                        break;

                    case 3:
                        h.script._upgradeVC.upgrade_sell((int)sell.황금주2);
                        h.script._GPGS.Achievement("YOUR_ACHIEVEMENT_ID_QUEST_3");
                        break;

                    case 4:
                        quest_reward_gold(500000);
                        break;

                    case 5:
                        quest_recipe_allget((int)mandooname.치즈볼리그);
                        h.script._GPGS.Achievement("YOUR_ACHIEVEMENT_ID_QUEST_5");
                        break;

                    case 6:
                        quest_recipe_allget((int)mandooname.파티_스펜서);
                        h.script._GPGS.Achievement("YOUR_ACHIEVEMENT_ID_QUEST_6");
                        break;

                    case 7:
                        quest_reward_gold(50000);
                        break;

                    case 8:

                        
                            h.script._mandoo_stats.recipe_get((int)mandooname.레드_크랜2);
                            h.script._GPGS.Achievement("YOUR_ACHIEVEMENT_ID_QUEST_8");
                            break;

                    case 9:
                        quest_reward_cube(2000);
                        h.script._GPGS.Achievement("YOUR_ACHIEVEMENT_ID_QUEST_9");
                        break;

                    case 10:
                        quest_recipe_allget((int)mandooname.미트_더블_하이쯔);
                        h.script._GPGS.Achievement("YOUR_ACHIEVEMENT_ID_QUEST_10");
                        break;

                    case 11:
                        quest_reward_gold(500000);
                        h.script._GPGS.Achievement("YOUR_ACHIEVEMENT_ID_QUEST_11");
                        break;

                    case 12:
                        quest_recipe_allget((int)mandooname.드래곤);
                        break;

                    case 13:
                        quest_reward_cube(4000);
                        h.script._GPGS.Achievement("YOUR_ACHIEVEMENT_ID_QUEST_13");
                        break;

                    case 14:
                        quest_reward_gold(1000000);
                        h.script._GPGS.Achievement("YOUR_ACHIEVEMENT_ID_QUEST_14");
                        break;

                    case 15:
                        quest_reward_gold(5000000);
                        h.script._GPGS.Achievement("YOUR_ACHIEVEMENT_ID_QUEST_15");
                        break;

                }
            }
        }
        
        check_Quest();
    }

    /// <summary>
    /// Adds a to both gold and totalgold, refreshes the HUD and the settings-screen total, and
    /// opens the reward popup.
    /// </summary>
    public void quest_reward_gold(int a)
    {
        h.script._world.gold += a;
        h.script._world.UpdateHUD();
        h.script._world.celebration();
        h.script._world.effect_sound_play(4);
        // system_POP(0) also opens when gold is short elsewhere; here the next line overwrites its
        // text with the reward message.
        h.script._world.system_POP(0);
        h.script._world.system_text.text = string.Format("{0}\n{1}\n\n<color=#FFCA00FF>{2}</color>", h.script._world.lang.getString("quest_complete"), h.script._world.lang.getString("getmoney"), Currency.currency(a));

        h.script._world.totalgold += a;
        h.script._setupVC.text_totalgold.text = Currency.currency(h.script._world.totalgold);
    }
    public void quest_reward_cube(int a)
    {
        // Cube rewards go into one fixed material slot. check_source then redraws the counts,
        // reruns the shortage alarms and saves material data.
        h.script._source_stats.source_arr[(int)source.검은색].count += a;
        h.script._orderVC.check_source();
        h.script._world.celebration();
        h.script._world.effect_sound_play(4);
        h.script._world.system_POP(0);
        h.script._world.system_text.text = string.Format("{0}\n{1}\n\n<color=cyan>{2}</color>", h.script._world.lang.getString("quest_complete"), h.script._world.lang.getString("quest_cube"), Currency.currency(a));
    }

    /// <summary>
    /// A recipe still at grade 0 has its recipe count raised to the maximum for its recipe_grade
    /// and is regraded. A recipe already unlocked pays 500000 gold instead and shows a different
    /// popup.
    /// </summary>
    public void quest_recipe_allget(int target)
    {
        if(h.script._mandoo_stats.mandoo_arr[target].grade.Equals(0))
        {
            h.script._mandoo_stats.mandoo_arr[target].recipe = h.script._mandoo_stats.maxrecipe[h.script._mandoo_stats.mandoo_arr[target].recipe_grade];
            h.script._mandoo_stats.check_mandooGrade();
            h.script._world.system_POP_Recipereward(target);
        }else
        {
            h.script._world.gold = h.script._world.gold + 500000;
            h.script._world.UpdateHUD();
            h.script._world.system_POP_Recipereward_other(target);
        }

    }
}
