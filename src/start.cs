/*
 * Runs the title scene. It caps the frame rate, loads saved language and sound settings from
 * PlayerPrefs into singletone, opens the language choice on first play and loads the game scene
 * when the player starts. Popups play short menu sounds through one shared AudioSource when they
 * open and close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class start : MonoBehaviour {

    public GameObject pop_loading;
    public GameObject pop_lang_selet;
    public GameObject pop_other_games;
    public GameObject[] btn_lang;
    public GameObject sound_object;
    public Sprite[] btn_sprite;

    public AudioClip[] sound_menu_intro;
    void Awake()
    {
        Application.targetFrameRate = 60;
    }
    public void btn_start()
    {
        pop_loading.SetActive(true);
        SceneManager.LoadScene("mandoo");
    }




    void Start () {
        // Settings are stored as strings and parsed with int.Parse, defaulting to "0". The sound
        // flags use 0 for on, as check_intro_sound assumes.
        singletone.Instance.lang_num = int.Parse(PlayerPrefs.GetString("lang_num", "0"));
        singletone.Instance.first_time = int.Parse(PlayerPrefs.GetString("Playerfirstplay", "0"));

        singletone.Instance.BGM_onoff = int.Parse(PlayerPrefs.GetString("Playersound", "0"));
        singletone.Instance.effect_sound_onoff = int.Parse(PlayerPrefs.GetString("Effect_sound_onoff", "0"));

        check_lang();
        check_intro_sound();

        // btn_Language saves Playerfirstplay as 1, so the language popup opens only until a
        // language is chosen.
        if (singletone.Instance.first_time.Equals(0))
        {
            pop_lang_selet.SetActive(true);
        }
    }

    /// <summary>
    /// sound_menu_intro[0] plays when a popup opens and sound_menu_intro[1] when it closes.
    /// </summary>
    public void btn_pop_lang_active()
    {
        sound_object.GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[0], 1f);
        pop_lang_selet.SetActive(true);
    }
    public void btn_pop_lang_unactive()
    {
        sound_object.GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[1], 1f);
        pop_lang_selet.SetActive(false);
    }

    public void btn_pop_othergames_active()
    {
        sound_object.GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[0], 1f);
        pop_other_games.SetActive(true);
    }
    public void btn_pop_othergames_unactive()
    {
        sound_object.GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[1], 1f);
        pop_other_games.SetActive(false);
    }

    /// <summary>
    /// Applies and highlights language a and saves it together with the first-play flag. It then
    /// closes the popup through btn_pop_lang_unactive, which plays the closing sound a second time.
    /// </summary>
    public void btn_Language(int a)
    {
        singletone.Instance.lang_num = a;
        check_lang();

        sound_object.GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[1], 1f);

        PlayerPrefs.SetString("lang_num", singletone.Instance.lang_num.ToString());
        PlayerPrefs.SetString("Playerfirstplay", "1");
        PlayerPrefs.Save();

        btn_pop_lang_unactive();
    }
    /// <summary>
    /// Every language button gets sprite 0 and the chosen one gets sprite 1; lang_num must be a
    /// valid index into btn_lang.
    /// </summary>
    public void check_lang()
    {
        for (int i = 0; i < btn_lang.Length; i++)
        {
            btn_lang[i].GetComponent<Image>().sprite = btn_sprite[0];
        }

        btn_lang[singletone.Instance.lang_num].GetComponent<Image>().sprite = btn_sprite[1];
    }

    /// <summary>
    /// This only mutes: a flag of 1 sets the volume to 0, and a flag of 0 leaves the volume as set
    /// in the scene.
    /// </summary>
    public void check_intro_sound()
    {
        if(singletone.Instance.BGM_onoff.Equals(1))
        {
            GetComponent<AudioSource>().volume = 0f;
        }

        if (singletone.Instance.effect_sound_onoff.Equals(1))
        {
            sound_object.GetComponent<AudioSource>().volume = 0f;
        }

    }
    public void btn_storelink(int a)
    {
        switch(a)
        {
            case 0:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.jalleno.wastepaper");

                break;
            case 1:

                break;

        }


    }
}
