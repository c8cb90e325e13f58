using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the game from typed commands, a line each: "METHOD [N]" clicks a button wired to
/// GamePlay's public method, "drag ITEM [TARGET]" drags an item and drops it on a target or away.
/// After each command time passes until every coroutine has ended, then the screen is printed.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameScene scene = new GameScene();
        Console.WriteLine(scene.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + string.Join(" ", words));
            try
            {
                if (!Run(scene, words)) continue;
                EngineHost.PassTime();
            }
            catch (Exception e)
            {
                // Unity logs an exception and the game goes on.
                Console.WriteLine("error: " + e.Message);
            }
            Console.WriteLine(scene.Show());
        }
    }

    static bool Run(GameScene scene, string[] words)
    {
        if (words[0] == "drag")
        {
            GameObject item = null, target = null;
            if (words.Length < 2 || !scene.objects.TryGetValue(words[1], out item) || words.Length > 2 && !scene.objects.TryGetValue(words[2], out target))
            {
                Console.WriteLine("unknown object");
                return false;
            }
            if (!GameScene.Drag(item, target)) Console.WriteLine(item.name + " can't be dragged now");
            return true;
        }
        MethodInfo method = typeof(GamePlay).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance);
        int n = 0;
        if (method == null || method.GetParameters().Length != words.Length - 1 || words.Length > 1 && !int.TryParse(words[1], out n))
        {
            Console.WriteLine("unknown command");
            return false;
        }
        method.Invoke(scene.gamePlay, BindingFlags.DoNotWrapExceptions, null, words.Length > 1 ? new object[] { n } : null, null);
        return true;
    }
}
