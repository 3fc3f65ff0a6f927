// The two scenes as the editor would have set them up: the objects and components the scripts
// reference with their inspector values, and a blank named placeholder, named by its path, for
// every UI and art reference left empty. Engine scenes are not written; art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds each scene in code: build is the scene builder Player.open hands to the engine, and its
/// helpers create the objects, set the values the scripts read and fill every reference still empty
/// with a named blank.
/// </summary>
public static class Scenes
{
    // The sizes of the arrays the scripts index.
    static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
    {
        ["btn_lang"] = 2, ["btn_sprite"] = 2, ["sound_menu_intro"] = 2, ["font_arr"] = 2, ["btn_frame_arr"] = 4,
        ["position_arr"] = 14, ["ui_arr"] = 13, ["effect_sound"] = 5, ["move_btn"] = 4, ["move_btn_text"] = 4,
        ["Back_sprite"] = 4, ["source_price"] = 6, ["source_count"] = 6, ["text_button_title"] = 6,
        ["source_alarm_int"] = 42, ["gradeUPbutton_text_arr"] = 42, ["mandootext_arr"] = 42,
        ["mandoo_GradeStar_arr"] = 42, ["mandoo_grade_gage_arr"] = 42, ["mandoo_thumbnail"] = 42,
        ["mandoo_alarm"] = 42, ["tmp_recipe"] = 4, ["tmp_recipe_getnum"] = 4, ["truck_IMG_arr"] = 5,
        ["btn_BGMsound"] = 2, ["btn_Efeectsound"] = 2, ["btn_Auto"] = 2, ["HUD_under_auto"] = 2, ["help_tab"] = 2,
        ["button_sprite"] = 3, ["vip_character"] = 3, ["Result_cha_arr"] = 3, ["Sprite_Result"] = 5,
        ["sprite_img"] = 10, ["event02_boolsource"] = 5, ["event02_imgsource"] = 5, ["Dot"] = 5, ["Dot_check"] = 2,
        ["minimeehead_list"] = 18, ["minimeebody_list"] = 18, ["minimeeleg_list"] = 15, ["minimeeemo_list"] = 4,
    };

    /// <summary>
    /// Any name but "mandoo" builds the title scene. The components are copied to a list before
    /// filling, because fill creates new objects while it runs; the silent changes call then
    /// records the scene as built as the baseline.
    /// </summary>
    public static void build(string scene)
    {
        if (scene == "mandoo") mandoo();
        else title();
        foreach (MonoBehaviour b in Engine.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) fill(b, "");
        Player.changes(false);
    }

    /// <summary>
    /// The title needs only the start script, an AudioSource on its object and a separate object
    /// with an AudioSource for sound_object.
    /// </summary>
    static void title()
    {
        start s = add<start>("start");
        s.gameObject.AddComponent<AudioSource>();
        s.sound_object = sound("sound_object");
    }

