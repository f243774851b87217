// The host's part, what Unity's player and the scene files do: builds each scene from the game's classes,
// sets their public fields as the scene would, reads one command a line, runs frames and prints the screen.
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
    const int framesPerCommand = 25; // half a second of game time
    const float trackStart = -3, trackEnd = 18; // the part of the track that the screen shows, one column a unit

    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // Without an argument the menu is built; any other name must be one of the four registered
        // below, because LoadScene looks it up in Engine.scenes by key.
        Start(args.Length > 0 ? args[0] : "Menu");
        Console.Write(Screen());
        // The loop reads until the end of input, and each command's screen is printed after its
        // frames have run.
        for (string line; (line = Console.ReadLine()) != null;) Console.Write(Command(line));
    }

    public static void Start(string scene)
    {
        // These entries must exist before LoadScene is called; assigning by key makes a second
        // call to Start harmless, which the tests rely on. "dino" builds level 1 with a Dinosaur
        // in place of a malePerson.
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["lv1"] = () => Level(1, false);
        Engine.scenes["lv2"] = () => Level(2, false);
        Engine.scenes["dino"] = () => Level(1, true);
        SceneManager.LoadScene(scene);
    }

    // An empty line lets time pass, `space` and `esc` press that key, any other word clicks that button.
    public static string Command(string line)
    {
        line = line.Trim();
        // Press only queues the key: Engine.Frame moves it into keysDown on the first of the
        // frames below, so the game sees it for exactly one frame.
        if (line == "space") Engine.Press(KeyCode.Space);
        else if (line == "esc") Engine.Press(KeyCode.Escape);
        else if (line != "")
        {
            // A word is matched by object name among active objects, and the first one with an
            // enabled Button wins. In lv2, "1" names both the answer button and its number label;
            // the label has no Button, so the null it gives fails the pattern and the button is
            // chosen. A word that matches nothing still lets time pass.
            var button = Engine.objects.Where(o => o.name == line && o.activeInHierarchy).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b is { enabled: true });
            // An exception from the click is logged instead of thrown, so the frames below still
            // run and a screen is still returned.
            try { button?.onClick(); }
            catch (Exception e) { Debug.Log(e); }
        }
        // 25 frames of 0.02 s each make half a second of game time.
        for (int i = 0; i < framesPerCommand; i++) Engine.Frame();
        return Screen();
    }

    public static string Screen()
    {
        var shown = Engine.objects.Where(o => o.activeInHierarchy).ToList();
        // Covers x from -3 to 18, so it has 22 columns.
        var track = new string('_', (int)(trackEnd - trackStart) + 1).ToCharArray();
        // The player first, then cacti and question items, then scenery: the first one stands in a column.
        foreach (var o in shown.Where(o => o.GetComponent<Movement>() != null || o.GetComponent<Rigidbody2D>() != null)
                     .OrderBy(o => o.GetComponent<Rigidbody2D>() == null).ThenBy(o => o.tag == "Untagged"))
        {
            // The player at x 0 lands in column 3 and a cactus spawned at x 10 lands in column 13.
            // The question spawn at x 17.5 gives 20.5, which MathF.Round takes to the even 20.
            int column = (int)MathF.Round(o.transform.position.x - trackStart);
            // Objects off either end are skipped, and a column that is already drawn keeps its
            // first character.
            if (column < 0 || column >= track.Length || track[column] != '_') continue;
            // On the ground the player rests at y 0.5, so a height above 0.55 means it is in the
            // air.
            track[column] = o.GetComponent<Rigidbody2D>() != null ? (o.transform.position.y > 0.55f ? '^' : '@')
                : o.tag == "Cactus" ? '#' : o.tag == "question" ? '?' : '~';
        }
        var screen = new StringBuilder($"== {Engine.sceneName} ==\n");
        // The track is printed only while a body is shown, so the menu screen has no track line.
        if (shown.Any(o => o.GetComponent<Rigidbody2D>() != null)) screen.Append($"track: {new string(track)}\n");
        foreach (var text in shown.Select(o => o.GetComponent<Text>()).Where(t => t != null))
            screen.Append($"{text.gameObject.name}: {text.text}\n");
        var buttons = shown.Select(o => o.GetComponent<Button>()).Where(b => b != null).Select(b =>
            b.gameObject.name + (b.GetComponent<Image>().color == Color.green ? "(green)" : "") + (b.enabled ? "" : "(disabled)"));
        if (buttons.Any()) screen.Append($"buttons: {string.Join(" ", buttons)}\n");
        return screen.Append('\n').ToString();
    }

    static void Menu()
    {
        var global = new GameObject("Global").AddComponent<Global>();
        Label(null, "用藥安全", "選擇題數 5 或 10");
        MakeButton(null, "5", global.SetFiveRounds);
        MakeButton(null, "10", global.SetTenRounds);
    }

    static void Level(int level, bool dino)
    {
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.level = level;
        // These fields are set while the scene is built, before the first Frame calls any Start,
        // so the game's scripts see them from their first frame.
        manager.spawnTime = 3;
        manager.QuestionshowTime = 6;
        // Centred at x 7 and 30 wide, the ground spans -8 to 22, wider than the shown track, and
        // its top is at y 0.
        Box(Place(new GameObject("ground"), 7, -0.5f), 30, 1, false);
        // The player's bottom at 0.5 - 0.5 = 0 sits exactly on the ground's top, so it starts
        // grounded.
        var player = Box(Place(new GameObject("player"), 0, 0.5f), 1, 1, false);
        player.AddComponent<Rigidbody2D>();
        if (dino)
        {
            var dinosaur = player.AddComponent<Dinosaur>();
            dinosaur.jump = 7;
            dinosaur.manager = manager;
        }
        else
        {
            var person = player.AddComponent<malePerson>();
            person.jump = 7;
            person.manager = manager;
        }
        // The cactus gets a solid collider and the question item gets a trigger collider.
        manager.cactus = Prefab("cactus", "Cactus", false);
        manager.cactusSpawnPosition = Place(new GameObject("cactusSpawn"), 10, 0.5f);
        manager.conis = Prefab("question", "question", true);
        // These spawn points fall in columns 13 and 20 of the track.
        manager.conisPosition = Place(new GameObject("questionSpawn"), 17.5f, 0.5f);
        // The cloud has a Movement but no collider or tag, so it is drawn as '~' and never
        // collides.
        Move(Place(new GameObject("cloud"), 5, 3), 3);

        manager.QuestionScene = Panel("QuestionScene", "");
        // Screen prints this label as "Question: ", which the tests look for to tell that a
        // question is open.
        var question = Label(manager.QuestionScene, "Question", "");
        if (level == 1)
        {
            manager.QuestionScene.AddComponent<QuizTextView>().textObject = question;
            manager.Lv1botton1 = MakeButton(manager.QuestionScene, "O", manager.Questiontrue);
            manager.Lv1botton2 = MakeButton(manager.QuestionScene, "X", manager.Questionfales);
        }
        else
        {
            var quiz = manager.QuestionScene.AddComponent<MedicineQuiz>();
            quiz.QuestionObject = question;
            var select = manager.QuestionScene.AddComponent<button>();
            Action[] answers = { manager.QuestionN1, manager.QuestionN2, manager.QuestionN3, manager.QuestionN4 };
            var buttons = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                // The action is copied into a local because the lambda would otherwise capture the
                // loop variable i, which is 4 once the loop ends.
                var answer = answers[i];
                // Each answer button calls select.select() before the manager's answer method.
                buttons[i] = MakeButton(manager.QuestionScene, $"{i + 1}", () => { select.select(); answer(); });
            }
            (manager.Lv2botton1, manager.Lv2botton2, manager.Lv2botton3, manager.Lv2botton4) = (buttons[0], buttons[1], buttons[2], buttons[3]);
            // These labels are children of their buttons, so Screen shows them as lines such as
            // "3: ..." only while the question panel is active.
            quiz.number1 = Label(buttons[0], "1", "");
            quiz.number2 = Label(buttons[1], "2", "");
            quiz.number3 = Label(buttons[2], "3", "");
            quiz.number4 = Label(buttons[3], "4", "");
        }
        manager.GameOverScene = Panel("GameOverScene", "遊戲結束");
        MakeButton(manager.GameOverScene, "restart", manager.Restart);
        manager.Escmain = Panel("Escmain", "暫停");
        MakeButton(manager.Escmain, "continue", manager.keep_going);
        manager.Win_Scene = Panel("Win_Scene", "恭喜過關");
        MakeButton(manager.Win_Scene, "menu", manager.Win);
        MakeButton(manager.Win_Scene, "next", manager.Next);
        // Hiding a panel also hides its children through activeInHierarchy, so their buttons can
        // neither be shown nor clicked.
        foreach (var panel in new[] { manager.QuestionScene, manager.GameOverScene, manager.Escmain, manager.Win_Scene })
            panel.SetActive(false);
    }

    static GameObject Place(GameObject o, float x, float y, GameObject parent = null)
    {
        o.transform.position = new Vector2(x, y);
        // A null parent leaves the object at the top level. Position here is a world position, so
        // labels and buttons all sit at (0, 0).
        o.transform.parent = parent?.transform;
        return o;
    }

    static GameObject Box(GameObject o, float width, float height, bool trigger)
    {
        var box = o.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return o;
    }

    static GameObject Move(GameObject o, float speed)
    {
        var movement = o.AddComponent<Movement>();
        movement.movementSpeed = speed;
        // The scrolling range is given as the shown track, from its right end at 18 to its left
        // end at -3.
        movement.startPosition = trackEnd;
        movement.endPosition = trackStart;
        return o;
    }

    // Kept out of the scene: only copied by Instantiate.
    static GameObject Prefab(string name, string tag, bool trigger)
    {
        var prefab = Move(Box(new GameObject(name) { tag = tag }, 1, 1, trigger), 5);
        // The GameObject constructor has already added the prefab to the scene, so it is removed
        // again. It then runs no scripts, takes no part in physics and is not drawn, while its
        // Instantiate copies join the scene.
        Engine.objects.Remove(prefab);
        return prefab;
    }

    static GameObject Panel(string name, string title)
    {
        var panel = new GameObject(name);
        // The title label takes the panel's name, so the game-over panel prints as "GameOverScene:
        // 遊戲結束".
        if (title != "") Label(panel, name, title);
        return panel;
    }

    static GameObject Label(GameObject parent, string name, string text)
    {
        var label = Place(new GameObject(name), 0, 0, parent);
        label.AddComponent<Text>().text = text;
        return label;
    }

    static GameObject MakeButton(GameObject parent, string name, Action click)
    {
        var made = Place(new GameObject(name), 0, 0, parent);
        made.AddComponent<Image>();
        made.AddComponent<Button>().onClick = click;
        return made;
    }
}
