// The example does the engine player's part: it opens a scene built from the game's classes and
// runs the engine's loop. `-- L1` plays level L1 with the mouse; with no scene named it starts the
// game server's stand-in, points the engine's proxy at it and opens the start screen.
using System;
using EngineHost;
using Stubs.Server;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return args.Length > 0 ? PlayLevel(args[0]) : OpenStartScreen();
        }

        static int PlayLevel(string name)
        {
            if (name != "L1")
            {
                Console.Error.WriteLine("Unknown level " + name + "; the example has L1.");
                return 2;
            }
            Level level = null;
            Engine.RegisterScene("L1", () => level = Scenes.Level<Drag>(4));
            Engine.LoadScene("L1");
            Engine.Step();
            for (int i = 0; i < level.Pieces.Count; i++)
            {
                GameObject piece = level.Pieces[i];
                GameObject slot = level.Slots[i];
                Engine.Drag(piece.transform.position, slot.transform.position);
                Console.WriteLine($"piece {piece.name} -> slot {slot.name}: at {piece.transform.position}, " +
                                  $"animation \"{piece.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName}\", count {level.Manager.CurPuzzleCount}");
            }
            Console.WriteLine(level.Win.activeSelf ? "The win object shows." : "The win object does not show.");
            return level.Win.activeSelf ? 0 : 1;
        }

        static int OpenStartScreen()
        {
            using (var server = new GameServer())
            {
                Engine.Proxy = server.Address;
                StartScreen screen = null;
                Engine.RegisterScene(Scenes.Start, () => screen = Scenes.StartScreen(server.Address));
                Engine.LoadScene(Scenes.Start);
                Engine.RunUntil(() => screen.Intro.text.Length > 0);
                Engine.RunSeconds(2f);
                Console.WriteLine();
                Console.WriteLine("lock: " + (screen.Lock.activeSelf ? "shown, the game is locked" : "hidden"));
                Console.WriteLine("serial: " + screen.Serial.text);
                Console.WriteLine("order text: " + screen.Order.text.Replace("\n", " | "));
                Console.WriteLine("intro text: " + screen.Intro.text);
                Console.WriteLine("force update: " + (screen.ForceUpdatePanel.activeSelf ? "shown" : "hidden"));
            }
            return 0;
        }
    }
}
