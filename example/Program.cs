/*
 * Builds the game's two scenes in code and runs them one frame for each line of text. Start
 * registers the scene builders, queues the menu and steps once. Each Feed clears the held input,
 * applies either a button click or a list of input words, steps, then prints every non-empty Text
 * in scene order. Application.quitting raises the shared quit flag, which ends Main's loop.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does the Unity engine's part for the game: makes its scenes, runs the frame loop of the stand-in,
// one step for each line of standard input, and prints the UI texts.
public static class Program
{
    public static bool quit;

    /// <summary>
    /// The static constructor subscribes once per process, so calling Start again, as the tests do,
    /// adds no second handler.
    /// </summary>
    static Program() => Application.quitting += () => quit = true;

    public static void Main()
    {
        Start();
        for (string line; !quit && (line = Console.ReadLine()) != null;)
            Feed(line);
    }

    public static void Start()
    {
        // Cleared so that Start can begin a new game after Exit has raised it.
        quit = false;
        // Index 0 is the menu and index 1 the level; the Play button's sceneid of 1 depends on
        // this order.
        SceneManager.scenes = new Action[] { Menu, Level };
        // Where PlayerControler takes the pointer to be before its first step.
        Input.mousePosition = new Vector3(255, 255, 0);
        // This only records the index; the menu is built, and sent Start, at the end of the
        // following step.
        SceneManager.LoadScene(0);
        PlayerLoop.Step();
    }

    public static void Feed(string line)
    {
        // Keys and axes are held for one line only, while the mouse position stays until a later
        // line sets it.
        Input.state.Clear();
        // The text after "click " names a GameObject; its Button's listeners run before the step.
        if (line.StartsWith("click "))
            GameObject.Find(line.Substring(6)).GetComponent<Button>().onClick.Invoke();
        else
            foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                var pair = word.Split('=');
                // A word such as mouse=615,255 sets the pointer to (615, 255), Vertical=1 sets
                // that axis to 1, and a bare word such as E counts as 1.
                if (pair[0] == "mouse")
                {
                    var xy = pair[1].Split(',');
                    Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
                }
                else
                    Input.state[pair[0]] = pair.Length > 1 ? float.Parse(pair[1]) : 1;
            }
        PlayerLoop.Step();
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            if (text.text != "")
                Console.WriteLine(text.text);
    }

    static void Menu()
    {
        var play = new GameObject("Play").AddComponent<SceneSelect>();
        play.yourButton = play.gameObject.AddComponent<Button>();
        play.sceneid = 1;
        var exit = new GameObject("Exit").AddComponent<Exit>();
        exit.yourButton = exit.gameObject.AddComponent<Button>();
    }

    static void Level()
    {
        var player = new GameObject("Player");
        var controler = player.AddComponent<PlayerControler>();
        controler.characterController = player.AddComponent<CharacterController>();
        controler.timerText = new GameObject("Timer").AddComponent<Text>();
        controler.PressButtonText = new GameObject("Prompt").AddComponent<Text>();
        var arrow = player.AddComponent<ArrowPointer>();
        arrow.texture = new Texture2D(128, 128) { name = "arrow" };
        arrow.cameraa = new GameObject("Arrow camera");
        // Parented so that the camera keeps to the player's position as the player moves, while
        // its rotation stays its own.
        arrow.cameraa.transform.parent = player.transform;
        arrow.obj = Collider("Start", "Button", new Vector3(0, 0, 2));
        arrow.finishButton = Collider("Finish", "Finish", new Vector3(5, 0, 0));

        var portals = new[] { Collider("Portal A", null, new Vector3(-2, 0, 0)), Collider("Portal B", null, new Vector3(-2, 0, 10)) };
        var textures = new GameObject("Portal textures").AddComponent<PortalTextureSetpup>();
        for (int i = 0; i < 2; i++)
        {
            var tp = portals[i].AddComponent<PlayerTP>();
            tp.player = player;
            tp.reciever = portals[1 - i];
            // Sets the player down beyond the other portal, going on the way it went in.
            tp.offset = new Vector3(i == 0 ? 1.5f : -1.5f, 0, 0);
            var view = new GameObject(portals[i].name + " camera").AddComponent<PortalCamera>();
            view.player = player.transform;
            view.lookAtPortal = portals[i].transform;
            view.portalTo = portals[1 - i].transform;
            // Cameras and materials are added in the same loop pass, so cams[i] and mats[i] share
            // an index.
            textures.cams.Add(view.gameObject.AddComponent<Camera>());
            textures.mats.Add(new Material());
        }
    }

    /// <summary>
    /// Each object gets a SphereCollider of radius 0.5, which both Physics.Raycast and
    /// CharacterController.Move test; the portals are given a null tag.
    /// </summary>
    static GameObject Collider(string name, string tag, Vector3 position)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = position;
        o.AddComponent<SphereCollider>();
        return o;
    }
}