    /// <summary>
    /// Script objects come first, then the links between them, then the values: later lines reach
    /// the other scripts through g's fields, which can only be found once every script object
    /// exists.
    /// </summary>
    static void mandoo()
    {
        GameScripts g = add<GameScripts>("GameScripts");
        world_stats w = add<world_stats>("world_stats");
        click c = add<click>("dough");
        // click_collider points at this collider below, and world_stats.Update sends its simulated
        // mouse presses to this object.
        c.gameObject.AddComponent<Collider2D>();
        // One object per script type, named after the type, so Player.call can reach each one by
        // object name or by type name.
        foreach (Type t in new[] { typeof(move), typeof(source_stats), typeof(OrderVC), typeof(mandoo_stats), typeof(mandoo_stats_sub),
            typeof(UpgradeVC), typeof(EventVC), typeof(QuestVC), typeof(SetupVC), typeof(SubworkVC), typeof(UnityAdsHelper),
            typeof(GPGSscript), typeof(ObjectPoolManager), typeof(CoroutineScripts) })
            new GameObject(t.Name).AddComponent(t);
        // Each public field of GameScripts gets the scene's object of its field type;
        // FindObjectOfType gives null where none exists, so this line must follow the creation
        // loop.
        foreach (FieldInfo f in typeof(GameScripts).GetFields()) f.SetValue(g, Object.FindObjectOfType(f.FieldType));

        // keep leaves these values in place when nothing is saved, so a new game starts with 1000
        // gold, level 1, 100 dough, 50 satisfaction per level and 30-second fevers.
        w.gold = 1000;
        w.level = 1;
        w.dough_now = 100;
        w.manjok_max = 50;
        w.fever_time = 30;
        w.click_collider = c.GetComponent<Collider2D>();
        w.icon_vip = new GameObject("icon_vip").AddComponent<Image>();
        w.icon_vip.gameObject.SetActive(false);
        // Fourteen spots, matching the 14 entries of position_arr in sizes; each stays hidden
        // until a product fills it, and field_num[i] points at spot i so sell_mandoo can hide it
        // again.
        w.field_num = new world_stats.field[14];
        for (int i = 0; i < 14; i++)
        {
            click_field spot = add<click_field>("spot" + i);
            spot.spot_num = i;
            spot.gameObject.AddComponent<Collider2D>();
            spot.gameObject.SetActive(false);
            w.field_num[i] = new world_stats.field { click_object = spot.gameObject };
        }
        c.hand_object = new GameObject("hand");
        c.hand_object.AddComponent<Animator>();
        // effect_sound_play plays through element 0 of effect_sound_object, so that element needs
        // an AudioSource.
        g._setupVC.BGM_object = sound("BGM_object");
        g._setupVC.effect_sound_object = new[] { sound("effect_sound_object") };
        g._eventVC.gameObject.AddComponent<AudioSource>();

        // 44 products: product 0 is developed and needs no ingredient; 42 and 43 only sell.
        mandoo_stats ms = g._mandoo_stats;
        // Grade 7 comes from the top grade ad; its sales target is out of reach.
        ms.maxcount = new[] { 0, 10, 20, 30, 40, 50, 60, 1000000 };
        ms.maxrecipe = new[] { 10, 20, 30 };
        // 44 products but only 42 recipes, so products 42 and 43 have no ingredient recipe.
        ms.mandoo_arr = new mandoo_stats.mandooes[44];
        g._mandoo_stats_sub.mandoo_source_arr = new mandoo_stats_sub.mandoo_source[42];
        var prefabs = new List<GameObject>();
        for (int i = 0; i < 44; i++)
        {
            mandoo p = prefab<mandoo>("mandoo" + i, prefabs);
            p.gameObject.AddComponent<SpriteRenderer>();
            // Prices grow with index and grade: for i = 2, sellprice_arr runs from 30 to 210 and
            // grade_price_arr from 3000 to 21000. Product 0 starts at grade 1, so sell_mandoo pays
            // sellprice_arr[0], 10; product 42 at grade 0 pays open_sell_price, 1000.
            ms.mandoo_arr[i] = new mandoo_stats.mandooes
            {
                mandoo_object = p.gameObject, name = "mandoo" + i, grade = i == 0 ? 1 : 0, recipe_grade = i % 3,
                open_sell_price = i == 42 ? 1000 : 5,
                sellprice_arr = Enumerable.Range(1, 7).Select(k => 10f * (i + 1) * k).ToArray(),
                grade_price_arr = Enumerable.Range(1, 7).Select(k => 1000f * (i + 1) * k).ToArray(),
            };
            // For i = 4 the recipe has source_grade 2 and source {4, 1, 5, 1, 0, 1}: three
            // consecutive ingredient slots wrapping at 6, each followed by 1.
            if (i < 42) g._mandoo_stats_sub.mandoo_source_arr[i] = new mandoo_stats_sub.mandoo_source
            {
                source_grade = i == 0 ? 0 : 1 + i % 3, source = new[] { i % 6, 1, (i + 1) % 6, 1, (i + 2) % 6, 1 },
            };
        }
        // Six ingredients at price 5 with 100 in stock; across runs Save_SourceData keeps only the
        // count.
        g._source_stats.source_arr = Enumerable.Range(0, 6).Select(k => new source_stats.sources { price = 5, count = 100 }).ToArray();

        // level_max, basic_effect, level01_up_effect, first_up_price of each upgrade.
        float[,] u = { { 10, 0, 0.5f, 0 }, { 10, 0, 0.5f, 0 }, { 10, 100, 20, 1000 }, { 10, 10, 0.5f, 1000 },
            { 10, 20, 5, 1000 }, { 10, 0, 0.1f, 1000 }, { 4, 1, 0.25f, 5000 } };
        // Each row of u becomes one upgrade. world_stats reads slots 0 and 1 as tap and sale
        // rates, slot 2 as the dough cap, slot 3 as the seconds per dough and slot 5 as the price
        // bonus, so at level 0 the cap is 100 and a dough takes 10 seconds.
        g._upgradeVC.upgrade_arr = Enumerable.Range(0, 7).Select(k => new UpgradeVC.upgrade_list
            { level_max = (int)u[k, 0], basic_effect = u[k, 1], level01_up_effect = u[k, 2], first_up_price = (int)u[k, 3] }).ToArray();
        g._questVC.Quest_arr = new[] { 100, 100, 10, 10, 3, 5, 5, 3, 3, 1000, 1000, 3, 10, 4, 10, 10000 }
            .Select(k => new QuestVC.quest { quest_stats_max = k }).ToArray();
        // Contracts grow linearly: contract0 lasts 60, pays 1000 and costs 100; contract11 lasts
        // 720, pays 12000 and costs 1200.
        g._subworkVC.sub_work_arr = Enumerable.Range(0, 12).Select(k => new SubworkVC.sub_work
            { name = "contract" + k, time = 60 * (k + 1), reward = 1000 * (k + 1), price = 100 * (k + 1) }).ToArray();

        string[] parts = { "minimee_head_object", "minimee_body_object", "minimee_leg", "minimee_emo" };
        for (int k = 0; k < 4; k++)
        {
            // Each body part is a pooled prefab with its part number and a sprite child of its
            // own.
            minimee_pooling m = prefab<minimee_pooling>(parts[k], prefabs);
            m.minimee_body_num = k;
            m.time_disable = 3;
            m.gameObject.AddComponent<SpriteRenderer>();
            m.sprite_object = new GameObject(parts[k] + "_sprite");
            m.sprite_object.AddComponent<SpriteRenderer>();
            m.sprite_object.transform.parent = m.transform;
        }
        prefab<Poolling_objects>("minimee_shadow", prefabs).time_disable = 3;
        prefab<Poolling_objects>("effect_steam1", prefabs).time_disable = 1;
        // sell_mandoo writes the paid amount into the Text of the copy it takes from the pool, so
        // the prefab needs one.
        prefab<effect_price>("effect_price", prefabs).gameObject.AddComponent<Text>();
        // The pool follows the order prefabs were added, with two copies of each made ahead.
        g._obj_pool.prefab_arr = prefabs.ToArray();
        g._obj_pool.amount_arr = prefabs.Select(p => 2).ToArray();
        // effect_coin is added after the pool arrays are taken, so it is not pooled; celebration
        // instantiates it directly.
        w.effect_coin_object = prefab<effect_coin>("effect_coin", prefabs).gameObject;
        w.effect_coin_object.GetComponent<effect_coin>().deletetime = 1;
        prefabs.ForEach(Engine.asset);
    }

