/*
 * Drives the program's own scenes through Program.Start and Program.Command and checks the console
 * text and Player.drawn. Each test gets its own prefs file, which Dispose deletes, and captured
 * console output that Do clears per command. Menu starts from scene 0 and waits one second, after
 * which the menu is drawn, as the first test checks.
 */
using UnityEngine;
using Xunit;

// One test a job, each run through the program's own scenes and typed commands.
public class Jobs : IDisposable
{
    readonly StringWriter output = new();

    public Jobs()
    {
        // A new temp file is empty, so PlayerPrefs reads no keys and every GetInt returns its
        // default.
        PlayerPrefs.path = Path.GetTempFileName();
        // Console.SetOut is process-wide, so everything the program and stubs print lands here.
        Console.SetOut(output);
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    string Do(string command)
    {
        // Clearing first makes the returned text hold only this command's output.
        output.GetStringBuilder().Clear();
        Program.Command(command);
        return output.ToString();
    }

    string Menu(params string[] screen)
    {
        Program.Start(screen);
        // One second is 32 frames of 1/32 s, and Command then runs one more.
        return Do("wait 1");
    }

    [Fact]
    public void First_scene_opens_the_menu_after_one_second()
    {
        Program.Start([]);
        // 0.9375 s is 30 frames and 0.03125 s is one; Command adds a frame after each.
        Assert.DoesNotContain("scene 1", Do("wait 0.9375"));
        Assert.Contains("button play_btn", Do("wait 0.03125"));
    }

    [Fact]
    public void Menu_is_scaled_to_the_screen_and_play_opens_the_levels()
    {
        var menu = Menu("1920", "1200");
        // 1920 by 1200 is 1.5 times the default screen, so the 600 by 150 title texture appears at
        // 900 by 225.
        Assert.Contains("texture title_tex 510,225,900,225", menu);
        Assert.Contains("button play_btn \"\" 0,330,474,115.5", menu);
        // The point 5,440 lies inside the play button's mapped rect, x 0 to 474 and y 330 to
        // 445.5.
        Assert.Contains("texture bg_level", Do("click 5 440"));
    }

    [Fact]
    public void A_level_is_locked_until_its_key_is_saved()
    {
        PlayerPrefs.SetInt("level12", 1);
        Menu();
        var levels = Do("click 100 250");
        // Splitting on a word gives one more piece than it has matches.
        Assert.Equal(10, levels.Split("\"Locked\"").Length - 1);
        Assert.Contains("button level_btn_left \"Level 01\" 180,130,236,81", levels);
        Assert.Contains("button level_btn_right \"Level 12\" 864,585,236,81", levels);
        Assert.DoesNotContain("Loading", Do("click 200 250"));
        Do("click 900 600");
        // Scene N+1 is level N, so level 12 loads scene 13.
        Assert.Contains("scene 13", Do("wait 2.5"));
    }

    [Fact]
    public void Starting_a_level_shows_loading_calls_the_ads_and_loads_its_scene_after_2_5_seconds()
    {
        Menu();
        Do("click 100 250");
        var loading = Do("click 200 150");
        Assert.Contains("ads: hide banner", loading);
        Assert.DoesNotContain("ads: show interstitial", loading);
        // Player.drawn holds only the trailing frame that Command runs.
        Assert.Equal(["texture bg_ 0,0,1280,800", "label loadinglb \"Loading. . . \" 510,670,1280,800"], Player.drawn);
        Assert.DoesNotContain("scene 2", Do("wait 2.375"));
        Assert.Contains("scene 2", Do("wait 0.03125"));

        PlayerPrefs.SetInt("isPlayedOnce", 1);
        Menu();
        Do("click 100 250");
        Assert.Contains("ads: show interstitial", Do("click 200 150"));
    }

    [Fact]
    public void Sound_button_toggles_the_music_and_the_choice_holds()
    {
        Assert.Contains("audio: play", Menu());
        Assert.Contains("audio: stop", Do("click 1230 260"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        // Start reloads the scenes but keeps the prefs file, so the saved sound choice still
        // holds.
        Assert.DoesNotContain("audio", Menu());
        Assert.Contains("audio: play", Do("click 1230 260"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
    }

    [Fact]
    public void Help_opens_the_overlay_and_a_click_anywhere_closes_it()
    {
        Menu();
        Do("click 1230 340");
        Assert.Equal(["button help_bg \"\" 0,0,1280,800"], Player.drawn);
        Assert.Contains("play_btn", Do("click 640 700"));
    }

    [Fact]
    public void Like_opens_the_store_page()
    {
        Menu();
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=", Do("click 1230 180"));
    }

    [Fact]
    public void Escape_closes_help_then_leaves_the_levels_then_quits()
    {
        Menu();
        Do("click 1230 340");
        Assert.Contains("play_btn", Do("key Escape"));
        Do("click 100 250");
        Assert.Contains("play_btn", Do("key Escape"));
        // Trim removes the newline that Console.WriteLine adds.
        Assert.Equal("quit", Do("key Escape").Trim());
    }

    [Fact]
    public void Menu_draws_nothing_while_ads_wait_and_clears_a_saved_wait_at_start()
    {
        PlayerPrefs.SetInt("isAdsWait", 1);
        Assert.Contains("play_btn", Menu());
        PlayerPrefs.SetInt("isAdsWait", 1);
        // Zero seconds rounds to zero frames, so only the trailing frame runs and it prints
        // nothing.
        Assert.Equal("", Do("wait 0"));
    }
}
