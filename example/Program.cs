// The host's part: starts the game at the splash and plays it from a text console.
using System;
using System.Linq;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Engine.Editor = args.Contains("--editor");
            PlayerPrefs.UseFile("PlayerPrefs.txt");
            Scenes.Register();
            Engine.Start();
            Console.WriteLine("Commands: wait N, click TEXT, tap X Y, hold X Y N, key W|A|S|D|UP|DOWN|LEFT|RIGHT N, tilt X, back, quit");
            Commands.Run("wait 1");
            Console.Write(Commands.Report());
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Commands.Run(line))
                Console.Write(Commands.Report());
            // As Unity does when the application quits.
            PlayerPrefs.Save();
        }
    }
}
