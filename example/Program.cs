// The start: a console host doing the engine's part and no more. It builds the main-menu scene out
// of the project's real classes, as the engine would load one, activates it, runs frames and turns
// the lines read on standard input into host input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // The saved profiles go to the folder named by the first argument, else ./saves.
        UnityHost.PersistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "saves");
        Console.WriteLine("persistent data: " + UnityHost.PersistentDataPath);
        Application.LoadLevel("MainMenu");

        GameObject scene = new GameObject("MainMenu");
        // The scene stays inactive while its components are added and configured, and is switched
        // on only at SetActive(true) after all of them are set.
        scene.SetActive(false);

        // The managers, as the scene's scripts reach them.
        ProfileManager profiles = ProfileManager.Instance;
        LocalisationManager localisation = LocalisationManager.Instance;
        InputManager input = InputManager.Instance;

        SimpleGamePart part = scene.AddComponent<SimpleGamePart>();
        part.ArchitectureComponentID = "MainMenuPart";
        part.LayerComponentSize = new Vector2(1280, 768);

        // The receiver is made before the add-profile menu so it can be handed over as
        // OnEnterSignalReceiver further down.
        SimpleGameComponent receiver = Child<SimpleGameComponent>(scene, "ProfileNameReceiver");
        // Every logic event of the receiver reaches this handler. It prints only when the event is
        // a SignalEvent sent by an AddProfileMenuComponentLogic, and ignores any other event.
        receiver.ArchitectureComponentLogic.LogicEventRaised += logicEvent =>
        {
            SignalEvent signal = logicEvent as SignalEvent;
            AddProfileMenuComponentLogic sender = logicEvent.Sender as AddProfileMenuComponentLogic;
            if (signal != null && sender != null)
            {
                Console.WriteLine("signal '" + signal.Signal + "' reached " + receiver.ArchitectureComponentID + ": \"" + sender.ActualInputValue + "\"");
            }
        };

        AddProfileMenuComponent addProfile = Child<AddProfileMenuComponent>(scene, "AddProfileMenu");
        // The cast expects the menu's logic to be an AddProfileMenuComponentLogic and throws
        // InvalidCastException otherwise.
        AddProfileMenuComponentLogic addProfileLogic = (AddProfileMenuComponentLogic)addProfile.ArchitectureComponentLogic;
        addProfileLogic.InputCenter = new Vector2(640, 300);
        addProfileLogic.InputSize = new Vector2(200, 30);
        // The menu is pointed at the receiver above, whose handler prints this signal name with
        // the typed ActualInputValue.
        addProfileLogic.OnEnterSignalReceiver = receiver;
        addProfileLogic.OnEnterSignal = "profileNameEntered";

        OptionsMenuComponent options = Child<OptionsMenuComponent>(scene, "OptionsMenu");
        OptionsMenuComponentLogic optionsLogic = (OptionsMenuComponentLogic)options.ArchitectureComponentLogic;
        optionsLogic.BarSize = new Vector2(400, 20);
        optionsLogic.MusicBarCenter = new Vector2(640, 400);
        optionsLogic.SoundsBarCenter = new Vector2(640, 450);

        Attach<MainMenuChaptersCheat>(scene, "ChaptersCheat");
        Attach<UnityAnalyticsIntegration>(scene, "Analytics");

        scene.SetActive(true);

        // The title is added to the live scene, so its setters reach the text controller under it.
        GameObject titleObject = new GameObject("MainMenuTitle");
        titleObject.transform.parent = scene.transform;
        Attach<PlaneTextObjectControll>(titleObject, "MainMenuTitleText");
        PlaneTextObject title = titleObject.AddComponent<PlaneTextObject>();
        title.ArchitectureComponentID = "MainMenuTitle";
        title.Font = new Font("Arial") { material = new Material(Shader.Find("GUI/Text Shader")) };
        title.TextAsKey = true;
        title.Text = "mainMenuTitle";
        // One frame runs before the title's TextMesh text is read back and printed.
        UnityHost.RunFrame();
        Console.WriteLine("title shows: " + title.GetComponentInChildren<TextMesh>().text);

        // Levels loaded before this point are not printed; only loads that follow input commands
        // are.
        int levelsSeen = UnityHost.LoadedLevels.Count;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A count of 2 keeps the command word apart from the rest: "click 100 200" gives
            // "click" and the argument "100 200". A blank line gives one empty word that matches
            // the empty case.
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string argument = words.Length > 1 ? words[1] : string.Empty;
            switch (words[0])
            {
                case "type":
                    UnityHost.TypeText(argument);
                    UnityHost.RunFrame();
                    break;
                case "key":
                    KeyCode key;
                    // Key names match without regard to case, so "return" and "Return" give the
                    // same KeyCode.
                    if (!Enum.TryParse(argument, true, out key))
                    {
                        Console.WriteLine("unknown key: " + argument);
                        break;
                    }
                    UnityHost.PressKey(key);
                    UnityHost.RunFrames(2);
                    break;
                case "click":
                case "rclick":
                    string[] point = argument.Split(' ');
                    float x, y;
                    // Exactly two space-separated numbers are needed; a double space as in "click
                    // 100  200" yields three parts and is rejected.
                    if (point.Length != 2 || !float.TryParse(point[0], out x) || !float.TryParse(point[1], out y))
                    {
                        Console.WriteLine("click wants X Y: " + line);
                        break;
                    }
                    // Button 0 is used for click and 1 for rclick.
                    UnityHost.Click(words[0] == "click" ? 0 : 1, new Vector2(x, y));
                    UnityHost.RunFrames(2);
                    break;
                case "frames":
                    int frames;
                    if (!int.TryParse(argument, out frames))
                    {
                        Console.WriteLine("frames wants N: " + line);
                        break;
                    }
                    UnityHost.RunFrames(frames);
                    break;
                case "quit":
                    return 0;
                case "":
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
            // After every line, accepted or not, each level added since the last check is printed
            // once and levelsSeen moves past it.
            for (; levelsSeen < UnityHost.LoadedLevels.Count; levelsSeen++)
            {
                Console.WriteLine("level loaded: " + UnityHost.LoadedLevels[levelsSeen]);
            }
        }
        // End of input leaves the loop and exits with 0, the same code as quit.
        return 0;
    }

    /// <summary>
    /// Attaches T on a new child named id and gives it that id as ArchitectureComponentID, so the
    /// object name and the ID agree.
    /// </summary>
    private static T Child<T>(GameObject parent, string id) where T : BaseArchitectureComponent
    {
        T component = Attach<T>(parent, id);
        component.ArchitectureComponentID = id;
        return component;
    }

    /// <summary>
    /// Makes a new GameObject named name, parents it under parent and adds T to it.
    /// </summary>
    private static T Attach<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }
}
