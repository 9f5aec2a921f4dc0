/*
 * Checks profile persistence, the logic orders that query and set profile fields, language pack
 * loading, and audio volume per category. Saved data goes under DataFolder. Reread destroys the
 * current ProfileManager so that the next Instance access reads the profile from disk again, which
 * is how a test proves a change was saved. Logic orders are made as ScriptableObject instances by
 * Order and run through a live component's ArchitectureComponentLogic, with the answer read from
 * LogicOrderFinished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>
/// Profiles on disk, the profile logic orders, localisation and audio.
/// </summary>
public class ProfileTests : SceneTest
{
    /// <summary>A ProfileManager that reads the saved files afresh.</summary>
    private static ProfileData Reread()
    {
        UnityEngine.Object.Destroy(ProfileManager.Instance.gameObject);
        return ProfileManager.Instance.ActiveProfile;
    }

    private static T Order<T>(Action<T> set) where T : BaseLogicOrder
    {
        // The set callback fills the order's fields before the order is handed to
        // ExecuteLogicOrder.
        T order = ScriptableObject.CreateInstance<T>();
        set(order);
        return order;
    }

    [Fact]
    public void ProfileManagerKeepsProfilesAndObjectDataUnderTheActiveFolder()
    {
        ProfileData profile = ProfileManager.Instance.ActiveProfile;
        // A fresh profile has the default name and folder 0, and it holds no object data.
        Assert.Equal(("detective", "0"), (profile.PlayerName, profile.FolderName));
        Assert.Null(ProfileManager.Instance.LoadObjectData("door"));

        profile.PlayerName = "Jane";
        profile.FolderName = "7";
        // The object data is written into the folder the profile names at that moment, 7, as the
        // file check shows. SaveProfilesList stores the new name and folder so the reread finds
        // them.
        ProfileManager.Instance.SaveObjectData("door", new[] { "open", "2" });
        ProfileManager.Instance.SaveProfilesList();
        Assert.True(File.Exists(Path.Combine(DataFolder, "7", "door.xml")));

        profile = Reread();
        Assert.Equal(("Jane", "7"), (profile.PlayerName, profile.FolderName));
        Assert.Equal(new[] { "open", "2" }, ProfileManager.Instance.LoadObjectData("door"));
        // A key that was never saved reads as null.
        Assert.Null(ProfileManager.Instance.LoadObjectData("window"));
    }

    [Fact]
    public void ProfileLogicOrdersAnswerOnS0OrS1AndSaveTheirChanges()
    {
        SimpleGameComponent component = Build<SimpleGameComponent>("graph");
        component.gameObject.SetActive(true);
        UnityHost.RunFrame();
        ArchitectureComponentLogic logic = component.ArchitectureComponentLogic;
        NodeSlotsFlags outSlots = NodeSlotsFlags.None;
        logic.LogicOrderFinished += (order, slots) => outSlots = slots;
        // run resets outSlots, runs the order with S0 as input and returns the slots reported by
        // LogicOrderFinished. It depends on that event being raised during ExecuteLogicOrder; if
        // it is not, run returns None.
        Func<BaseLogicOrder, NodeSlotsFlags> run = order =>
        {
            outSlots = NodeSlotsFlags.None;
            logic.ExecuteLogicOrder(order, NodeSlotsFlags.S0);
            return outSlots;
        };
        // queries(false) asks for each field's new-profile value, and queries(true) asks for the
        // other value. InvLockFlag is inverted because its new-profile value is true, so
        // queries(false) asks for true.
        Func<bool, BaseLogicOrder[]> queries = flag => new BaseLogicOrder[]
        {
            Order<ProfileDifficultyQueryLogicOrder>(o => o.DifficultyQuery = flag ? ProfileDifficultyEnum.Expert : ProfileDifficultyEnum.Normal),
            Order<ProfileDifficultySetFlagQueryLogicOrder>(o => o.DifficultySetFlag = flag),
            Order<ProfileBonusStoryFlagQueryLogicOrder>(o => o.BonusStoryFlag = flag),
            Order<ProfileBonusStoryStartedFlagQueryLogicOrder>(o => o.BonusStartedFlag = flag),
            Order<ProfileInvLockFlagQueryLogicOrder>(o => o.InvLockFlag = !flag),
            Order<ProfileJaneDlgFlagQueryLogicOrder>(o => o.JaneDlgFlag = flag),
            Order<ProfileLocalisationQueryLogicOrder>(o => o.QueryLanguagePackName = flag ? "DE" : "EN"),
        };

        // On a new profile the answers for the defaults are S0 and for the other values S1.
        foreach (BaseLogicOrder query in queries(false))
        {
            Assert.Equal(NodeSlotsFlags.S0, run(query));
        }
        foreach (BaseLogicOrder query in queries(true))
        {
            Assert.Equal(NodeSlotsFlags.S1, run(query));
        }

        BaseLogicOrder[] sets =
        {
            Order<ProfileDifficultySetLogicOrder>(o => o.Difficulty = ProfileDifficultyEnum.Expert),
            Order<ProfileDifficultySetFlagSetLogicOrder>(o => o.Flag = true),
            Order<ProfileBonusStoryFlagSetLogicOrder>(o => o.Flag = true),
            Order<ProfileBonusStoryStartedFlagSetLogicOrder>(o => o.Flag = true),
            Order<ProfileInvLockFlagSetLogicOrder>(o => o.Flag = false),
            Order<ProfileJaneDlgFlagSetLogicOrder>(o => o.Flag = true),
            // A pack that does not exist: the name is kept, and the texts fall back to EN.
            Order<ProfileLocalisationSetLogicOrder>(o => o.LanguagePackName = "DE"),
        };
        // Across all seven sets PackChanged fires once. Since no DE pack exists, the options text
        // is still the EN one.
        int packChanges = 0;
        LocalisationManager.Instance.PackChanged += () => packChanges++;
        foreach (BaseLogicOrder set in sets)
        {
            Assert.Equal(NodeSlotsFlags.S0, run(set));
        }
        Assert.Equal(1, packChanges);
        Assert.Equal("Options", LocalisationManager.GetItem("options"));

        // After rereading, the changed values, including the DE pack name, are loaded. The queries
        // that answered S1 now answer S0, and asking for Normal difficulty now answers S1.
        Reread();
        foreach (BaseLogicOrder query in queries(true))
        {
            Assert.Equal(NodeSlotsFlags.S0, run(query));
        }
        Assert.Equal(NodeSlotsFlags.S1, run(queries(false)[0]));
    }

    [Fact]
    public void LocalisationLoadsTheProfilePackAndFallsBackToEN()
    {
        int changes = 0;
        LocalisationManager.Instance.PackChanged += () => changes++;
        Assert.Equal(("EN", "English"), (LocalisationManager.GetLanguageName(), LocalisationManager.GetLanguageTitle()));
        Assert.Equal("Options", LocalisationManager.GetItem("options"));
        // The intro text shows that line breaks in pack text come back as Environment.NewLine.
        Assert.Contains("night." + Environment.NewLine + "In", LocalisationManager.GetItem("intro"));

        string shipped = UnityHost.ResourcesPath;
        string languages = Path.Combine(DataFolder, "Resources", "Languages");
        Directory.CreateDirectory(languages);
        // EN.xml is copied into the temporary folder so the fallback still finds an EN pack once
        // ResourcesPath points there.
        File.Copy(Path.Combine(shipped, "Languages", "EN.xml"), Path.Combine(languages, "EN.xml"));
        // SK has a name, a title and a #n in its text. BR has no title, and DE has no file at all.
        File.WriteAllText(Path.Combine(languages, "SK.xml"), "<language name=\"SK\" title=\"Slovensky\"><i key=\"options\">Nastavenia#nhry</i></language>");
        File.WriteAllText(Path.Combine(languages, "BR.xml"), "<language name=\"BR\"><i key=\"options\">x</i></language>");
        UnityHost.ResourcesPath = Path.Combine(DataFolder, "Resources");
        try
        {
            ProfileData profile = ProfileManager.Instance.ActiveProfile;
            profile._ADD_STR1 = "SK";
            LocalisationManager.Instance.LoadByProfileLanguagePack();
            Assert.Equal("SK", LocalisationManager.LastLocalisationPack);
            // The #n in the SK text is returned as Environment.NewLine.
            Assert.Equal("Nastavenia" + Environment.NewLine + "hry", LocalisationManager.GetItem("options"));

            // A pack without a title and one that is missing both leave EN in use.
            foreach (string pack in new[] { "BR", "DE" })
            {
                profile._ADD_STR1 = pack;
                LocalisationManager.Instance.LoadByProfileLanguagePack();
                Assert.Equal("EN", LocalisationManager.LastLocalisationPack);
                Assert.Equal("Options", LocalisationManager.GetItem("options"));
            }
            // Every load raises PackChanged, even DE's, which falls back to EN while EN is already
            // in use. SK, BR and DE therefore give 3.
            Assert.Equal(3, changes);
        }
        finally
        {
            // Restoring the shipped path keeps later tests reading the real packs.
            UnityHost.ResourcesPath = shipped;
        }
    }

    [Fact]
    public void AudioManagerPlaysItemsAtTheirCategoryVolume()
    {
        ProfileManager.Instance.ActiveProfile.MusicVolume = 0.3f;
        AudioManager manager = AudioManager.Instance;
        // Music is set to 0.3, and the click plays at 0.7, the sound category's volume on this
        // fresh profile.
        manager.AudioItems.Add(new AudioItem { ID = "theme", Clip = new AudioClip("theme", 60f), Category = ProfileData.MusicCategoryName });
        manager.AudioItems.Add(new AudioItem { ID = "click", Clip = new AudioClip("click", 1f), Category = ProfileData.SoundCategoryName });

        AudioManager.PlaySound("theme");
        AudioManager.PlaySound("click");
        // Each played item has its own AudioSource on the manager, in play order.
        AudioSource[] sources = manager.GetComponents<AudioSource>();
        Assert.Equal(new[] { "theme", "click" }, Array.ConvertAll(sources, source => source.clip.name));
        Assert.Equal(new[] { 0.3f, 0.7f }, Array.ConvertAll(sources, source => source.volume));
        Assert.True(sources[0].isPlaying && sources[1].isPlaying);

        // The playing music follows its category's volume; sounds keep theirs.
        AudioManager.ChangeCategoryVolume(ProfileData.MusicCategoryName, 0.9f);
        Assert.Equal((0.9f, 0.7f), (sources[0].volume, sources[1].volume));
        Assert.Equal(0.9f, AudioManager.GetAudioCategoryVolume(ProfileData.MusicCategoryName));

        AudioManager.StopSound("theme");
        Assert.False(sources[0].isPlaying);
        Assert.True(sources[1].isPlaying);

        // An empty ID and an unknown ID add no source, and stopping an unknown ID does nothing, so
        // two sources remain.
        AudioManager.PlaySound("");
        AudioManager.PlaySound("thunder");
        AudioManager.StopSound("thunder");
        Assert.Equal(2, manager.GetComponents<AudioSource>().Length);
    }

    [Fact]
    public void ProfileDataKeepsItsValuesUsable()
    {
        // Empty or null constructor arguments give the defaults shown. Later empty or null
        // assignments keep the previous value, so the first non-empty values stay.
        ProfileData profile = new ProfileData("", null, "");
        Assert.Equal(("detective", "0", "GameChapter1"), (profile.PlayerName, profile.FolderName, profile.UnityScene));
        profile.PlayerName = "Jane";
        profile.PlayerName = "";
        profile.FolderName = "2";
        profile.FolderName = null;
        profile.UnityScene = "GameChapter2";
        profile.UnityScene = null;
        Assert.Equal(("Jane", "2", "GameChapter2"), (profile.PlayerName, profile.FolderName, profile.UnityScene));

        // Volumes are clamped to the range 0 to 1: 1.4 becomes 1, -0.2 and -3 become 0, and 0.25
        // is kept.
        profile.MusicVolume = 1.4f;
        profile.SoundVolume = -0.2f;
        Assert.Equal((1f, 0f), (profile.MusicVolume, profile.SoundVolume));
        profile.MusicVolume = -3f;
        profile.SoundVolume = 0.25f;
        Assert.Equal((0f, 0.25f), (profile.MusicVolume, profile.SoundVolume));

        // Hint recharge time by difficulty is 4 for Casual, 8 for Normal and 0 for Expert. A value
        // outside the named members also gives 0.
        var recharge = new Dictionary<ProfileDifficultyEnum, float>
        {
            { ProfileDifficultyEnum.Casual, 4f }, { ProfileDifficultyEnum.Normal, 8f },
            { ProfileDifficultyEnum.Expert, 0f }, { (ProfileDifficultyEnum)0, 0f },
        };
        foreach (KeyValuePair<ProfileDifficultyEnum, float> pair in recharge)
        {
            profile.PlayerDifficulty = pair.Key;
            Assert.Equal(pair.Value, profile.QueryHintRechargeTimeInMinigameFromThisProfile());
        }
    }

    [Fact]
    public void LanguagePackKeepsFirstKeysAndAnswersMissingOnesWithAMessage()
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml("<language name=\"EN\" title=\"English\"><i key=\"a\">first</i><i key=\"a\">second</i>"
            + "<i key=\"\">empty</i><i key=\"b\"></i></language>");
        // Of the two entries keyed a, the first wins. The entry with an empty key is not stored,
        // and b's empty text comes back as an empty string.
        LanguagePack pack = new LanguagePack(document);

        Assert.Equal(("EN", "English"), (pack.LanguageName, pack.LanguageTitle));
        Assert.Equal("first", pack.GetItem("a"));
        Assert.Equal("", pack.GetItem("b"));
        // An empty lookup key and an unknown key are each answered with a message string.
        Assert.Equal("Input key is null or empty", pack.GetItem(""));
        Assert.Equal("Key: c is not in current language pack.", pack.GetItem("c"));

        // A comment or an entry without a key is skipped; the rest of the pack still loads.
        document.LoadXml("<language name=\"EN\" title=\"English\"><!-- note --><i>no key</i><i key=\"c\">third</i></language>");
        Assert.Equal("third", new LanguagePack(document).GetItem("c"));
    }
}
