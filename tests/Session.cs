/*
 * Gives each test an isolated run. It picks a free port, points the player at a temporary data
 * folder and the local server through environment variables, resets the player's statics, then
 * starts the player. Helpers send player commands, read labels and the printer file, and Dispose
 * stops the server and deletes the folder. Parallel runs are off because this state is
 * process-wide.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GameServer;
using Player;
using Static;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One start of the program: the server stand-in on a free loopback port, a fresh data folder,
    /// and the player at sceneLogin, driven by the player's own commands.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public Server Server { get; }
        public string DataDir { get; } = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        public Session(int version = 34, int interval = 120, bool start = true)
        {
            int port = FreePort();
            Directory.CreateDirectory(DataDir);
            // Set before Program.Start so the player started below sees this run's folder and
            // port.
            Environment.SetEnvironmentVariable("UNITY_DATA_DIR", DataDir);
            Environment.SetEnvironmentVariable("GAME_SERVICE_URL", $"http://127.0.0.1:{port}/");
            Server = new Server(port, Path.Combine(AppContext.BaseDirectory, "retailers.json"), interval) { ServerVersion = version };
            Server.Start();
            // Static state outlives a test in this process, so the fields earlier tests change are
            // reset here.
            PlayerPrefs.Reload();
            Static_PrinterVariable.IsConnected = false;
            Static_PrinterVariable.HasError = false;
            Static_RuntimeVariable.Retailer_Data = null;
            Static_RuntimeVariable.LockUserInput = false;
            Static_RuntimeVariable.AdvanceSelectedCount = 0;
            Application.QuitRequested = false;
            // start: false leaves the program unstarted, for tests that must change the server
            // first.
            if (!start) return;
            Player.Program.Start();
            Run("wait 0.1");
        }

        public static int FreePort()
        {
            // Binding port 0 makes the OS assign a free port, which is read and then released for
            // the server.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Runs the commands in order and joins whatever each one returns.
        /// </summary>
        public string Run(params string[] commands) => string.Concat(commands.Select(Commands.Run));

        /// <summary>
        /// Reads a Text label, falling back to an InputField when the object has no Text.
        /// </summary>
        public string Text(string name) => Commands.Find(name).GetComponent<Text>()?.text ?? Commands.Find(name).GetComponent<InputField>().text;

        public bool Active(string name) => Commands.Find(name).activeInHierarchy;

        /// <summary>Logs in and waits for the board's first draw.</summary>
        public void Login(string code = "R001", string password = "pass1")
        {
            Run("type TextEmail " + code, "type TextPassword " + password, "call LoginScript.LoginValidate", "wait 1");
            Assert.Equal("sceneGame100D", Runtime.ActiveScene);
        }

        /// <summary>
        /// Empty when nothing has been printed yet.
        /// </summary>
        public string Printed => File.Exists(TextPrinter.FilePath) ? File.ReadAllText(TextPrinter.FilePath) : "";

        public void Dispose()
        {
            Server.Stop();
            Runtime.Reset();
            Directory.Delete(DataDir, true);
        }
    }
}
