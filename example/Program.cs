// The host's part, which Unity's editor and player do for the real game: it makes the two scenes'
// objects, prefabs and field values in code, with blank placeholder textures and clips, reads
// typed commands as the player's input, and shows what the player would see.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
    /// <summary>
    /// Printed for any line that matches no command, including a click on a name that no live
    /// object has.
    /// </summary>
    private const string Usage = "usage: key A|D|Left|Right, tap X Y, click NAME, frames N, show";

    public static void Main() {
        Start();
        // Reads until standard input ends, when ReadLine gives null, running each line as one
        // command.
        for (string line; (line = Console.ReadLine()) != null;) {
            Run(line);
        }
    }

    public static void Start() {
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Game"] = Game;
        // Both builders must be registered first: Load looks the scene up by name, clears the
        // scene, runs the builder and then sends Awake. The Game scene is later loaded by name
        // from the same dictionary.
        Engine.Load("MainMenu");
    }

    /// <summary>
    /// Runs one command, each input lasting one frame of 1/60 s.
    /// </summary>
    public static void Run(string line) {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Everything after the first word, joined by single spaces, so "click Main Camera" finds
        // the object whose name has a space.
        string argument = string.Join(" ", words.Skip(1));
        if (words.Length == 2 && words[0] == "key" && new[] { "A", "D", "Left", "Right" }.Contains(argument)) {
            // "Left" becomes LeftArrow, while "A" and "D", one letter long, parse as they are.
            Input.keyDown = Enum.Parse<KeyCode>(argument.Length > 1 ? argument + "Arrow" : argument);
            Engine.Frame();
        } else if (words.Length == 3 && words[0] == "tap" && int.TryParse(words[1], out int x) && int.TryParse(words[2], out int y)) {
            // Tap coordinates count y from the top, but Input.mousePosition counts it from the
            // bottom: "tap 770 20" gives (770, 580). The engine flips it back for Event.
            Input.mousePosition = new Vector3(x, Screen.height - y, 0);
            // A tap hovers no object, so only GUI rects and scripts reading the mouse see it. An
            // object hovered by an earlier click gets OnMouseExit.
            Input.mouseOver = null;
            Input.buttonDown = true;
            Engine.Frame();
        } else if (words.Length > 1 && words[0] == "click" && GameObject.Find(argument) is GameObject target) {
            // mouseOver stays set after this frame, so the object gets OnMouseOver each later
            // frame until a tap or a scene load clears it.
            Input.mouseOver = target;
            Input.buttonDown = true;
            Engine.Frame();
        } else if (words.Length == 2 && words[0] == "frames" && int.TryParse(words[1], out int frames)) {
            // A count of zero or less runs no frame.
            for (int i = 0; i < frames; i++) {
                Engine.Frame();
            }
        } else if (line.Trim() == "show") {
            GUI.drawn.ForEach(Console.WriteLine);
            foreach (var o in Engine.live) {
                var shown = o.GetComponent<Renderer>();
                // Cameras print with their size. Other objects print only with an enabled
                // renderer, so objects carrying only scripts are never shown.
                if (o.camera != null) {
                    Console.WriteLine($"camera {o.name} at {o.transform.position} size {o.camera.orthographicSize:0.##}");
                } else if (shown != null && shown.enabled) {
                    var offset = shown.material.mainTextureOffset;
                    // The scroll shows only when the texture offset's y is non-zero, to four
                    // decimals.
                    Console.WriteLine($"{o.name} at {o.transform.position}" + (offset.y != 0 ? $" scrolled {offset.y:0.####}" : ""));
                }
            }
        } else {
            Console.WriteLine(Usage);
        }
    }

    private static void MainMenu() {
        var nut = Make<GreenNutScript>("GreenNut", 0, 0);
        nut.Owl = Make<Animator>("Owl", 0, 3).transform;
        nut.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "GreenNut" };
        nut.gameObject.AddComponent<Renderer>();
        Make<FacebookScript>("Facebook", -3, -4).gameObject.AddComponent<Renderer>();
        Make<TwitterScript>("Twitter", 3, -4).gameObject.AddComponent<Renderer>();
        var scores = Make<ScoresScript>("Scores", 0, 0);
        // Rows at y 3, 2, 1 and -1, each score at x 2.
        scores.FirstScore = Digits("FirstScore", 3);
        scores.SecondScore = Digits("SecondScore", 2);
        scores.ThirdScore = Digits("ThirdScore", 1);
        scores.YourScore = Digits("YourScore", -1);
        scores.YourScoreBoard = Make<Renderer>("YourScoreBoard", 1.5f, -1).transform;
    }

    /// <summary>
    /// A score tagged with its name, with its own ten digit prefabs, Zero to Nine, tagged with the
    /// name and "Number", which the score removes before it shows a new number.
    /// </summary>
    private static Transform Digits(string name, float y) {
        var score = Make<Score>(name, 2, y);
        score.tag = name;
        // Each public Transform field of Score gets its own prefab, named after the field, and
        // that name is what its clones print.
        foreach (var digit in typeof(Score).GetFields().Where(f => f.FieldType == typeof(Transform))) {
            var prefab = Prefab<Renderer>(digit.Name);
            prefab.tag = name + "Number";
            digit.SetValue(score, prefab.transform);
        }
        return score.transform;
    }

    private static void Game() {
        // orthographicSize 11.5 is half the view's height in world units. The position is then
        // reset to z -10.
        var camera = Make<Camera>("Main Camera", 0, 9);
        camera.orthographicSize = 11.5f;
        camera.transform.position = new Vector3(0, 9, -10);
        var view = camera.gameObject.AddComponent<MainCameraScript>();

        var squirrel = Make<SquirrelScript>("Squirrel", 3.9f, 2);
        squirrel.tag = "Squirrel";
        squirrel.gameObject.AddComponent<Animator>();
        squirrel.gameObject.AddComponent<Renderer>();
        squirrel.gameObject.AddComponent<Collider2D>().size = new Vector2(0.9f, 1);
        squirrel.gameObject.AddComponent<AudioSource>();
        // Its Texture and AudioClip fields get placeholders. The clips have length 0, so isPlaying
        // turns false as soon as Play returns.
        squirrel.SquirrelSounds = Blank(squirrel.gameObject.AddComponent<SquirrelSoundsScript>());
        view.Squirrel = squirrel.transform;
        squirrel.MainCamera = camera.transform;

        var bar = Blank(Make<ProgressBarScript>("ProgressBar", 0, 0));
        bar.Squirrel = squirrel.transform;
        squirrel.Progress = bar.transform;

        var tree = Make<TreeScript>("Tree", 0, 0);
        tree.ProgressBar = bar.transform;
        tree.MainCamera = camera.transform;
        foreach (var field in typeof(TreeScript).GetFields().Where(f => f.Name.StartsWith("Stump"))) {
            field.SetValue(tree, Prefab<StumpScript>(field.Name).transform);
        }
        int side = 0;
        // Sides alternate in the order GetFields returns the Branch fields: the first is
        // BranchLeft, the next BranchRight.
        foreach (var field in typeof(TreeScript).GetFields().Where(f => f.Name.StartsWith("Branch"))) {
            var branch = Prefab<BranchScript>(field.Name);
            branch.tag = side++ % 2 == 0 ? "BranchLeft" : "BranchRight";
            branch.gameObject.AddComponent<Collider2D>().size = new Vector2(2, 1);
            // Each branch has its own BrokenBranch template. Instantiate remaps only references to
            // a clone's own parts, so cloned branches keep pointing at it.
            branch.BrokenBranch = Prefab<Renderer>("BrokenBranch").transform;
            field.SetValue(tree, branch.transform);
        }
        var cone = Prefab<ConeScript>("Cone");
        cone.tag = "Cone";
        cone.gameObject.AddComponent<Collider2D>();
        tree.Cone = cone.transform;

        var background = Make<Parallax>("Background", 0, 0);
        background.Speed = 10;
        background.gameObject.AddComponent<Renderer>();
    }

    /// <summary>
    /// Every new GameObject joins Engine.live when constructed, so anything made while a scene
    /// builder runs is in that scene.
    /// </summary>
    private static T Make<T>(string name, float x, float y) where T : Component, new() {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        return o.AddComponent<T>();
    }

    /// <summary>
    /// A template for Instantiate, shown when cloned.
    /// </summary>
    private static T Prefab<T>(string name) where T : Component, new() {
        // Removed from live, the template gets no messages and Find cannot see it. A Renderer is
        // added only when T brought none, so its clones show.
        var part = Make<T>(name, 0, 0);
        Engine.Prefab(part.gameObject);
        if (part.renderer == null) {
            part.gameObject.AddComponent<Renderer>();
        }
        return part;
    }

    /// <summary>
    /// Fills each texture and clip field with a blank placeholder named after the field.
    /// </summary>
    private static T Blank<T>(T script) where T : Component {
        // Only public instance fields whose type is exactly Texture or AudioClip are filled. Other
        // fields keep their values.
        foreach (var field in typeof(T).GetFields()) {
            if (field.FieldType == typeof(Texture)) {
                field.SetValue(script, new Texture { name = field.Name });
            } else if (field.FieldType == typeof(AudioClip)) {
                field.SetValue(script, new AudioClip { name = field.Name });
            }
        }
        return script;
    }
}
