/*
 * Gates reward actions on the ad cooldown, the dough cap, gold and the count of unactive mandoo
 * entries, then either spends gold directly or starts a rewarded video. Each ad path stores a
 * reward index in ADreward_num before showing the video, and HandleShowResult reads that index
 * when the video finishes to run the matching reward. Most rewards call _world.AD_delayStart(60),
 * so the AD_delay.Equals(0) checks in the button handlers block another ad until the cooldown
 * clears. Blocked or failed cases report through numbered _world.system_POP popups.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsHelper : MonoBehaviour
{
    /// <summary>
    /// mandoo_numN picks the mandoo_arr entry that AdrewardMethod_mandoo promotes; ADreward_num
    /// holds the reward index of the latest ShowRewardedAd call.
    /// </summary>
    public int mandoo_numN,ADreward_num;
    public void gold_recipe_up()
    {
        if (h.script._mandoo_stats.unactive_mandoo_num.Count > 0)
        {
            if (h.script._world.gold >= 500000)
            {
                // The flat 500000 cost is taken and the HUD refreshed before recipe_get(1) runs.
                h.script._world.gold -= 500000;
                h.script._world.UpdateHUD();
                h.script._mandoo_stats.recipe_get(1);
            }
            else
            {
                h.script._world.system_POP(0);
            }
        }
        else
        {
            h.script._world.system_POP(18);
        }
    }
    public void AD_recipe_up()
    {
        if (h.script._mandoo_stats.unactive_mandoo_num.Count > 0)
        {
            if (h.script._world.AD_delay.Equals(0))
            {
                if (h.script._mandoo_stats.unactive_mandoo_num.Count > 0)
                {
                    // Reward index 5 makes HandleShowResult call recipe_get(2) and then start the
                    // 60 cooldown.
                    h.script._unityads.ShowRewardedAd(5);
                }
                else
                {
                    h.script._world.system_POP(18);
                }
            }
            else
            {
                h.script._world.AD_delayPop();
            }
        }
        else
        {
            h.script._world.system_POP(12);
        }
    }
    public void AD_gold_up()
    {
        if (h.script._world.AD_delay.Equals(0))
        {
            h.script._unityads.ShowRewardedAd(0);
        }
        else
        {
            h.script._world.AD_delayPop();
        }
    }
    public void AD_dough_up()
    {
        if (h.script._world.AD_delay.Equals(0))
        {
            // The dough cap is upgrade_arr[2]'s effect truncated to int, e.g. basic 100 plus 10
            // per level at level 3 gives 130; the ad is only offered while dough_now is below it.
            if (((int)(h.script._upgradeVC.upgrade_arr[2].basic_effect + h.script._upgradeVC.upgrade_arr[2].level01_up_effect * h.script._upgradeVC.upgrade_arr[2].level)) > h.script._world.dough_now)
            {
                h.script._unityads.ShowRewardedAd(1);
            }
            else
            {
                h.script._world.system_POP(14);
            }
        }
        else
        {
            h.script._world.AD_delayPop();
        }
    }
    public void Refill_dough()
    {
        if (((int)(h.script._upgradeVC.upgrade_arr[2].basic_effect + h.script._upgradeVC.upgrade_arr[2].level01_up_effect * h.script._upgradeVC.upgrade_arr[2].level)) > h.script._world.dough_now)
        {
            if (h.script._world.refill_dough > 0)
            {
                int shortfall = ((int)(h.script._upgradeVC.upgrade_arr[2].basic_effect + h.script._upgradeVC.upgrade_arr[2].level01_up_effect * h.script._upgradeVC.upgrade_arr[2].level) - h.script._world.dough_now);
                // With a cap of 130 and dough_now 100 the shortfall is 30: a refill_dough pool of
                // 20 is drained fully to give 120, while a pool of 50 fills dough to 130 and keeps
                // 20.
                if (shortfall > h.script._world.refill_dough)
                {
                    h.script._world.dough_now += h.script._world.refill_dough;
                    h.script._world.refill_dough = 0;
                }
                else
                {
                    h.script._world.dough_now = (int)(h.script._upgradeVC.upgrade_arr[2].basic_effect + h.script._upgradeVC.upgrade_arr[2].level01_up_effect * h.script._upgradeVC.upgrade_arr[2].level);
                    h.script._world.refill_dough -= shortfall;
                }
                h.script._world.effect_sound_play(3);
                h.script._world.system_POP(10);
                h.script._world.check_dough();
            }
            else
            {
                h.script._world.system_POP(13);
            }
        }
        else
        {
            h.script._world.system_POP(14);
        }
    }
    /// <summary>
    /// The index is stored before showing because the result callback runs later and reads
    /// ADreward_num, so a newer call overwrites a pending one.
    /// </summary>
    public void ShowRewardedAd(int numm)
    {
        /*광고 종료시 발생할 이벤트에 대한 인덱스*/
        ADreward_num = numm;

        // If no rewarded video is ready, popup 7 is shown and no reward or cooldown happens.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            h.script._world.system_POP(7);
        }
    }

    /// <summary>
    /// Only a Finished result grants anything; Skipped, Failed and unlisted reward indexes change
    /// no state and start no cooldown.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        /*광고 종료시 발생할 이벤트 선택 기능*/
        switch (result)
        {
            case ShowResult.Finished:
                switch (ADreward_num)
                {
                    case 0:
                        AdrewardMethod_Gold();
                        break;
                    case 1:
                        AdrewardMethod_Dough();
                        break;
                    case 2:
                        // Passing 0 makes upgrade_produce and upgrade_sell start the 60 cooldown
                        // themselves.
                        h.script._upgradeVC.upgrade_produce(0);
                        break;
                    case 3:
                        h.script._upgradeVC.upgrade_sell(0);
                        break;
                    case 4:
                        // Index 4 promotes a mandoo without starting a cooldown.
                        AdrewardMethod_mandoo();
                        break;
                    case 5:
                        h.script._mandoo_stats.recipe_get(2);
                        h.script._world.AD_delayStart(60); 
                        break;
                }
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
            default:
                break;
        }
    }

    public void AdrewardMethod_Gold()
    {
        h.script._world.ui_exit();
        // The reward scales with world level: level 5 gives 5 * 12300 + 100000 = 161500, added to
        // both gold and totalgold.
        h.script._world.gold += h.script._world.level * 12300 + 100000;
        h.script._world.UpdateHUD();
        h.script._world.totalgold += h.script._world.level * 12300 + 100000;
        h.script._setupVC.text_totalgold.text = Currency.currency(h.script._world.totalgold);
        h.script._world.system_POP(11);
        h.script._world.AD_delayStart(60);
    }
    public void AdrewardMethod_Dough()
    {
        h.script._world.ui_exit();
        // Fills dough to the full cap rather than adding a fixed amount, then counts the ad toward
        // quest progress through ADdough_count.
        h.script._world.dough_now = (int)(h.script._upgradeVC.upgrade_arr[2].basic_effect + h.script._upgradeVC.upgrade_arr[2].level01_up_effect * h.script._upgradeVC.upgrade_arr[2].level);
        h.script._world.check_dough();
        h.script._world.system_POP(10);
        h.script._questVC.ADdough_count++;
        h.script._questVC.check_Quest();
        h.script._world.AD_delayStart(60);
    }
    public void AdrewardMethod_mandoo()
    {
        h.script._world.ui_exit();
        // mandoo_numN must be a valid index into mandoo_arr or this line throws.
        h.script._mandoo_stats.mandoo_arr[mandoo_numN].grade += 1;
        h.script._mandoo_stats.check_mandooGrade();
        h.script._world.system_POP_mandooUP(mandoo_numN);
    }
}
