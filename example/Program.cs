using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The start: plays the engine's part on the stand-in, one line of standard input a frame.
Scenes.Play(Console.In, Console.Out);

public static class Scenes
{
    /// <summary>
    /// IndexOf finds MENU at 0, so the menu builds as room 0; the trailing MENU is read only as
    /// order[room + 1], the room after scene3.
    /// </summary>
    static readonly string[] order = { "MENU", "scene1", "scene2", "scene3", "MENU" };
    static readonly string[][] pieces = { null, new[] { "bed", "lampara" }, new[] { "lavamanos", "wc" }, new[] { "mesita", "florero" } };

    public static void Build(string scene)
    {
        int room = Array.IndexOf(order, scene);
        // The menu gets scene1 through Math.Max, and each room gets its own name.
        new GameObject("Menu").AddComponent<MainMenu>().m_Scene = order[Math.Max(room, 1)];
        if (room == 0)
        {
            return;
        }
        // Centred at y -0.5 with height 1, the ground box spans y -1 to 0, so a body resting at y
        // 0 touches it.
        Place(new GameObject("Ground") { tag = "Grounded" }, 0, -0.5f).transform.localScale = new Vector3(1000, 1, 1);
        var body = new GameObject("Player");
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<AudioSource>();
        body.AddComponent<Animator>();
        var player = body.AddComponent<Player>();
        player.fuerzaSalto = 5;
        player.walkAudio = new AudioClip { name = "walk", length = 0.5f };
        player.jumping = new AudioClip { name = "jump", length = 0.5f };
        player.m_MyScene = order[room + 1];
        for (int i = 0; i < 2; i++)
        {
            Place(new GameObject(pieces[room][i]) { tag = pieces[room][i] }, 3 + 3 * i, 0).AddComponent<Animator>();
        }
        var baby = Place(new GameObject("baby"), 8, 0);
        baby.AddComponent<Rigidbody2D>();
        baby.AddComponent<baby>().m_Player = player;
    }

    static GameObject Place(GameObject o, float x, float y)
    {
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    // Loads MENU, then plays a frame a line: its words are keys held, or the buttons play and retry.
    public static void Play(TextReader input, TextWriter output)
    {
        Engine.builder = Build;
        Engine.quitting = false;
        Engine.Load("MENU");
        string line;
        while (!Engine.quitting && (line = input.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Every scene builds the Menu object, so First finds one.
            var menu = Engine.objects.Select(o => o.GetComponent<MainMenu>()).First(m => m != null);
            if (words.Contains("play"))
            {
                menu.OnClick();
            }
            if (words.Contains("retry"))
            {
                menu.TryAgain();
            }
            Engine.Frame(words);
            var shown = Engine.objects.Where(o => o.GetComponent<Rigidbody2D>() != null || o.GetComponent<Animator>() != null);
            output.WriteLine(Engine.scene + ": " + string.Join(", ", shown.Select(Describe)));
        }
    }

    static string Describe(GameObject o)
    {
        var p = o.transform.position;
        var animator = o.GetComponent<Animator>();
        var clip = o.GetComponent<AudioSource>()?.clip;
        // Prints like Player -0.20,0.00 left moving walk; the clip name shows whenever a clip is
        // set, playing or not.
        return FormattableString.Invariant($"{o.name} {p.x:0.00},{p.y:0.00}")
            + (o.GetComponent<SpriteRenderer>()?.flipX == true || o.transform.localScale.x < 0 ? " left" : "")
            + (animator == null ? "" : animator.enabled ? " moving" : " still")
            + (clip == null ? "" : " " + clip.name);
    }
}
