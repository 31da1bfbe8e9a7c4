/*
 * Each test builds its menu or UI objects the way a scene would, runs the Host loop, and checks
 * text, active flags, Time.timeScale, PlayerPrefs or the active scene's build index. Scene loads
 * and other changes made by button methods are checked only after a Host.Step, because that is
 * when the loop applies them. The saved-stats test depends on order: the first run writes
 * PlayerPrefs, and then Host.Reset(keepPlayerPrefs: true) starts a fresh run that reads them back.
 * Team statics start at zero because the base constructor clears them, so the summed totals can be
 * worked out by hand.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Main menu, pause, saved stats, tutorial pages and the small text scripts.
public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuLoadsScenesTogglesOptionsAndQuits()
    {
        GameObject panel = Hidden();
        Button play = Add<Button>(Make()), options = Add<Button>(Make()), exit = Add<Button>(Make());
        var menu = Add<S_MainMenu>(Make(), m => { m.Play = play; m.Options = options; m.Exit = exit; m.OptionsPanel = panel; });

        // Opening the options panel shows it and disables all three buttons. Closing it hides the
        // panel and enables the buttons again, so the asserts check both directions.
        menu.OpenOptionsButton();
        Assert.True(panel.activeSelf);
        Assert.False(play.interactable || options.interactable || exit.interactable);
        menu.CloseOptionsButton();
        Assert.False(panel.activeSelf);
        Assert.True(play.interactable && options.interactable && exit.interactable);

        Action[] loads = { menu.LoadScene0, menu.LoadScene1, menu.LoadScene2, menu.LoadScene3, menu.LoadScene4 };
        // The loads run from scene 4 down to 0, so each pass asks for a build index different from
        // the one already active. Only after a step does the active scene match the load's
        // position in the array.
        for (int i = loads.Length - 1; i >= 0; i--)
        {
            loads[i]();
            Host.Step(1 / 60f);
            Assert.Equal(i, SceneManager.GetActiveScene().buildIndex);
        }
        // The scene loads have destroyed the menu. Unity's overloaded == makes it compare equal to
        // null, but the C# reference can still be used to call ExitButton.
        Assert.True(menu == null);

        menu.ExitButton();
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void PauseSetsTheSpeedAndTogglesThePanel()
    {
        GameObject panel = Make(), button = Make();
        var pause = Add<S_Pause>(Make(), p => { SetField(p, "pausePanel", panel); SetField(p, "pauseButton", button); });
        Time.timeScale = 3;
        // The first frame sets a leftover scale of 3 back to 1 and hides the panel.
        Host.Step(1 / 60f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(panel.activeSelf);

        // Escape shows the panel and hides the pause button. Escape is released before Enter is
        // pressed, so the next frame sees only Enter, and Enter closes the panel again.
        Host.Press(KeyCode.Escape);
        Host.Step(1 / 60f);
        Assert.True(panel.activeSelf);
        Assert.False(button.activeSelf);
        Host.Release(KeyCode.Escape);
        Host.Press("enter");
        Host.Step(1 / 60f);
        Assert.False(panel.activeSelf);
        Assert.True(button.activeSelf);

        // The speeds are 0.001 for pause (not 0), 0.1 for slow, 3 for fast and 1 for play.
        // ContinueGame also hides the panel.
        pause.PauseGame();
        Assert.Equal(0.001f, Time.timeScale);
        pause.SlowGame();
        Assert.Equal(0.1f, Time.timeScale);
        pause.FastGame();
        Assert.Equal(3, Time.timeScale);
        pause.PlayGame();
        Assert.Equal(1, Time.timeScale);
        panel.SetActive(true);
        pause.SlowGame();
        pause.ContinueGame();
        Assert.Equal(1, Time.timeScale);
        Assert.False(panel.activeSelf);

        GameObject startPanel = Hidden();
        // With StartPaused set, the first frame sets the slow speed of 0.1, not the pause speed,
        // and shows the panel.
        Add<S_Pause>(Make(), p => { p.StartPaused = true; SetField(p, "pausePanel", startPanel); });
        Host.Step(1 / 60f);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.True(startPanel.activeSelf);
    }

    [Fact]
    public void SaveDataAddsMatchTotalsToTheSavedStatsAndALaterRunLoadsThem()
    {
        S_Team1Resources.MatGen = 30;
        S_Team1Resources.ShipsBuilt = 4;
        S_Team1Resources.DamageDone = 12.5f;
        GameObject input = Make();
        Add<InputField>(input, f => f.text = "Ada");
        GameObject clock = Make();
        Add<S_TimerMatch>(clock, t => t.timerText = Add<Text>(Make()));
        Text name = Add<Text>(Make()), matGen = Add<Text>(Make()), time = Add<Text>(Make()), battles = Add<Text>(Make());
        var save = Add<S_SaveData>(Make(), s =>
        {
            s.InputField = input; s.PlayerName = name; s.MatGenText = matGen; s.TotalTimeText = time;
            s.TimerScript = clock; s.BattlesFoughtText = battles;
        });
        // After 2.1 s the timer text reads 00:02. No name has been entered yet, so the default
        // name is shown.
        Host.Run(2.1f);
        Assert.Equal("New Galaxy Commander", name.text);
        Assert.Equal("00:02", time.text);

        save.PlayerEnterText();
        save.AddBattle();
        // The first save adds the match's 30 to an empty store, so PlayerPrefs holds 30.
        save.Save();
        Host.Step(1 / 60f);
        Assert.Equal("Ada", name.text);
        Assert.Equal("30", matGen.text);
        Assert.Equal(30, PlayerPrefs.GetInt("Mat Gen"));
        Assert.Equal(12.5f, PlayerPrefs.GetFloat("Damage Done"));

        // Quit stores again, which brings Mat Gen to 60. Restart then loads scene 0, which
        // destroys the save object.
        save.Quit();
        Assert.True(Host.HasQuit);
        Assert.Equal(60, PlayerPrefs.GetInt("Mat Gen"));
        save.Restart();
        Host.Step(1 / 60f);
        Assert.True(save == null);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        Host.Reset(keepPlayerPrefs: true);
        var later = Add<S_SaveData>(Make());
        Host.Step(1 / 60f);
        // The loaded values 90, 12, 3 and 37.5 are three times the match's 30, 4, 1 and 12.5.
        Assert.Equal("Ada", later.myString);
        Assert.Equal(90, later.MatGen);
        Assert.Equal(12, later.ShipsBuilt);
        Assert.Equal(3, later.BattlesFought);
        Assert.Equal(37.5f, later.DamageDone);

        // ResetNumbers clears both the loaded totals and the static match totals.
        later.ResetNumbers();
        Assert.Equal(0, later.MatGen);
        Assert.Equal(0, S_Team1Resources.MatGen);
        Assert.Equal(0, S_Team1Resources.DamageDone);
    }

    [Fact]
    public void TutorialPagesShowTheirTextAndOnlyTheirImage()
    {
        GameObject page = Make();
        Text text = Add<Text>(page);
        GameObject[] images = Enumerable.Range(0, 20).Select(i => Make()).ToArray();
        var screen = Add<S_TextLoadingScreen>(page, s =>
        {
            s.showTutorials = true;
            s.Tip = 1;
            // The fields image1 to image20 are set by name through reflection, with images[i]
            // going to image(i+1).
            for (int i = 0; i < 20; i++) SetField(s, "image" + (i + 1), images[i]);
        });
        Host.Step(1 / 60f);
        // With showTutorials set, the first frame keeps Tip at 1 instead of picking a random hint.
        Assert.Equal(1, screen.Tip);

        screen.NextTip();
        Assert.StartsWith("2- stats", text.text);
        Assert.Equal(new[] { images[1] }, images.Where(i => i.activeSelf));
        screen.Tip20();
        Assert.StartsWith("20- ", text.text);
        Assert.Equal(new[] { images[19] }, images.Where(i => i.activeSelf));
        // Two NextTip calls from page 20 leave Tip at 21. Page 21 has text but no image, so every
        // image ends up hidden.
        screen.NextTip();
        screen.NextTip();
        Assert.Equal(21, screen.Tip);
        Assert.StartsWith("21- ", text.text);
        Assert.DoesNotContain(images, i => i.activeSelf);
        screen.Tip1();
        // PeviousTip on page 1 stays on page 1.
        screen.PeviousTip();
        Assert.Equal(1, screen.Tip);
        Assert.Equal(new[] { images[0] }, images.Where(i => i.activeSelf));
    }

    [Fact]
    public void HintModeShowsOneRandomHintAndIgnoresPaging()
    {
        GameObject page = Make();
        Text text = Add<Text>(page);
        var screen = Add<S_TextLoadingScreen>(page);
        Host.Step(1 / 60f);
        int tip = screen.Tip;
        string hint = text.text;
        // When showTutorials is not set, the first frame picks a tip from 1 to 10 with non-empty
        // text. After that, paging changes neither the tip nor the text.
        Assert.InRange(tip, 1, 10);
        Assert.NotEqual("", hint);

        screen.NextTip();
        screen.PeviousTip();
        Assert.Equal(tip, screen.Tip);
        Assert.Equal(hint, text.text);
    }

    [Fact]
    public void FloatingTextRisesAndHeightTextShowsTheCeiling()
    {
        GameObject rising = Make();
        rising.transform.rotation = Quaternion.Euler(90, 0, 0);
        Add<S_TextMovement>(rising);
        GameObject height = Make(y: 2.1f);
        TextMesh shown = Add<TextMesh>(height);
        Add<S_TextY>(height);
        for (int i = 0; i < 3; i++) Host.Step(1 / 60f);
        // The object is tilted 90 degrees about x, yet after three frames it has risen 18 units
        // along world y.
        Near(new Vector3(0, 18, 0), rising.transform.position);
        // A height of 2.1 is shown as 3, rounded up to the next whole number.
        Assert.Equal("Mouse Y:3", shown.text);
    }

    [Fact]
    public void MatchTimerCountsScaledTimeAndCarriesMinutes()
    {
        Text shown = Add<Text>(Make());
        Add<S_TimerMatch>(Make(), t => t.timerText = shown);
        Time.timeScale = 2;
        // At timeScale 2, each 0.25 s step counts as 0.5 s. So 121 steps make 60.5 s, shown as
        // "01:00", and two more steps make 61.5 s, shown as "01:01".
        for (int i = 0; i < 121; i++) Host.Step(0.25f);
        Assert.Equal("01:00", shown.text);
        Host.Step(0.25f);
        Host.Step(0.25f);
        Assert.Equal("01:01", shown.text);
    }

    [Fact]
    public void FramesPerSecondShowsTheSmoothedRate()
    {
        Text shown = Add<Text>(Make());
        Add<S_FramesPerSecond>(Make(), f => f.fpsText = shown);
        // A single 0.05 s frame, which on its own would be 20 fps, shows 200. The text shows the
        // script's smoothed value, not the raw rate of that frame.
        Host.Step(0.05f);
        Assert.Equal("FPS:200", shown.text);
    }
}
