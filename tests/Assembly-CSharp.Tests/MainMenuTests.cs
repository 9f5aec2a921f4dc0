/*
 * Drives main-menu components through UnityHost input. Typing and Enter in the add-profile menu
 * send the name as a signal, clicks on the options bars set volumes and save the profile, chapter
 * keys store a scene and load the loading screen, and analytics builds its user ID from the
 * profile. Saved results are checked by reading the profile again through a fresh ProfileManager.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

/// <summary>
/// Main-menu jobs: the add-profile and options menus, the chapter keys and analytics.
/// </summary>
public class MainMenuTests : SceneTest
{
    /// <summary>
    /// Tests delete this file to find out whether a step writes the profiles at all.
    /// </summary>
    private string ProfilesFile
    {
        get { return Path.Combine(DataFolder, ProfileManager.ProfilesListFileName); }
    }

    /// <summary>A ProfileManager that reads the saved files afresh.</summary>
    private static ProfileData Reread()
    {
        // Once the current manager is gone, the ActiveProfile read next comes from a new instance
        // and reflects what is on disk.
        Object.Destroy(ProfileManager.Instance.gameObject);
        return ProfileManager.Instance.ActiveProfile;
    }

    [Fact]
    public void AddProfileMenuSendsTheTypedNameOnEnter()
    {
        AddProfileMenuComponent menu = Build<AddProfileMenuComponent>("addProfileMenu");
        SimpleGameComponent receiver = Build<SimpleGameComponent>("profilesList");
        AddProfileMenuComponentLogic menuLogic = (AddProfileMenuComponentLogic)menu.ArchitectureComponentLogic;
        menuLogic.InputCenter = new Vector2(640, 400);
        menuLogic.InputSize = new Vector2(200, 30);
        // Return sends this signal to the receiver, whose handler reads the typed name back from
        // the sender.
        menuLogic.OnEnterSignalReceiver = receiver;
        menuLogic.OnEnterSignal = "profileNameEntered";
        List<string> names = new List<string>();
        receiver.ArchitectureComponentLogic.LogicEventRaised += e =>
        {
            SignalEvent signal = e as SignalEvent;
            if (signal != null && signal.Signal == "profileNameEntered")
            {
                names.Add(((AddProfileMenuComponentLogic)signal.Sender).ActualInputValue);
            }
        };
        menu.gameObject.SetActive(true);
        receiver.gameObject.SetActive(true);
        UnityHost.RunFrame();

        // Focused by its first draw: typing needs no click, and the name stops at ten characters.
        UnityHost.TypeText("Sherlock Holmes");
        UnityHost.RunFrame();
        // The fifteen typed characters of "Sherlock Holmes" are cut to the first ten.
        Assert.Equal("Sherlock H", menuLogic.ActualInputValue);
        UnityHost.PressKey(KeyCode.Return);
        UnityHost.RunFrames(2);
        Assert.Equal(new[] { "Sherlock H" }, names);

        // Backspace leaves "Sherlock ", and the typed "x" fills the line back to ten characters.
        UnityHost.PressKey(KeyCode.Backspace);
        UnityHost.RunFrames(2);
        UnityHost.TypeText("x");
        UnityHost.PressKey(KeyCode.Return);
        UnityHost.RunFrames(2);
        Assert.Equal(new[] { "Sherlock H", "Sherlock x" }, names);

        // With no receiver, Return sends nothing, so the list stays at two names.
        menuLogic.OnEnterSignalReceiver = null;
        UnityHost.PressKey(KeyCode.Return);
        UnityHost.RunFrames(2);
        Assert.Equal(2, names.Count);
    }

    [Fact]
    public void OptionsSlidersSetTheVolumesAndSaveTheProfile()
    {
        OptionsMenuComponent menu = Build<OptionsMenuComponent>("optionsMenu");
        OptionsMenuComponentLogic logic = (OptionsMenuComponentLogic)menu.ArchitectureComponentLogic;
        logic.BarSize = new Vector2(400, 20);
        logic.MusicBarCenter = new Vector2(640, 300);
        logic.SoundsBarCenter = new Vector2(640, 400);
        menu.gameObject.SetActive(true);
        UnityHost.RunFrame();

        // Music bar from x 440 to 840 at y 300 in the 1280x768 layout; the screen's y counts up.
        UnityHost.Click(0, new Vector2(740, 768 - 300));
        UnityHost.RunFrames(2);
        // Clicking at x 740 on the bar that runs from 440 to 840 is (740 - 440) / 400 = 0.75 of
        // the way along.
        Assert.Equal(0.75f, AudioManager.GetAudioCategoryVolume(ProfileData.MusicCategoryName));

        // On a screen half as large again, the sound bar's quarter point lies at 1.5 times its layout point.
        UnityHost.SetScreenSize(1920, 1152);
        UnityHost.RunFrame();
        // The sound bar's quarter point is 440 + 100 = 540 in the layout, x 810 after scaling by
        // 1.5; layout y 400 becomes 600 from the top, which is 552 from the bottom.
        UnityHost.Click(0, new Vector2(540 * 1.5f, 1152 - 400 * 1.5f));
        UnityHost.RunFrames(2);
        Assert.Equal(0.25f, AudioManager.GetAudioCategoryVolume(ProfileData.SoundCategoryName));

        ProfileData saved = Reread();
        Assert.Equal((0.75f, 0.25f), (saved.MusicVolume, saved.SoundVolume));

        // A press beside the bars changes nothing, so nothing is saved.
        File.Delete(ProfilesFile);
        UnityHost.Click(0, new Vector2(100, 100));
        UnityHost.RunFrames(3);
        Assert.False(File.Exists(ProfilesFile));
    }

    [Fact]
    public void ChapterKeysStoreTheChapterAndLoadTheLoadingScreen()
    {
        GameObject cheat = new GameObject("cheat");
        cheat.AddComponent<MainMenuChaptersCheat>();
        UnityHost.RunFrame();

        // D stores GameChapter3 as the profile's scene and loads LoadingScreen.
        UnityHost.PressKey(KeyCode.D);
        UnityHost.RunFrames(2);
        Assert.Equal("GameChapter3", Reread().UnityScene);
        Assert.Equal(new[] { "LoadingScreen" }, UnityHost.LoadedLevels);

        UnityHost.PressKey(KeyCode.J);
        UnityHost.RunFrames(2);
        Assert.Equal("GameChapter7End", Reread().UnityScene);

        File.Delete(ProfilesFile);
        // K neither writes the profile nor loads a level, so the two levels loaded are the ones
        // from D and J.
        UnityHost.PressKey(KeyCode.K);
        UnityHost.RunFrames(2);
        Assert.False(File.Exists(ProfilesFile));
        Assert.Equal(2, UnityHost.LoadedLevels.Count);
    }

    [Fact]
    public void AnalyticsUserIdIsTheProfilePrefixAndTheDeviceId()
    {
        ProfileManager.Instance.ActiveProfile.FolderName = "3";
        new GameObject("analytics").AddComponent<UnityAnalyticsIntegration>();
        UnityHost.RunFrame();

        Assert.NotNull(UnityAnalytics.ProjectId);
        Assert.Equal("3" + SystemInfo.deviceUniqueIdentifier, UnityAnalytics.UserId);
    }
}
