/*
 * Draws an immediate-mode menu laid out on a 1280x800 design canvas and scaled to the screen.
 * OnGUI shows the loading view, the main menu or the level grid, chosen by the shared flags
 * isLoading, main_bool and help_bool. The menu buttons and the Escape handling in Update flip
 * those flags. Level buttons unlock through PlayerPrefs keys and start load_Level, which sets
 * isLoading, asks the ads object to hide its banner and maybe show an interstitial, waits, then
 * loads scene lvl_Id + 1. The PlayerPrefs key "Sound" (0 means music on) is read by Start and
 * written by the sound toggle.
 */
using UnityEngine;
using System.Collections;

public class MainUI : MonoBehaviour
{
    public Texture bg_; //backgroundTexture
    public Texture ninja; //ninja texture
    public Texture title_tex; //title texture

    public GUIStyle play_btn;
    public GUIStyle like_btn;
    public GUIStyle sound_;
    public GUIStyle sound_off;
    public GUIStyle help_;
    public bool help_bool;
    public GUIStyle help_bg;

    /// <summary>
    /// When true OnGUI draws the main menu, when false the level grid.
    /// </summary>
    public bool main_bool;

    public Texture bg_level;
    public GUIStyle level_btn_left;
    public GUIStyle level_btn_right;


    /// <summary>
    /// Design resolution; every Rect below is in these units and OnGUI scales them to the real
    /// screen.
    /// </summary>
    public float Swidth = 1280, Sheight = 800;

    public GUIStyle loadinglb;
    public bool isLoading;

    public GameObject ads_;

    //setting the timescale to 1 at starting
    public void Start()
    {
        Time.timeScale = 1;
        // Cleared on entry so a leftover 1 does not keep OnGUI blank in this scene.
        PlayerPrefs.SetInt("isAdsWait", 0);
        //playing background music
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
            GetComponent<AudioSource>().Play();

    }

