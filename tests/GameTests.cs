using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void a_saved_game_loads_before_it_is_drawn_and_dough_refills_for_the_time_away()
    {
        save("gold", 5000);
        save("mandoo_grade3", 2);
        save("upgrade_level2", 1);
        save("source_count3", 7);
        save("quest_completed7", 1);
        save("subwork_state0", 1);
        save("subwork_time0", 20);
        // The last play time is kept in whole seconds from a fixed epoch. Saving it 100 s before
        // now gives the start 100 s of absence.
        save("Last_playtime_FD", (long)(DateTime.Now - new DateTime(2017, 1, 1)).TotalSeconds - 100);
        game();
        // Gold 5000 shows with a thousands separator. mandoo_grade3 = 2 puts product 3 after
        // product 0 in mandoolist. upgrade_level2 = 1 gives the dough cap of 120, the same cap the
        // upgrade test reaches by buying upgrade 2.
        Assert.Equal("5,000", w.text_gold.text);
        Assert.Equal(new[] { 0, 3 }, w.mandoolist);
        Assert.Equal("100 / 120", w.text_dough.text);
        Assert.Equal("7", g._orderVC.source_count[3].text);
        Assert.True(g._questVC.Quest_arr[7].complete.activeSelf);
        Assert.Equal(20f, g._subworkVC.sub_work_arr[0].timerate);
        Assert.Equal(10, w.refill_dough);
    }

    [Fact]
    public void twenty_five_taps_make_a_batch_of_fourteen_from_developed_products()
    {
        save("mandoo_grade3", 1);
        // Twenty-four taps leave no batch. The twenty-fifth makes one and takes dough from 100 to
        // 75, one unit per tap.
        game(Enumerable.Repeat("tap dough", 24).ToArray());
        Assert.Empty(g._click.sellmanoo_inst);
        run("tap dough");
        Assert.Equal(75, w.dough_now);
        Assert.Equal(14, g._click.sellmanoo_inst.Count(o => o.activeSelf));
        Assert.All(w.field_num, f => Assert.True(f.mandoo_able == 1 && f.click_object.activeSelf));
        // With product 3 developed, each spot holds product 0, 3, 42 or 43. Each spot holding
        // product 3 takes one unit from ingredient 3's stock of 100.
        Assert.All(w.field_num, f => Assert.Contains(f.mandoo_num, new[] { 0, 3, 42, 43 }));
        Assert.Equal(100 - w.field_num.Count(f => f.mandoo_num == 3), g._source_stats.source_arr[3].count);
        // The dough collider stays off while the batch is out, and a steam effect copy is logged
        // as switched on.
        Assert.False(w.click_collider.enabled);
        Assert.Contains("effect_steam1(Clone): on", output.ToString());

        // Forcing upgrade 4's basic effect to 1 makes the next batch all product 43.
        g._upgradeVC.upgrade_arr[4].basic_effect = 1;
        sell_all();
        batch();
        Assert.All(w.field_num, f => Assert.Equal(43, f.mandoo_num));
    }

    [Fact]
    public void selling_the_field_pays_counts_and_readies_the_next_batch()
    {
        game();
        batch();
        // A sale from the first spot adds 10 for product 0, 1000 for 42 or 5 for 43, on top of the
        // 1000 starting gold.
        long price = new Dictionary<int, long> { [0] = 10, [42] = 1000, [43] = 5 }[w.field_num[0].mandoo_num];
        run("tap spot0");
        Assert.Equal(1000 + price, w.gold);
        Assert.Equal(1, g._questVC.total_mandoo_sellcount);
        Assert.False(w.field_num[0].click_object.activeSelf);
        Assert.False(g._click.clickstart);
        // Selling the rest of the field re-enables the dough collider and sets bust_Onoff to 1.
        // Quest 1 then shows 14 sold, one full batch.
        sell_all();
        Assert.True(g._click.clickstart && w.click_collider.enabled);
        Assert.Equal(1, w.bust_Onoff);
        Assert.Equal("14", g._questVC.Quest_arr[1].effect.text);
        batch();
        sell_all();
        // A second full field sold brings level 2, and the level-up hands out at least one recipe.
        Assert.Equal(2, w.level);
        Assert.Equal("Level up! Lv.2", popup);
        Assert.True(recipes > 0);
        // check_sellCompletion is called up to 300 times, stopping once both the VIP icon and the
        // boost icon are on.
        for (int i = 0; i < 300 && !(w.icon_vip.gameObject.activeSelf && w.icon_bust.activeSelf); i++) g._click.check_sellCompletion();
        Assert.True(w.icon_vip.gameObject.activeSelf && w.icon_bust.activeSelf);
    }

    [Fact]
    public void employees_tap_and_sell_by_themselves_until_auto_is_off()
    {
        // With upgrades 0 and 1 saved at level 2 and no taps, 30 s must use 25 dough and make 3 to
        // 5 sales.
        save("upgrade_level0", 2);
        save("upgrade_level1", 2);
        game("wait 30");
        Assert.Equal(25, g._questVC.totaldough);
        Assert.InRange(g._questVC.total_mandoo_sellcount, 3, 5);
        // After btn_auto_Onoff, 20 more seconds add no sale and no dough use.
        run("call SetupVC btn_auto_Onoff");
        long sold = g._questVC.total_mandoo_sellcount;
        run("wait 20");
        Assert.Equal(sold, g._questVC.total_mandoo_sellcount);
        Assert.Equal(25, g._questVC.totaldough);
    }

    [Fact]
    public void dough_comes_back_over_time_from_stock_and_from_an_ad()
    {
        save("refill_dough", 3);
        // Five taps and 10.1 s leave 96 dough.
        game("tap dough", "tap dough", "tap dough", "tap dough", "tap dough", "wait 10.1");
        Assert.Equal(96, w.dough_now);
        // Refill_dough moves the 3 stored units into the dough, 96 + 3 = 99, and empties the
        // store.
        run("call UnityAdsHelper Refill_dough");
        Assert.Equal(99, w.dough_now);
        Assert.Equal(0, w.refill_dough);
        Assert.Equal("Dough refilled.", popup);
        // One more tap gives 98, and the dough ad fills it to 100 / 100 and starts the 60 s ad
        // delay.
        run("tap dough", "call UnityAdsHelper AD_dough_up");
        Assert.Equal("100 / 100", w.text_dough.text);
        Assert.Equal(1, g._questVC.ADdough_count);
        Assert.Equal(60, w.AD_delay);
    }

    [Fact]
    public void buying_an_ingredient_clears_its_low_stock_alarm()
    {
        // Ingredient 3 at zero stock, with product 3 developed, turns on the product alarm, the
        // ingredient warning and the order HUD alarm.
        save("mandoo_grade3", 1);
        save("source_count3", 0);
        game();
        Assert.True(g._mandoo_stats_sub.mandoo_alarm[3].activeSelf);
        Assert.True(g._source_stats.source_arr[3].warning.activeSelf && g._orderVC.source_alarm_hud.activeSelf);
        // buy_source10 costs 500 of the 1000 starting gold and takes the stock from 0 to 100,
        // which clears all three alarms.
        run("call OrderVC buy_source10 3");
        Assert.Equal(500, w.gold);
        Assert.Equal("100", g._orderVC.source_count[3].text);
        Assert.False(g._mandoo_stats_sub.mandoo_alarm[3].activeSelf);
        Assert.False(g._source_stats.source_arr[3].warning.activeSelf || g._orderVC.source_alarm_hud.activeSelf);
    }

    [Fact]
    public void upgrades_cost_gold_and_employees_cost_an_ad_every_sixty_seconds()
    {
        // Upgrade 2 costs all 1000 starting gold, raises the dough cap to 120 and shows the next
        // price as 4,000.
        game("call UpgradeVC btn_upgrade 2");
        Assert.Equal(0, w.gold);
        Assert.Equal("100 / 120", w.text_dough.text);
        Assert.Equal("4,000", g._upgradeVC.upgrade_arr[2].text_btn_price.text);
        run("call UpgradeVC btn_upgrade_produce");
        Assert.Equal(1, g._upgradeVC.upgrade_arr[0].level);
        Assert.Equal("Production Lv.1", g._upgradeVC.HUD_under_produceLevel.text);
        // Right after the production upgrade, the sales upgrade is refused with the 60 s notice.
        // It is granted once 60.1 s have passed.
        run("call UpgradeVC btn_upgrade_sell");
        Assert.Equal("Next ad in 60 s.", popup);
        Assert.Equal(0, g._upgradeVC.upgrade_arr[1].level);
        run("wait 60.1", "call UpgradeVC btn_upgrade_sell");
        Assert.Equal(1, g._upgradeVC.upgrade_arr[1].level);
        Assert.Equal("Sales employee leveled up!", popup);
    }

    [Fact]
    public void recipes_develop_a_product_and_sales_with_gold_raise_its_grade()
    {
        // Ten saved recipes let gradeUP 3 develop product 3 at grade 1 and add it to mandoolist.
        save("mandoo_recipe3", 10);
        save("mandoo_sellcount0", 10);
        game("call mandoo_stats gradeUP 3");
        Assert.Equal(1, g._mandoo_stats.mandoo_arr[3].grade);
        Assert.Equal("mandoo3 developed!", popup);
        Assert.Contains(3, w.mandoolist);
        // Product 0 with 10 sales goes from grade 1 to 2. This spends the 1000 starting gold,
        // resets its sales count and lights its second star.
        run("call mandoo_stats gradeUP 0");
        Assert.Equal(2, g._mandoo_stats.mandoo_arr[0].grade);
        Assert.Equal(0, g._mandoo_stats.mandoo_arr[0].sellcount);
        Assert.Equal(0, w.gold);
        Assert.Equal("mandoo0 reached grade 2!", popup);
        Assert.True(g._mandoo_stats_sub.mandoo_GradeStar_arr[0].star02.activeSelf);
    }

    [Fact]
    public void a_recipe_is_bought_with_gold_or_an_ad()
    {
        // gold_recipe_up takes 500000 of the 600000 gold, leaving 100000, and finds 3 to 6
        // recipes.
        save("gold", 600000);
        game("call UnityAdsHelper gold_recipe_up");
        Assert.Equal(100000, w.gold);
        Assert.InRange(recipes, 3, 6);
        Assert.StartsWith("Recipes found", popup);
        int before = recipes;
        // The ad version finds 6 to 12 recipes and starts the 60 s ad delay.
        run("call UnityAdsHelper AD_recipe_up");
        Assert.InRange(recipes - before, 6, 12);
        Assert.Equal(60, w.AD_delay);
    }

    [Fact]
    public void a_move_sets_its_bonuses()
    {
        // Spot 2 gives produce and sell bonuses of 0.02 and a develop bonus of 10. Spot 3 gives a
        // price factor of 1.03. Spot 1 gives develop 8, price 1.01 and no produce bonus. All three
        // moves count in Move_count.
        game("call move btn_move 2");
        Assert.Equal("The stand has moved.", popup);
        Assert.Equal((0.02f, 0.02f, 10), (g._move.produce_rate_moveUp, g._move.sell_rate_moveUp, g._move.develop_moveUp));
        Assert.Equal("Open here", g._move.move_btn_text[2].text);
        Assert.Same(w.btn_frame_arr[2], g._move.move_btn[2].GetComponent<UnityEngine.UI.Image>().sprite);
        run("call move btn_move 3");
        Assert.Equal(1.03f, g._move.price_moveUp);
        run("call move btn_move 1");
        Assert.Equal((8, 1.01f, 0f), (g._move.develop_moveUp, g._move.price_moveUp, g._move.produce_rate_moveUp));
        Assert.Equal(3, g._questVC.Move_count);
    }

    [Fact]
    public void a_quest_shows_progress_raises_its_alarm_and_pays_once()
    {
        // One move shows quest 7 at progress 1. Completing it then pays nothing, so gold stays at
        // 1000.
        game("call move btn_move 1");
        Assert.Equal("1", g._questVC.Quest_arr[7].effect.text);
        run("call QuestVC btn_quest_complete 7", "call move btn_move 2", "call move btn_move 3");
        Assert.Equal(1000, w.gold);
        Assert.True(g._questVC.Quest_arr[7].alarm.activeSelf && g._questVC.quest_alarm.activeSelf);
        // After three moves the alarm is on. Two completion calls pay 50000 only once: 1000 +
        // 50000 = 51000, and total gold counts just the 50000.
        run("call QuestVC btn_quest_complete 7", "call QuestVC btn_quest_complete 7");
        Assert.Equal(51000, w.gold);
        Assert.Equal(50000, w.totalgold);
        Assert.True(g._questVC.Quest_arr[7].complete.activeSelf);
        Assert.False(g._questVC.Quest_arr[7].alarm.activeSelf);
    }

    [Fact]
    public void a_contract_is_paid_for_counts_down_and_pays_once_done()
    {
        // Starting contract 0 costs 100 gold. Calling it again after 30.1 s shows 30 s left and
        // charges nothing.
        game("call SubworkVC btn_subwork 0");
        Assert.Equal(900, w.gold);
        run("wait 30.1", "call SubworkVC btn_subwork 0");
        Assert.Equal("00:00:30", g._subworkVC.sub_work_arr[0].text_time.text);
        Assert.Equal(900, w.gold);
        // After 31 s more it reaches state 2 with its alarm on. Collecting pays 1000 (900 + 1000 =
        // 1900), counts one contract and returns it to state 0.
        run("wait 31");
        Assert.Equal(2, g._subworkVC.sub_work_arr[0].state);
        Assert.True(g._subworkVC.subwork_alarm.activeSelf);
        run("call SubworkVC btn_subwork 0");
        Assert.Equal(1900, w.gold);
        Assert.Equal("contract0 done  1,000 gold", popup.Replace("\n", " "));
        Assert.Equal(1, g._questVC.subwork_count);
        Assert.Equal(0, g._subworkVC.sub_work_arr[0].state);
    }

    [Fact]
    public void a_recipe_contract_names_the_product_its_recipes_complete()
    {
        // Product 2 is one recipe short of 30, and products 3 to 41 have 30 each. Finishing
        // contract 3 gives product 2 its last recipe and leaves unactive_mandoo_num empty.
        for (int i = 2; i < 42; i++) save("mandoo_recipe" + i, i == 2 ? 29 : 30);
        save("subwork_state3", 2);
        game("call SubworkVC btn_subwork 3");
        Assert.Equal("contract3 done  mandoo2 recipes +1", popup.Replace("\n", " "));
        Assert.Equal(30, g._mandoo_stats.mandoo_arr[2].recipe);
        Assert.Empty(g._mandoo_stats.unactive_mandoo_num);
    }

    [Fact]
    public void the_vip_invitation_times_out_and_the_event_pays_by_score()
    {
        // The invitation window closes by itself within 11 s once its timer is started.
        game("call world_stats ui_enter 11", "call EventVC Random_character", "call EventVC Start_timeCoroutine", "wait 11");
        Assert.False(w.ui_arr[11].activeSelf);
        run("call world_stats ui_enter 11", "call EventVC MainEvent_enter");
        Assert.True(w.ui_arr[12].activeSelf);
        run("call EventVC start_event00", "wait 0.5", "call EventVC start_event00", "call EventVC start_event01", "wait 2", "call EventVC start_event01");
        Assert.False(g._eventVC.Result.activeSelf);
        run("call EventVC start_event02_0 0", "call EventVC start_event02_0 1", "call EventVC start_event02_0 0",
            "call EventVC start_event02_0 1", "call EventVC start_event02_0 0");
        Assert.True(g._eventVC.Result.activeSelf && g._eventVC.btn_reward.activeSelf);
        // After the three mini-games end in a result with a reward button, Reward adds one of five
        // fixed amounts to the 1000 starting gold, counts one VIP visit and closes window 12.
        run("call EventVC Reward");
        Assert.Contains(w.gold - 1000, new long[] { 25000, 10000, 3000, 1000, 500 });
        Assert.StartsWith("VIP reward", popup);
        Assert.Equal(1, g._questVC.VIP_count);
        Assert.False(w.ui_arr[12].activeSelf);
    }

    [Fact]
    public void the_boost_icon_doubles_prices_for_the_fever()
    {
        game();
        // Product 0 normally sells for 10. The boosted sale adds 20 (1020), and after 30.1 s the
        // next one adds only 10 (1030).
        w.icon_bust.SetActive(true);
        run("call world_stats btn_bust");
        Assert.False(w.icon_bust.activeSelf);
        Assert.Equal(1, g._questVC.Fever_count);
        batch();
        w.field_num[0].mandoo_num = 0;
        w.field_num[1].mandoo_num = 0;
        run("tap spot0");
        Assert.Equal(1020, w.gold);
        run("wait 30.1", "tap spot1");
        Assert.Equal(1030, w.gold);
    }

    [Fact]
    public void ads_pay_gold_and_the_top_grade()
    {
        // AD_gold_up pays 112300 here on top of the saved 6000 gold.
        save("mandoo_grade0", 6);
        save("mandoo_sellcount0", 60);
        save("gold", 6000);
        game("call UnityAdsHelper AD_gold_up");
        Assert.Equal(6000 + 112300, w.gold);
        Assert.Equal("Ad reward gold received.", popup);
        // gradeUP 0 from grade 6 with 60 sales then costs 6000 of the 118300 gold, leaving 112300
        // and reaching grade 7.
        run("wait 60.1", "call mandoo_stats gradeUP 0");
        Assert.Equal(112300, w.gold);
        Assert.Equal(7, g._mandoo_stats.mandoo_arr[0].grade);
        Assert.Equal("mandoo0 reached grade 7!", popup);
    }

    [Fact]
    public void settings_switch_sounds_and_auto_show_totals_and_help()
    {
        // Turning music and effects off sets both volumes to 0 and saves both flags as "1". One
        // tap shows a dough total of 1.
        game("call SetupVC btn_BGM_Onoff", "call SetupVC btn_effect_Onoff", "tap dough");
        Assert.Equal(0f, g._setupVC.BGM_object.GetComponent<AudioSource>().volume);
        Assert.Equal(0f, g._setupVC.effect_sound_object[0].GetComponent<AudioSource>().volume);
        Assert.True(g._setupVC.btn_BGMsound[1].activeSelf && !g._setupVC.btn_BGMsound[0].activeSelf);
        Assert.Equal(("1", "1"), (PlayerPrefs.GetString("Playersound"), PlayerPrefs.GetString("Effect_sound_onoff")));
        Assert.Equal("1", g._setupVC.text_totaldough.text);
        run("call SetupVC btn_auto_Onoff");
        Assert.Equal(0f, g._setupVC.pause_Auto);
        // The help button flips between the two tabs, and window 5 ends up inactive.
        run("call world_stats ui_enter 5", "call SetupVC btn_help_tab");
        Assert.True(g._setupVC.help_tab[1].activeSelf);
        run("call SetupVC btn_help_tab");
        Assert.True(g._setupVC.help_tab[0].activeSelf && !g._setupVC.help_tab[1].activeSelf);
        Assert.False(w.ui_arr[5].activeSelf);
    }

    [Fact]
    public void the_leaderboard_shows_total_gold_and_quests_report_achievements()
    {
        // The ranking logs the saved total gold 4321 under the leaderboard id. Completing quest 2
        // reports its achievement at 100% and leaves upgrade 0 at level 1.
        save("totalgold", 4321);
        save("mandoo_sellcount42", 10);
        game("call GPGSscript btn_ShowRank", "call QuestVC btn_quest_complete 2", "call GPGSscript ShowAchievementUI");
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: 4321", output.ToString());
        Assert.Contains("YOUR_ACHIEVEMENT_ID_QUEST_2 100%", output.ToString());
        Assert.Equal(1, g._upgradeVC.upgrade_arr[0].level);
    }

    [Fact]
    public void steam_and_passers_by_come_from_the_pool_and_go_back()
    {
        // After 30 s there are two or three copies each of the steam effect, the head and the
        // shadow, all with a non-zero z position.
        game("wait 30");
        foreach (string name in new[] { "effect_steam1(Clone)", "minimee_head_object(Clone)", "minimee_shadow(Clone)" })
        {
            GameObject[] copies = Engine.scene.Where(o => o.name == name).ToArray();
            Assert.InRange(copies.Length, 2, 3);
            Assert.All(copies, o => Assert.NotEqual(0f, o.transform.position.z));
        }
    }

    [Fact]
    public void quit_saves_the_game_and_time_and_the_next_start_refills_dough()
    {
        // buy_source10 adds 100 units of ingredient 0 for 500 gold. quit stores the last play time
        // within 5 s of now.
        game("tap dough", "call OrderVC buy_source10 0", "quit");
        long last = long.Parse(PlayerPrefs.GetString("Last_playtime_FD"));
        Assert.InRange((DateTime.Now - new DateTime(2017, 1, 1)).TotalSeconds - last, 0, 5);
        // Moving the saved time 200 s back makes the next start keep gold 500, dough 99 and stock
        // 200, with a refill store of 20 and a dough total of 1.
        save("Last_playtime_FD", last - 200);
        game();
        Assert.Equal(500, w.gold);
        Assert.Equal(99, w.dough_now);
        Assert.Equal(200, g._source_stats.source_arr[0].count);
        Assert.Equal(20, w.refill_dough);
        Assert.Equal(1, g._questVC.totaldough);
    }
}
