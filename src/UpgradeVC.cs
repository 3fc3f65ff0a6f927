/*
 * Holds the level table for each upgrade and turns each level into displayed effects, prices and
 * HUD labels. Gold-bought upgrades go through btn_upgrade, while btn_upgrade_produce and
 * btn_upgrade_sell start a rewarded video whose callback later calls upgrade_produce or
 * upgrade_sell. Every path here that changes a level ends in check_upgrade, which redraws all
 * entries, swaps the food truck sprite, refreshes dough, quests and subwork, and calls
 * Save_UpgradeData.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UpgradeVC : MonoBehaviour
{
    /// <summary>
    /// One upgrade's state and UI bindings; its effect value is basic_effect + level01_up_effect *
    /// level, and its gold price is first_up_price * (1 + 3 * level).
    /// </summary>
    [System.Serializable]
    public class upgrade_list
    {
        public int level, level_max;
        public float basic_effect, level01_up_effect;//level01_up_effect -> x레벨에 들어오는 값:count * level;
        public Text text_level, text_effect;
        public Text btn_text_title;
        public GameObject button_title, button_price;
        public Text text_btn_price;
        public GameObject complete;

        public int first_up_price;
    }
    /// <summary>
    /// The enum values 계약창, 제조속도 and 판매주기 index into this array, and entry 2 is also read as the
    /// dough cap, so the order of entries must match them.
    /// </summary>
    [SerializeField]
    public upgrade_list[] upgrade_arr;

    public Text HUD_produceLevel,HUD_sellLevel;
    public Text HUD_under_produceLevel,HUD_under_sellLevel;
    public GameObject foodtruck;
    public Sprite[] truck_IMG_arr;
    public void check_upgrade()
    {
        for (int i = 0; i < upgrade_arr.Length; i++)
        {
            upgrade_arr[i].text_level.text = upgrade_arr[i].level.ToString();
            // The default label shows the effect with two decimals and a plus sign; indexes 2 to 6
            // replace it below.
            upgrade_arr[i].text_effect.text = string.Format("+{0}", (upgrade_arr[i].basic_effect + upgrade_arr[i].level01_up_effect * upgrade_arr[i].level).ToString("0.00"));
            switch (i)
            {
                case 2:
                    // Index 2 shows a whole number, e.g. 130 rather than +130.00.
                    upgrade_arr[i].text_effect.text = string.Format("{0}", (upgrade_arr[i].basic_effect + upgrade_arr[i].level01_up_effect * upgrade_arr[i].level).ToString("0"));
                    break;
                case 3:
                    // Index 3 subtracts instead: basic 5 with 0.2 per level at level 5 shows
                    // -4.0/s.
                    upgrade_arr[i].text_effect.text = string.Format("-{0}/s", (upgrade_arr[i].basic_effect - upgrade_arr[i].level01_up_effect * upgrade_arr[i].level).ToString("0.0"));
                    break;
                case 4:
                    // Index 4 shows level01_up_effect * level * 3 as a percent, so 1 at level 4
                    // reads -12%.
                    upgrade_arr[i].text_effect.text = string.Format("-{0}%", (upgrade_arr[i].level01_up_effect * upgrade_arr[i].level * 3).ToString("0"));
                    break;
                case 5:
                    // Indexes 5 and 6 scale the same product by 100, so 0.05 at level 3 reads
                    // +15%.
                    upgrade_arr[i].text_effect.text = string.Format("+{0}%", (upgrade_arr[i].level01_up_effect * upgrade_arr[i].level * 100).ToString("0"));
                    break;
                case 6:
                    upgrade_arr[i].text_effect.text = string.Format("+{0}%", (upgrade_arr[i].level01_up_effect * upgrade_arr[i].level * 100).ToString("0"));
                    break;
            }

            if (upgrade_arr[i].level < upgrade_arr[i].level_max)
            {
                // Only entries from index 2 up get a price label; lower entries get only their
                // title text.
                if (i >= 2)
                {
                    upgrade_arr[i].btn_text_title.text = h.script._world.lang.getString("upgrade_btn1");
                    // The price grows linearly, e.g. first_up_price 1000 at level 2 costs 1000 +
                    // 1000 * 6 = 7000, the same formula btn_upgrade charges.
                    upgrade_arr[i].text_btn_price.text = string.Format("{0}", Currency.currency(upgrade_arr[i].first_up_price + (upgrade_arr[i].first_up_price * (upgrade_arr[i].level * 3))));
                }
                else
                {
                    upgrade_arr[i].btn_text_title.text = h.script._world.lang.getString("upgrade_btn0");
                }
            }
            else
            {
                // At level_max the title and price buttons hide and the complete marker shows.
                upgrade_arr[i].button_title.SetActive(false);
                upgrade_arr[i].button_price.SetActive(false);
                upgrade_arr[i].complete.SetActive(true);
            }
        }
        // truck_IMG_arr needs one sprite for each possible 계약창 level, from 0 through level_max, or
        // this index throws.
        foodtruck.GetComponent<Image>().sprite = truck_IMG_arr[upgrade_arr[(int)upgrade.계약창].level];

        HUD_produceLevel.text = string.Format("{0}", upgrade_arr[(int)upgrade.제조속도].level.ToString());
        HUD_sellLevel.text = string.Format("{0}", upgrade_arr[(int)upgrade.판매주기].level.ToString());

        HUD_under_produceLevel.text = string.Format("{0}{1}", h.script._world.lang.getString("ui_produce_employee"), upgrade_arr[(int)upgrade.제조속도].level.ToString());
        HUD_under_sellLevel.text = string.Format("{0}{1}", h.script._world.lang.getString("ui_sell_employee"), upgrade_arr[(int)upgrade.판매주기].level.ToString());
        // These refreshes and the save run after every redraw, so each level change reaches
        // Save_UpgradeData.
        h.script._world.check_dough();
        h.script._questVC.check_Quest();
        h.script._subworkVC.check_subwork();
        h.script._world.Save_UpgradeData();
    }
    public void upgrade_produce(int num)
    {
        h.script._upgradeVC.upgrade_arr[(int)upgrade.제조속도].level++;

        h.script._world.system_POP(4);

        // A num of 0 marks the ad-reward path and starts the 60 cooldown; other values raise the
        // level without one.
        if (num.Equals(0))
        {
            h.script._world.AD_delayStart(60);
        }
        check_upgrade();
    }
    public void upgrade_sell(int num)
    {
        h.script._upgradeVC.upgrade_arr[(int)upgrade.판매주기].level++;
        h.script._world.system_POP(5);

        if (num.Equals(0))
        {
            h.script._world.AD_delayStart(60);
        }
        check_upgrade();
    }

    public void btn_upgrade_produce()
    {
        if (h.script._world.AD_delay.Equals(0))
        {
            if (h.script._upgradeVC.upgrade_arr[(int)upgrade.제조속도].level < upgrade_arr[(int)upgrade.제조속도].level_max)
            {
                // Reward index 2 makes the ad callback call upgrade_produce(0); at level_max popup
                // 15 is shown instead of an ad.
                h.script._unityads.ShowRewardedAd(2);
            }
            else
            {
                h.script._world.system_POP(15);
            }     
        }
        else
        {
            h.script._world.AD_delayPop();
        }
    }
    public void btn_upgrade_sell()
    {
        if (h.script._world.AD_delay.Equals(0))
        {
            if (h.script._upgradeVC.upgrade_arr[(int)upgrade.판매주기].level < upgrade_arr[(int)upgrade.판매주기].level_max)
            {

                // Reward index 3 routes the finished ad to upgrade_sell(0).
                h.script._unityads.ShowRewardedAd(3);
            }
            else
            {
                h.script._world.system_POP(15);
            }

        }
        else
        {
            h.script._world.AD_delayPop();
        }
    }

    public void btn_upgrade(int num)
    {
        if (upgrade_arr[num].level < upgrade_arr[num].level_max)
        {
            // The cost uses the level before the increment, so the charge matches the price label
            // that check_upgrade drew.
            if (h.script._world.gold >= upgrade_arr[num].first_up_price + (upgrade_arr[num].first_up_price * (upgrade_arr[num].level * 3)))
            {
                // Index 6 adds celebration and plays sound 4 instead of sound 3.
                if (num.Equals(6))
                {
                    h.script._world.celebration();
                    h.script._world.effect_sound_play(4);
                }
                else
                {
                    h.script._world.effect_sound_play(3);
                }
                h.script._world.gold -= (upgrade_arr[num].first_up_price + (upgrade_arr[num].first_up_price * (upgrade_arr[num].level * 3)));
                h.script._world.UpdateHUD();
                upgrade_arr[num].level++;
            }
            else
            {
                h.script._world.system_POP(0);
            }
        }
        else
        {
            h.script._world.system_POP(15);
        }
        // This runs on every outcome, including a failed purchase, so labels are redrawn and data
        // saved on each press.
        check_upgrade();
        
    }
}