    /// <summary>
    /// Escape steps back one screen: level grid to main menu, help overlay to closed, main menu to
    /// quit.
    /// </summary>
    public void Update()
    {
        //finding ad object
        if (ads_ == null)
            ads_ = GameObject.Find("ads");

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //if on the level screen then go back to the main menu
            if (!main_bool && !help_bool)
                main_bool = true;
            else if (help_bool) //helpbox closed
                help_bool = false;
            //if in the main menu then quit
            else if (main_bool)
                Application.Quit();
        }
    }

    public void OnGUI()
    {
        // On a 1920x1080 screen rx is 1.5 and ry is 1.35, so x 180 lands at pixel 270; the axes
        // scale separately, so aspect is not kept.
        float rx = Screen.width / Swidth;
        float ry = Screen.height / Sheight;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));


        //if ads is wait then do not call anything
        if (PlayerPrefs.GetInt("isAdsWait") == 1) return;
        //if loading then show loading ui
        if (isLoading)
        {
            GUI.DrawTexture(new Rect(0, 0, Swidth, Sheight), bg_);
            GUI.Label(new Rect(510, 670, Swidth, Sheight), "Loading. . . ", loadinglb);
            return;
        }
        //if bool is true
        if (main_bool)
            MainMenu();
        else
            levelUI();
    }

    /// <summary>
    /// Twelve buttons in two columns of six, rows 91 units apart from y 130. Level 1 is always
    /// open; level N needs PlayerPrefs "levelN" to be nonzero. Locked slots are still drawn as
    /// buttons, but their clicks are ignored.
    /// </summary>
    public void levelUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Swidth, Sheight), bg_level);

        if (GUI.Button(new Rect(180, 130, 236, 81), "Level 01", level_btn_left))
        {
            StartCoroutine(load_Level(1));
            Debug.Log("level 01 load");
        }

        if (PlayerPrefs.GetInt("level2", 0) != 0)
        {
            if (GUI.Button(new Rect(180, 130 + 91, 236, 81), "Level 02", level_btn_left))
                StartCoroutine(load_Level(2));
        }
        else
            GUI.Button(new Rect(180, 130 + 91, 236, 81), "Locked", level_btn_left);

        if (PlayerPrefs.GetInt("level3", 0) != 0)
        {
            if (GUI.Button(new Rect(180, 130 + 182, 236, 81), "Level 03", level_btn_left))
                StartCoroutine(load_Level(3));
        }
        else
            GUI.Button(new Rect(180, 130 + 182, 236, 81), "Locked", level_btn_left);

        if (PlayerPrefs.GetInt("level4", 0) != 0)
        {
            if (GUI.Button(new Rect(180, 130 + 273, 236, 81), "Level 04", level_btn_left))
                StartCoroutine(load_Level(4));
        }
        else
            GUI.Button(new Rect(180, 130 + 273, 236, 81), "Locked", level_btn_left);

        if (PlayerPrefs.GetInt("level5", 0) != 0)
        {

            if (GUI.Button(new Rect(180, 130 + 364, 236, 81), "Level 05", level_btn_left))
                StartCoroutine(load_Level(5));
        }
        else
            GUI.Button(new Rect(180, 130 + 364, 236, 81), "Locked", level_btn_left);

        if (PlayerPrefs.GetInt("level6", 0) != 0)
        {
            if (GUI.Button(new Rect(180, 130 + 455, 236, 81), "Level 06", level_btn_left))
                StartCoroutine(load_Level(6));
        }
        else
            GUI.Button(new Rect(180, 130 + 455, 236, 81), "Locked", level_btn_left);

        if (PlayerPrefs.GetInt("level7", 0) != 0)
        {
            // Right column x is 1280 - 236 - 180 = 864, mirroring the left column's 180 margin.
            if (GUI.Button(new Rect(Swidth - 236 - 180, 130, 236, 81), "Level 07", level_btn_right))
                StartCoroutine(load_Level(7));
        }
        else
            GUI.Button(new Rect(Swidth - 236 - 180, 130, 236, 81), "Locked", level_btn_right);

        if (PlayerPrefs.GetInt("level8", 0) != 0)
        {
            if (GUI.Button(new Rect(Swidth - 236 - 180, 130 + 91, 236, 81), "Level 08", level_btn_right))
                StartCoroutine(load_Level(8));
        }
        else
            GUI.Button(new Rect(Swidth - 236 - 180, 130 + 91, 236, 81), "Locked", level_btn_right);

        if (PlayerPrefs.GetInt("level9", 0) != 0)
        {
            if (GUI.Button(new Rect(Swidth - 236 - 180, 130 + 182, 236, 81), "Level 09", level_btn_right))
                StartCoroutine(load_Level(9));
        }
        else
            GUI.Button(new Rect(Swidth - 236 - 180, 130 + 182, 236, 81), "Locked", level_btn_right);

        if (PlayerPrefs.GetInt("level10", 0) != 0)
        {
            if (GUI.Button(new Rect(Swidth - 236 - 180, 130 + 273, 236, 81), "Level 10", level_btn_right))
                StartCoroutine(load_Level(10));
        }
        else
            GUI.Button(new Rect(Swidth - 236 - 180, 130 + 273, 236, 81), "Locked", level_btn_right);

        if (PlayerPrefs.GetInt("level11", 0) != 0)
        {
            if (GUI.Button(new Rect(Swidth - 236 - 180, 130 + 364, 236, 81), "Level 11", level_btn_right))
                StartCoroutine(load_Level(11));
        }
        else
            GUI.Button(new Rect(Swidth - 236 - 180, 130 + 364, 236, 81), "Locked", level_btn_right);

        if (PlayerPrefs.GetInt("level12", 0) != 0)
        {
            if (GUI.Button(new Rect(Swidth - 236 - 180, 130 + 455, 236, 81), "Level 12", level_btn_right))
                StartCoroutine(load_Level(12));
        }
        else
            GUI.Button(new Rect(Swidth - 236 - 180, 130 + 455, 236, 81), "Locked", level_btn_right);
    }

    /// <summary>
    /// Reaches the ads object only by method name through SendMessage; the interstitial is
    /// requested only when "isPlayedOnce" is 1.
    /// </summary>
    public void Call_Ad()
    {
        //call deactive banner ad
        if (ads_ != null)
        {
            ads_.SendMessage("HideBanner");
            Debug.Log("HideBanner func is called");

            //if the game was played once then show interstitial ad
            if (PlayerPrefs.GetInt("isPlayedOnce") == 1)
            {
                ads_.SendMessage("ShowInterstitial");
                Debug.Log("ShowInterstitial func is called");
            }
        }
    }

    /// <summary>
    /// isLoading is set first, so the next OnGUI shows only the loading view and no further button
    /// can start a second load. The 2.5 second wait gives the ad calls time to run. The scene index
    /// is offset by one, so Level 1 loads build scene 2.
    /// </summary>
    public IEnumerator load_Level(int lvl_Id)
    {
        isLoading = true;
        Call_Ad();
        Debug.Log("load_Level function is called");
        yield return new WaitForSeconds(2.5f);
        Debug.Log("after wait");
        Application.LoadLevel(lvl_Id + 1);
    }

    /// <summary>
    /// While help is open, the whole canvas is one button using the help_bg style; any click closes
    /// it. The early return keeps the menu buttons underneath from being drawn or clicked.
    /// </summary>
    public void MainMenu()
    {
        //if helpBox is open
        if (help_bool)
        {
            if (GUI.Button(new Rect(0, 0, Swidth, Sheight), "", help_bg))
                help_bool = false;
            return;
        }
        //background image
        GUI.DrawTexture(new Rect(0, 0, Swidth, Sheight), bg_);
        //draw title
        GUI.DrawTexture(new Rect(Swidth / 2 - title_tex.width / 2, 150, title_tex.width, title_tex.height), title_tex);
        //draw ninja
        GUI.DrawTexture(new Rect(40, 80, ninja.width, ninja.height), ninja);

        if (GUI.Button(new Rect(0, 220, 316, 77), "", play_btn))
            main_bool = false;

        // Side buttons sit at x 1280 - 71 - 10 = 1199, stacked 81 units apart from y 150.
        if (GUI.Button(new Rect(Swidth - 71 - 10, 150, 71, 71), "", like_btn))
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.belronia.ninja.shadow.master");

        //sound button
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            if (GUI.Button(new Rect(Swidth - 71 - 10, 150 + 81, 71, 71), "", sound_))
            {
                PlayerPrefs.SetInt("Sound", 1);
                GetComponent<AudioSource>().Stop();
            }
        }
        else if (GUI.Button(new Rect(Swidth - 71 - 10, 150 + 81, 71, 71), "", sound_off))
        {
            PlayerPrefs.SetInt("Sound", 0);
            GetComponent<AudioSource>().Play();
        }

        if (GUI.Button(new Rect(Swidth - 71 - 10, 150 + 162, 71, 71), "", help_))
            help_bool = true;
    }
}
