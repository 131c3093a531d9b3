/*
 * Keeps progress in PlayerPrefs behind a singleton that survives scene loads: the highest unlocked
 * level, a star rating per level, a life counter and the date lives were last refilled. Lives
 * start at 60 and cost 6 per play. Changes to lives refresh the main scene's life text when a
 * MainScence object exists.
 */
using UnityEngine;
using System;

public class DataManager : MonoBehaviour
{
    private static DataManager instance;
    //关卡key
    const string lvlKey = "lvlKey";
    //体力key
    const string lifeKey = "lifeKey";
    //每关星级key
    const string lvlStarKey = "lvlStarKey";


    const string isCurDay = "isCurDay";

   
    private DataManager() { }

    public static DataManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = new DataManager();
              
            }
            return instance;
        }
    }
    /// <summary>
    /// The first instance keeps itself across scene loads, and any later copy, such as one in a
    /// reloaded scene, is destroyed at once.
    /// </summary>
    private void Awake()
    {
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }

    public bool iscurDay
    {
        get
        {
            // Compares the stored day string with today's yyyy/MM/dd text, so the result turns
            // false on a new calendar day; setting false leaves the stored date as it is.
            if (PlayerPrefs.GetString(isCurDay, "")==DateTime.Now.ToString("yyyy/MM/dd"))
                return true;
            else
                return false;
        }
        set
        {
            if (value)
                PlayerPrefs.SetString(isCurDay,DateTime.Now.ToString("yyyy/MM/dd"));
        }
    }



    public int curLvl
    {
        get
        {
            return PlayerPrefs.GetInt(lvlKey, 1); ;
        }
        set
        {
            PlayerPrefs.SetInt(lvlKey, value);
        }
    }


    public void UpdateCurLvl(int value)
    {
        // Only raises the unlocked level, so replaying an earlier level never lowers progress.
        if (value > curLvl)
        {
            curLvl = value;
        }
    }

   

    public int GetcurlvlStar(int lvl)
    {
         // Each level's stars are stored under their own key, for example lvlStarKey3 for level 3,
         // and default to 0.
         return PlayerPrefs.GetInt(lvlStarKey+lvl, 0);
    }

    public void saveCurlvlStar(int lvl,int value)
    {
        // Clamps the rating to 0–3 before saving.
        if (value > 3)
        {
            value = 3;
        }
        else if (value < 0)
        {
            value = 0;
        }

        PlayerPrefs.SetInt(lvlStarKey+lvl, value);
    }

  



    public int curLife
    {
        get
        {
            return PlayerPrefs.GetInt(lifeKey, 60);
        }
        set
        {
            PlayerPrefs.SetInt(lifeKey, value);
        }
    }
    public bool isHasLife
    {
        get
        {
            if (curLife < 6)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    public void useLife()
    {
        curLife -= 6;
        if (FindObjectOfType<MainScence>())
        {
            FindObjectOfType<MainScence>().UpdateLifeText();
        }
       
    }
    public void addLife(int value)
    {
        curLife += value;
        if (FindObjectOfType<MainScence>())
        {
            FindObjectOfType<MainScence>().UpdateLifeText();
        }
    }
}
