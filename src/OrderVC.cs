/*
 * Keeps the material shop screen in step with the material data in h.script._source_stats. It
 * writes counts and prices into the Text arrays, buys material with gold, and flags each recipe
 * slot whose materials fall short. check_source is the common refresh after a count changes: it
 * redraws counts, reruns the shortage check and saves material data, so purchases and cube rewards
 * both go through it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderVC : MonoBehaviour {

    public Text[] source_price;
    public Text[] source_count;
    public Text[] text_button_title;

    /// <summary>
    /// One flag per recipe slot, set to 1 when a required material is short; each check_sourceAlarm
    /// rebuilds it from 0.
    /// </summary>
    public int[] source_alarm_int;
    public GameObject source_alarm_hud;

    public void check_source()
    {
        for (int i = 0; i < source_count.Length; i++)
        {
            source_count[i].text = Currency.currency(h.script._source_stats.source_arr[i].count);
        }

        h.script._orderVC.check_sourceAlarm();
        h.script._world.Save_SourceData();
        
    }

    public void check_source_price()
    {
        for (int i = 0; i < source_count.Length; i++)
        {
            source_price[i].text = Currency.currency(h.script._source_stats.source_arr[i].price * 100);
        }

    }



    /// <summary>
    /// Buys 100 units of material n for price*100 gold, so a price of 3 costs 300. With too little
    /// gold only the popup opens and nothing changes.
    /// </summary>
    public void buy_source10(int n)
    {
       
        if (h.script._world.gold >= h.script._source_stats.source_arr[n].price*100)
        {
            h.script._world.effect_sound_play(1);
            h.script._source_stats.source_arr[n].count = h.script._source_stats.source_arr[n].count + 100;
            h.script._world.gold = h.script._world.gold - h.script._source_stats.source_arr[n].price * 100;
            h.script._world.UpdateHUD();
            h.script._source_stats.source_arr[n].warning.SetActive(false);

            check_source();
        }else
        {
            h.script._world.system_POP(0);


        }
    }

    /// <summary>
    /// Slots whose grade is below 1 are skipped and stay unflagged. The HUD alarm lights when any
    /// slot is flagged.
    /// </summary>
    public void check_sourceAlarm()
    {
        source_alarm_hud.SetActive(false);

        for (int i=0; i < source_alarm_int.Length; i++)
        {
            h.script._mandoo_stats_sub.mandoo_alarm[i].SetActive(false);
            source_alarm_int[i] = 0;

            if(h.script._mandoo_stats.mandoo_arr[i].grade >= 1)
                check_sourceAlarm_sub(i);
            
            if(source_alarm_int[i].Equals(1))
            {
                h.script._mandoo_stats_sub.mandoo_alarm[i].SetActive(true);
                source_alarm_hud.SetActive(true);
            }
             
        }

    }


    public void check_sourceAlarm_sub(int a)
    {
        if(h.script._mandoo_stats_sub.mandoo_source_arr[a].source_grade>=1)
        {

            switch(h.script._mandoo_stats_sub.mandoo_source_arr[a].source_grade)
            {
                case 1:
                    check_sourceAlarm_sub_2(a, 1);
                    break;
                case 2:
                    check_sourceAlarm_sub_2(a, 3);
                    break;
                case 3:
                    check_sourceAlarm_sub_2(a, 5);
                    break;
            }
        }


    }
    /// <summary>
    /// source holds pairs of material index and required count. Grades 1, 2 and 3 give b = 1, 3 and
    /// 5, so i visits 0, then 0 and 2, then 0, 2 and 4, checking one, two or three pairs. Warnings
    /// are only switched on here; buy_source10 turns one off after a purchase.
    /// </summary>
    private void check_sourceAlarm_sub_2(int a, int b)
    {
        for (int i = 0; i < b; i = i + 2)
        {
            if (h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[i]].count < h.script._mandoo_stats_sub.mandoo_source_arr[a].source[i + 1])
            {
                h.script._source_stats.source_arr[h.script._mandoo_stats_sub.mandoo_source_arr[a].source[i]].warning.SetActive(true);
                source_alarm_int[a] = 1;
            }
        }
    }

}
