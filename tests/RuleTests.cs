/*
 * Each test seeds saved settings with save, starts a new game through the title with game, drives
 * it by commands, and then checks the popup text and the game state. Play's constructor clears
 * PlayerPrefs and fixes the random seed and the ad result before every test. Seeded values must
 * therefore be saved before game, so that the game scene loads them when it starts.
 */
using UnityEngine.Advertisements;
using Xunit;

public class RuleTests : Play
{
    [Fact]
    public void short_of_gold_nothing_is_bought_or_changed()
    {
        save("gold", 400);
        save("mandoo_sellcount0", 10);
        game("call OrderVC buy_source10 0");
        Assert.Equal("Not enough gold.", popup);
        // Each of these four calls is also refused for lack of gold. The popup still shows the
        // same message afterwards, and none of the checked values move from their starting state.
        run("call UpgradeVC btn_upgrade 2", "call SubworkVC btn_subwork 4", "call UnityAdsHelper gold_recipe_up", "call mandoo_stats gradeUP 0");
        Assert.Equal(400, w.gold);
        Assert.Equal(100, g._source_stats.source_arr[0].count);
        Assert.Equal(0, g._upgradeVC.upgrade_arr[2].level);
        Assert.Equal(0, g._subworkVC.sub_work_arr[4].state);
        Assert.Equal(0, recipes);
        Assert.Equal(1, g._mandoo_stats.mandoo_arr[0].grade);
        Assert.Equal("Not enough gold.", popup);
    }

    [Fact]
    public void a_skipped_ad_pays_nothing_and_a_paid_one_holds_the_next_for_sixty_seconds()
    {
        Advertisement.result = ShowResult.Skipped;
        // After the skipped ad, the produce upgrade also leaves level 0 and the gold at the
        // starting 1000.
        game("call UnityAdsHelper AD_gold_up", "call UpgradeVC btn_upgrade_produce");
        Assert.Equal(1000, w.gold);
        Assert.Equal(0, g._upgradeVC.upgrade_arr[0].level);
        // A refused or skipped ad starts no wait.
        Assert.Equal(0, w.AD_delay);
        Advertisement.result = ShowResult.Finished;
        // Thirty seconds after the paid gold ad, both the recipe ad and a second gold ad are
        // refused. The popup keeps the last refusal, and the gold reflects the one paid ad only.
        run("call UnityAdsHelper AD_gold_up", "wait 30", "call UnityAdsHelper AD_recipe_up", "call UnityAdsHelper AD_gold_up");
        Assert.Equal("Next ad in 30 s.", popup);
        Assert.Equal(113300, w.gold);
        Assert.Equal(0, recipes);
    }

    [Fact]
    public void with_every_recipe_found_a_draw_finds_none()
    {
        // Every recipe index from 1 to 41 is saved as 30. The gold of 600000 is still unchanged
        // after the draw, so the refusal took no payment.
        for (int i = 1; i < 42; i++) save("mandoo_recipe" + i, 30);
        save("gold", 600000);
        game("call UnityAdsHelper gold_recipe_up");
        Assert.Equal("Every recipe is found.", popup);
        Assert.Equal(600000, w.gold);
        run("call UnityAdsHelper AD_recipe_up");
        Assert.Equal("No recipe is left to find.", popup);
        Assert.Equal(0, w.AD_delay);
    }

    [Fact]
    public void a_grade_up_needs_the_sales_and_a_new_product_the_recipes()
    {
        // Product 3 gets only 9 recipes, and product 0 starts with no sales. The tuple check shows
        // that neither grade moves and the gold stays at 1000.
        save("mandoo_recipe3", 9);
        game("call mandoo_stats gradeUP 0");
        Assert.Equal("More sales are needed.", popup);
        run("call mandoo_stats gradeUP 3");
        Assert.Equal("More recipes are needed.", popup);
        Assert.Equal((1, 0, 1000L), (g._mandoo_stats.mandoo_arr[0].grade, g._mandoo_stats.mandoo_arr[3].grade, w.gold));
    }

    [Fact]
    public void dough_is_not_refilled_when_full_or_out_of_stock()
    {
        game("call UnityAdsHelper Refill_dough");
        Assert.Equal("The dough is full.", popup);
        run("call UnityAdsHelper AD_dough_up");
        Assert.Equal("The dough is full.", popup);
        Assert.Equal(0, w.AD_delay);
        // One tap uses one unit from the full 100, leaving 99. The refill then stops on stock
        // rather than on fullness.
        run("tap dough", "call UnityAdsHelper Refill_dough");
        Assert.Equal("No dough in stock.", popup);
        Assert.Equal(99, w.dough_now);
    }

    [Fact]
    public void choosing_the_current_move_changes_nothing()
    {
        game("call move btn_move 0");
        Assert.Equal("You already sell here.", popup);
        Assert.Equal((0, 0, 9), (w.move_stats, g._questVC.Move_count, g._move.develop_moveUp));
    }

    [Fact]
    public void a_product_short_of_an_ingredient_is_left_out_and_nothing_is_taken_for_it()
    {
        // Product 4 is unlocked with grade 1, but ingredient 4 is at 0. After the 25-tap batch, no
        // spot holds product 4, and ingredient 5 keeps its 100.
        save("mandoo_grade4", 1);
        save("source_count4", 0);
        game();
        batch();
        Assert.DoesNotContain(w.field_num, f => f.mandoo_num == 4);
        Assert.Equal((0, 100), (g._source_stats.source_arr[4].count, g._source_stats.source_arr[5].count));
    }

    [Fact]
    public void the_price_is_the_grade_price_times_the_move_and_upgrade_rounded_down()
    {
        save("mandoo_grade0", 2);
        save("upgrade_level5", 1);
        save("move_stats", 3);
        game();
        batch();
        // Overwriting the products on spots 0 and 1 after the batch fixes what each tap sells.
        // Each gold change is then a single sale at the grade-2, move-3, upgrade-level-1 price.
        w.field_num[0].mandoo_num = 0;
        w.field_num[1].mandoo_num = 42;
        run("tap spot0");
        Assert.Equal(1000 + 22, w.gold);
        run("tap spot1");
        Assert.Equal(1000 + 22 + 1133, w.gold);
    }
}