    static T add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// The list's order becomes the pool's order.
    /// </summary>
    static T prefab<T>(string name, List<GameObject> prefabs) where T : Component
    {
        T c = add<T>(name);
        prefabs.Add(c.gameObject);
        return c;
    }

    static GameObject sound(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<AudioSource>();
        return go;
    }

    /// <summary>
    /// Walks the public instance fields. A null array whose field name is in sizes is created at
    /// that length, so a name used by several scripts gets one size; a null array with any other
    /// name stays null. Each element or single value then goes through make, named by path: a null
    /// position_arr becomes 14 hidden objects, position_arr[0] to position_arr[13].
    /// </summary>
    static void fill(object target, string path)
    {
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Only null arrays are sized; one the builder set, such as field_num, keeps its
            // length.
            if (f.GetValue(target) == null && f.FieldType.IsArray && sizes.TryGetValue(f.Name, out int size))
                f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), size));
            if (f.GetValue(target) is Array array)
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(make(array.GetValue(i), f.FieldType.GetElementType(), path + f.Name + "[" + i + "]"), i);
            else f.SetValue(target, make(f.GetValue(target), f.FieldType, path + f.Name));
        }
    }

    // What a reference holds: the value set, else a blank object (a GameObject starts hidden with an
    // Image, as a UI element), component or asset of that name; records are filled in turn.
    static object make(object value, Type type, string name)
    {
        // A missing GameObject becomes a hidden object with an Image, named by the field path.
        if (value == null && type == typeof(GameObject))
        {
            GameObject go = new GameObject(name);
            go.AddComponent<Image>();
            go.SetActive(false);
            return go;
        }
        // A missing component from Unity's namespaces gets an object of its own; script types here
        // have no namespace, so Namespace is null and such a field stays empty.
        if (value == null && type.IsSubclassOf(typeof(Component)) && type.Namespace?.StartsWith("UnityEngine") == true)
            return new GameObject(name).AddComponent(type);
        // Any other missing Object type, such as a Sprite or AudioClip field, is created bare and
        // only given the path as its name.
        if (value == null && type.IsSubclassOf(typeof(Object)) && !type.IsSubclassOf(typeof(Component)) && type != typeof(GameObject))
        {
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        // A nested serializable class such as world_stats.field is created if missing and filled
        // with a dotted path, so field_num[3].click_object is visited but already set. Numbers,
        // strings and other values come back unchanged.
        if (type.IsNested && type.IsClass && type.IsDefined(typeof(SerializableAttribute)))
        {
            value ??= Activator.CreateInstance(type);
            fill(value, name + ".");
        }
        return value;
    }
}
