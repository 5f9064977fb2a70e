// The host: starts the splash scene, then runs frames as typed commands ask (one a line):
// wait S, touch S, drag DX, key escape, send OBJECT METHOD, screen, quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    static void Main()
    {
        Scenes.Register();
        Host.LoadScene("0_Splash");
        string line;
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) continue;
            if (a[0] == "quit") break;
            float n = a.Length > 1 && float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0;
            switch (a[0])
            {
                case "wait": Host.Run(n); break;
                case "touch": Touch(1); Host.Run(n); Touch(0); Host.Frame(); break;
                case "drag": Drag(n); break;
                case "key" when a.Length > 1 && a[1] == "escape": Input.PressKey(KeyCode.Escape); Host.Frame(); break;
                case "send" when a.Length > 2:
                    var target = GameObject.Find(a[1]);
                    if (target == null) Console.WriteLine("no active object " + a[1]);
                    else target.SendMessage(a[2]);
                    Host.Frame();
                    break;
                case "screen": ShowScreen(); break;
                default: Console.WriteLine("commands: wait S, touch S, drag DX, key escape, send OBJECT METHOD, screen, quit"); break;
            }
        }
    }

    public static void Touch(int count) => UICamera.touchCount = Input.touchCount = count;

    // One finger down, the swipe (NGUI reports the drag's start with its move once), a few frames held, lifted.
    public static void Drag(float dx)
    {
        Touch(1);
        Host.Frame();
        UICamera.touches[0].delta = new Vector2(dx, 0);
        UICamera.touches[0].dragStarted = true;
        Host.Frame();
        UICamera.touches[0].delta = Vector2.zero;
        UICamera.touches[0].dragStarted = false;
        Host.Run(0.05f);
        Touch(0);
        Host.Frame();
    }

    // What a player would see: the state, the time scale, the labels showing, the monster and the enemies.
    static void ShowScreen()
    {
        var game = GameData.Instance;
        if (game._gm != null) Console.WriteLine(FormattableString.Invariant($"state: {game._gm._gameState}  timeScale: {Time.timeScale}"));
        foreach (var label in Host.Objects.SelectMany(g => g.GetComponents<UILabel>()).Where(Shown))
            Console.WriteLine(label.name + ": " + label.text);
        if (game._player == null) return;
        Console.WriteLine(FormattableString.Invariant($"monster: height {game._player._player.transform.localPosition.y:0.#} size {game._player._playerSprite.transform.localScale.x:0.##}"));
        foreach (var e in game._enemyMN._existEnemyObj.Concat(game._enemyMN._existItemObj))
            Console.WriteLine(FormattableString.Invariant($"{(e.tag == "Enemy" ? "enemy" : "item")}: x {e.transform.localPosition.x:0.#} size {e.transform.localScale.x:0.##}"));
    }

    // Active, not empty, and not faded out or shrunk away (itself or an object above it).
    static bool Shown(UILabel label)
    {
        if (!label.gameObject.activeInHierarchy || string.IsNullOrEmpty(label.text)) return false;
        for (var t = label.transform; t != null; t = t.parent)
            if (t.GetComponent<UIWidget>()?.alpha <= 0 || t.GetComponent<UIPanel>()?.alpha <= 0 || t.localScale.x == 0) return false;
        return true;
    }
}
