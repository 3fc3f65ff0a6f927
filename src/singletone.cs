/*
 * Holds settings shared across scenes in one lazily created instance and measures time spent away.
 * Check_lasttime_FD stores the current time as whole seconds since a fixed reference moment.
 * Check_time_FD later reads that value and sets time_Interval to the seconds elapsed since,
 * limited to 0 through 150000. For example, 200000 seconds away gives 150000, and a clock set back
 * gives 0.
 */
using UnityEngine;
using System;

public class singletone
{
    private static singletone instance = null;

    public int lang_num;

    public int first_time;

    public int BGM_onoff;

    public int effect_sound_onoff;

    public long Lastplaytime_FD;

    public int time_Interval;

    
    private singletone() { }

    public static singletone Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new singletone();
            }
            return instance;
        }
    }


    public void Check_lasttime_FD()
    {
        DateTime st = DateTime.Now;
        DateTime dt = new DateTime(2017, 1, 1, 0, 0, 0);
        TimeSpan ts = st - dt;
        Lastplaytime_FD = (int)ts.TotalSeconds; //Double형을 (INT)타입으로 형변환

        PlayerPrefs.SetString("Last_playtime_FD", Lastplaytime_FD.ToString());

        PlayerPrefs.Save();
    }

    public void Check_time_FD()
    {
        DateTime st = DateTime.Now;
        DateTime dt = new DateTime(2017, 1, 1, 0, 0, 0);
        TimeSpan ts = st - dt;
        long time_due_FD = (int)ts.TotalSeconds; //Double형을 (INT)타입으로 형변환

        Lastplaytime_FD = long.Parse(PlayerPrefs.GetString("Last_playtime_FD", "0"));

        // A stored 0 is the default when nothing was saved, so no elapsed time is counted.
        if (Lastplaytime_FD.Equals(0))
        {
            time_Interval = 0;
        }

        else
        {
            time_Interval = (int)(time_due_FD - Lastplaytime_FD);
            if (time_Interval > 150000)
            {
                time_Interval = 150000;
            }
            if (time_Interval < 0)
            {
                time_Interval = 0;
            }
        }
    }
}
