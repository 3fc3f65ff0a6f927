/*
 * These tests check the title scene: opening from saved settings, choosing the language, the two
 * popups, the store link and the start button. Each test opens the title with Player.open and
 * presses buttons by calling start's methods as commands. PlayerPrefs are cleared only once, in
 * the constructor, so a choice made in one test still applies when that test reopens the title.
 */
using UnityEngine;
using Xunit;

public class TitleTests : Play
{
    /// <summary>
    /// The live start object is looked up on every access because each Player.open reloads the
    /// scene. The lookup returns null once the game scene has replaced the title.
    /// </summary>
    static start title { get { return (start)Object.FindObjectOfType(typeof(start)); } }

    [Fact]
    public void opens_with_saved_settings_and_asks_the_language_on_first_play_only()
    {
        // With Playersound saved as 1, the title's own AudioSource opens at volume 0 and
        // sound_object's at 1.
        save("Playersound", 1);
        Player.open("title");
        Assert.True(title.pop_lang_selet.activeSelf);
        Assert.Equal(0f, title.GetComponent<AudioSource>().volume);
        Assert.Equal(1f, title.sound_object.GetComponent<AudioSource>().volume);
        run("call start btn_Language 0");
        Player.open("title");
        Assert.False(title.pop_lang_selet.activeSelf);
    }

    [Fact]
    public void the_chosen_language_is_marked_saved_and_used_in_the_game()
    {
        Player.open("title");
        run("call start btn_Language 1");
        // The chosen button shows sprite 1, and the other button keeps sprite 0.
        Assert.Same(title.btn_sprite[1], title.btn_lang[1].GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.Same(title.btn_sprite[0], title.btn_lang[0].GetComponent<UnityEngine.UI.Image>().sprite);
        run("call start btn_start");
        Assert.Equal("Upgrade", g._upgradeVC.upgrade_arr[2].btn_text_title.text);
        Player.open("title");
        run("call start btn_Language 0", "call start btn_start");
        // Language 0 gives the Korean button text where language 1 gave English.
        Assert.Equal("업그레이드", g._upgradeVC.upgrade_arr[2].btn_text_title.text);
    }

    [Fact]
    public void language_and_other_games_popups_open_and_close()
    {
        Player.open("title");
        run("call start btn_pop_lang_unactive", "call start btn_pop_othergames_active");
        Assert.False(title.pop_lang_selet.activeSelf);
        Assert.True(title.pop_other_games.activeSelf);
        run("call start btn_pop_othergames_unactive", "call start btn_pop_lang_active");
        Assert.False(title.pop_other_games.activeSelf);
        Assert.True(title.pop_lang_selet.activeSelf);
    }

    [Fact]
    public void store_link_opens_the_store_page()
    {
        Player.open("title");
        run("call start btn_storelink 1");
        // Link 1 writes no open line to the captured output, while link 0 writes one.
        Assert.DoesNotContain("open ", output.ToString());
        run("call start btn_storelink 0");
        Assert.Contains("open https://", output.ToString());
    }

    [Fact]
    public void start_loads_the_game_scene_with_a_new_game()
    {
        Player.open("title");
        run("call start btn_start");
        Assert.Null(title);
        Assert.Equal("1,000", w.text_gold.text);
        Assert.Equal("100 / 100", w.text_dough.text);
        // A new game starts with 1,000 gold, full dough, and only product 0 listed.
        Assert.Equal(new[] { 0 }, w.mandoolist);
    }
}
