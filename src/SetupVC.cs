/*
 * Runs the settings screen: it toggles music, effect sound and auto mode, shows lifetime totals
 * and pages through help. Each toggle flips a 0/1 flag and calls check_setup. check_setup redraws
 * the buttons, applies volumes and stores the sound flags in PlayerPrefs. A flag of 0 means on and
 * gives volume 1; 1 means off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetupVC : MonoBehaviour
{
    /// <summary>
    /// Holds 0 or 1. check_setup uses it as an index into btn_Auto and derives pause_Auto from it.
    /// Unlike the sound flags, it is not written to PlayerPrefs here.
    /// </summary>
    public int Auto_onoff = 0;

    public Text text_totaldough;
    public Text text_totalmandoo;
    public Text text_totalgold;
    public Text text_ADreward_gold;
    public Text text_refill_dough;

    public GameObject[] HUD_under_auto;

    public GameObject[] btn_BGMsound;
    public GameObject[] btn_Efeectsound;
    public GameObject[] btn_Auto;

    public GameObject BGM_object;
    public GameObject[] effect_sound_object;

    /// <summary>
    /// Set to 1 while auto mode is off and 0 while it is on; check_setup recomputes it.
    /// </summary>
    [HideInInspector]
    public float pause_Auto = 1;

    public GameObject[] help_tab;
    public int tmp_help_tab;

    public void check_total_history()
    {
        text_totaldough.text = Currency.currency(h.script._questVC.totaldough);
        text_totalmandoo.text = Currency.currency(h.script._questVC.total_mandoo_sellcount);
        text_totalgold.text = Currency.currency(h.script._world.totalgold);


    }

    public void btn_BGM_Onoff()
    {
        if (singletone.Instance.BGM_onoff.Equals(0))
        {
            singletone.Instance.BGM_onoff = 1;
            
        }
        else
        {
            singletone.Instance.BGM_onoff = 0;
            
        }

        check_setup();
    }

    public void btn_effect_Onoff()
    {
        if (singletone.Instance.effect_sound_onoff.Equals(0))
        {
            singletone.Instance.effect_sound_onoff = 1;
            
        }
        else
        {
            singletone.Instance.effect_sound_onoff = 0;
            
        }

        check_setup();
    }

    public void btn_auto_Onoff()
    {
        if (Auto_onoff.Equals(0))
        {
            Auto_onoff = 1;
        }
        else
        {
            Auto_onoff = 0;
        }

        check_setup();
    }

    /// <summary>
    /// btn_Efeectsound and btn_Auto are looped over using btn_BGMsound's length, so all three
    /// arrays need at least that many entries. Each flag must be 0 or 1 to index them.
    /// </summary>
    public void check_setup() //BGM 체크
    {
        for (int i = 0; i < btn_BGMsound.Length; i++)
        {
            btn_BGMsound[i].SetActive(false);
            btn_Efeectsound[i].SetActive(false);
            btn_Auto[i].SetActive(false);
        }

        btn_BGMsound[singletone.Instance.BGM_onoff].SetActive(true);
        btn_Efeectsound[singletone.Instance.effect_sound_onoff].SetActive(true);
        btn_Auto[Auto_onoff].SetActive(true);
        
        if (singletone.Instance.BGM_onoff.Equals(0))
        {
            BGM_object.GetComponent<AudioSource>().volume= 1;
            
        }
        else
        {
            BGM_object.GetComponent<AudioSource>().volume = 0;
            
           
        }


        if (singletone.Instance.effect_sound_onoff.Equals(0))
        {
            for (int i=0; i<effect_sound_object.Length; i++)
            {
                effect_sound_object[i].GetComponent<AudioSource>().volume = 1;
            }
        }
        else
        {
            for (int i = 0; i < effect_sound_object.Length; i++)
            {
                effect_sound_object[i].GetComponent<AudioSource>().volume = 0;
            }

        }

        if (Auto_onoff.Equals(0))
        {
            pause_Auto = 1;
        }
        else
        {
            pause_Auto = 0;
        }

        // Only the two sound flags are stored, as strings, which matches how start.Start parses
        // them.
        PlayerPrefs.SetString("Playersound", singletone.Instance.BGM_onoff.ToString());
        PlayerPrefs.SetString("Effect_sound_onoff", singletone.Instance.effect_sound_onoff.ToString());

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Help has two pages. The first tap moves to page two; the second resets to page one for next
    /// time and closes the screen through ui_exit.
    /// </summary>
    public void btn_help_tab()
    {
        if(tmp_help_tab.Equals(0))
        {
            help_tab[0].SetActive(false);
            help_tab[1].SetActive(true);
            tmp_help_tab ++;
        }else if(tmp_help_tab.Equals(1))
        {
            help_tab[0].SetActive(true);
            help_tab[1].SetActive(false);
            tmp_help_tab = 0;
            h.script._world.ui_exit();
        }
    }
}
