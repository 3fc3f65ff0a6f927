/*
 * Applies the selected mode stored in h.script._world.move_stats. check_move highlights that
 * mode's button, relabels the buttons, swaps the background and then sets the mode's bonus values.
 * develop_moveUp feeds the recipe chance in mandoo_stats.recipe_get_basic, where a smaller value
 * gives a higher chance.
 */
using GooglePlayGames;
using System;
using UnityEngine;
using UnityEngine.UI;

public class move : MonoBehaviour
{
    public float produce_rate_moveUp;
    public float sell_rate_moveUp;
    public float price_moveUp;
    public int develop_moveUp;
    public GameObject[] move_btn;
    public Text[] move_btn_text;
    public GameObject Background;
    public Sprite[] Back_sprite;

    public void effect_move()
    {
        // Mode 1 sets develop to 8, so 5 of 8 recipe draws pass, and a 1.01 price factor; mode 0
        // sets develop to 9; modes 2 and 3 set it to 10. Mode 2 adds 0.02 to both rates, and mode
        // 3 applies a 1.03 price factor. Any other value leaves the bonuses unchanged.
        switch (h.script._world.move_stats)
        {
            case 0: //판매
                effect_move_sub(9,0f,0f,1.0f);
                break;
            case 1: //개발
                effect_move_sub(8, 0f, 0f, 1.01f);
                break;
            case 2: //생산
                effect_move_sub(10, 0.02f, 0.02f, 1.0f);
                break;
            case 3: //홍보
                effect_move_sub(10, 0f, 0f,1.03f);
                break;
        }
    }

    public void effect_move_sub(int develop, float produce_effect, float sell_effect, float price_effect)
    {
        develop_moveUp = develop;
        produce_rate_moveUp = produce_effect;
        sell_rate_moveUp = sell_effect;
        price_moveUp = price_effect;
    }

    public void btn_move(int a)
    {
        // Choosing the current mode only shows popup 1; a new mode is stored, counted for quests
        // and announced with popup 2.
        if (a.Equals(h.script._world.move_stats))
        {   
            h.script._world.system_POP(1);
            
        }
        else
        {
            h.script._world.move_stats = a;
            h.script._world.system_POP(2); 
            h.script._questVC.Move_count++;
            h.script._questVC.check_Quest();
        }
        check_move();
    }
    public void check_move()
    {
        for (int i = 0; i < move_btn.Length; i++)
        {
            move_btn[i].GetComponent<Image>().sprite = h.script._world.btn_frame_arr[1];
        }

        move_btn[h.script._world.move_stats].GetComponent<Image>().sprite = h.script._world.btn_frame_arr[2];
        for (int j = 0; j < move_btn_text.Length; j++)
        {
            move_btn_text[j].text = h.script._world.lang.getString("UI_menu0");
        }
        move_btn_text[h.script._world.move_stats].text = h.script._world.lang.getString("UI_move");
        // Back_sprite needs an entry for every mode index.
        Background.GetComponent<Image>().sprite = Back_sprite[h.script._world.move_stats];

        // The bonus values are set last, so they match the mode just shown.
        effect_move();
    }
}
