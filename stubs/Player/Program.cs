// Stand-in for the Unity player: it starts at sceneLogin and reads one command a line from standard input.
using System;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static void Start()
        {
            Runtime.Reset();
            Runtime.SceneBuilder = Scenes.Find;
            Runtime.LoadSceneNow(Static.Static_FixedVariable.SceneName_Login);
        }

        public static void Main(string[] args)
        {
            Start();
            string line;
            while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
            {
                try
                {
                    Console.Write(Commands.Run(line));
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                    Console.Error.WriteLine(e);
                }
            }
        }
    }
}
