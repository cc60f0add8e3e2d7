// Does the engine's part: lays out the game's scene in code and plays it from typed lines.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static Player player;
    public static gameControler controller;
    public static buttons menuButtons;

    public static void Main()
    {
        Scene();
        string line;
        // The quit flag is read before each ReadLine, so a "quit" line still prints its status and
        // then the loop stops; end of input, where ReadLine gives null, stops it too.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Play(line));
        }
    }

    public static void Scene()
    {
        // Emptied first so that each call, as every test makes, starts fresh and Play's tag counts
        // see no object of an earlier scene.
        Engine.scene.Clear();
        // Untagged holders of size zero, so Frame gives them no collider; the menu's active flag
        // is what Play reports as shown or hidden.
        GameObject menu = Add(null, 0, 0, 0, 0), icon = Add(null, 0, 0, 0, 0), game = Add(null, 0, 0, 0, 0);
        Sprite soundOn = new Sprite { name = "soundOn" };
        icon.AddComponent<Image>().sprite = soundOn;
        AudioSource music = new AudioSource();
        // The same two text objects go to the player and to the kit template, so both write into
        // one score display and one heart display.
        TextMeshProUGUI points = new TextMeshProUGUI { text = "points:0" }, hearts = new TextMeshProUGUI { text = "♡♡♡" };
        controller = game.AddComponent<gameControler>();

        player = Add("Player", 0, 0, 1, 1).AddComponent<Player>();
        player.score = 0;
        player.scoredisplay = points;
        player.livesdisplay = hearts;
        player.start = menu;
        player.gameController = controller;
        player.anim = new Animator();
        player.pointSound = new AudioSource();
        player.hitHurtSn = new AudioSource();
        player.Apteka = new AudioSource();
        player.musica = music;

        controller.player = player;
        controller.scoreUntilNewEnemy = 25;
        // Templates stay out of Engine.scene, so Frame never runs them and the tag counts skip
        // them; live enemies and kits are copies made by Instantiate.
        controller.enemy = Add("enemy", 0, 0, 1, 1, false);
        enemy chaser = controller.enemy.AddComponent<enemy>();
        chaser.speed = 4;
        chaser.start = menu;
        controller.aptechka = Add("aptechka", 0, 0, 1, 1, false);
        aptechka kit = controller.aptechka.AddComponent<aptechka>();
        kit.start = menu;
        kit.livesdisplay = hearts;
        kit.scoredisplay = points;

        menuButtons = game.AddComponent<buttons>();
        menuButtons.gameController = controller;
        menuButtons.start = menu;
        menuButtons.musica = music;
        menuButtons.isMusicaPlaying = true;
        menuButtons.soundOn = soundOn;
        menuButtons.soundOff = new Sprite { name = "soundOff" };
        menuButtons.music = icon;

        // Twenty-five one-unit squares on y 0 at x 2 to 26, a row the player walks into from the
        // centre by holding D.
        for (int i = 0; i < 25; i++)
        {
            Add("square", 2 + i, 0, 1, 1);
        }
        // The arena holds every spot where gameControler drops a kit: x in -100..99, y in -20..19.
        Add("Wall1", 0, 22, 205, 1);
        Add("Wall1", 0, -22, 205, 1);
        Add("Wall1", -102, 0, 1, 45);
        Add("Wall1", 102, 0, 1, 45);
    }

    /// <summary>
    /// A width of zero means no collider in Frame, and inScene false builds the object without
    /// adding it to the scene.
    /// </summary>
    static GameObject Add(string tag, float x, float y, float width, float height, bool inScene = true)
    {
        GameObject obj = new GameObject { tag = tag, size = new Vector2(width, height) };
        obj.transform.position = new Vector2(x, y);
        if (inScene)
        {
            Engine.scene.Add(obj);
        }
        return obj;
    }

    // One typed line, as README.md tells; returns what the screen shows.
    public static string Play(string line)
    {
        // Exact lines are matched first; any other line acts only in the "keys frames" form, so
        // "w" alone or "w x" changes nothing and just reports.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (line == "play")
        {
            menuButtons.startgame();
        }
        else if (line == "music")
        {
            menuButtons.changeMusica();
        }
        else if (line == "quit")
        {
            menuButtons.quitgame();
        }
        else if (words.Length == 2 && int.TryParse(words[1], out int frames))
        {
            // Each letter that names a KeyCode is held, so "wd" holds W and D and "-" holds
            // nothing; Enum.TryParse also accepts digits as numeric values, so "0" holds W.
            foreach (char key in words[0].ToUpperInvariant())
            {
                if (Enum.TryParse(key.ToString(), out KeyCode code))
                {
                    Input.held.Add(code);
                }
            }
            // Each frame is 0.02 s, so "d 10" simulates 0.2 s; a count of zero or below runs no
            // frame.
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame(0.02f);
            }
            Input.held.Clear();
        }
        Vector2 at = player.transform.position;
        // Invariant culture keeps the decimal point a dot, and 0.## gives at most two decimals, so
        // 1.6 and 0 print without trailing zeros; the counts see only active scene objects.
        return FormattableString.Invariant($"{player.scoredisplay.text} {player.livesdisplay.text} at ({at.x:0.##}, {at.y:0.##}) menu:{(player.start.active ? "shown" : "hidden")} music:{(player.musica.isPlaying ? "on" : "off")} pitch:{player.musica.pitch} icon:{menuButtons.music.GetComponent<Image>().sprite.name} enemies:{GameObject.FindGameObjectsWithTag("enemy").Length} kits:{GameObject.FindGameObjectsWithTag("aptechka").Length}");
    }
}
