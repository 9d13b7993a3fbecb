using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Stubs;
using system.storage;
using ui.x;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game run as the example runs it: the server stand-in on a free port of this machine
    /// (the settings point at it) with its record in the persistent folder, a persistent folder of
    /// its own, GameScene in a fresh scene, and the example's commands.
    /// </summary>
    public sealed class Play : IDisposable
    {
        private static readonly string Settings = Path.Combine(AppContext.BaseDirectory, "Resources", "settings.json");

        public readonly string DataPath;
        private readonly int _port;
        private readonly string _assets;
        private readonly string _minVersion;

        public Play(string minVersion = "0", bool serverUp = true, string assets = null)
        {
            DataPath = Directory.CreateTempSubdirectory("game").FullName;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            File.WriteAllText(Settings, "{\"serverUrl\": \"http://127.0.0.1:" + _port + "\"}");
            _assets = assets ?? Path.Combine(AppContext.BaseDirectory, "assets");
            _minVersion = minVersion;
            if (serverUp)
                RestartServer();
            Restart();
        }

        public GameServer.Server Server { get; private set; }

        /// <summary>
        /// The server stand-in started anew over the same record file, as a second run.sh does.
        /// </summary>
        public void RestartServer()
        {
            Server?.Stop();
            Server = new GameServer.Server(_port, _assets, _minVersion, Path.Combine(DataPath, "server.json"));
            Server.Start();
        }

        /// <summary>
        /// The game started again on the same device: the same persistent folder and server.
        /// </summary>
        public void Restart()
        {
            Host.Reset();
            UiRoot.ResetInstance();
            // As in a new process, nothing of the last scene ticks on (a battle left unfinished
            // would go on reading the keys and the stick).
            typeof(ui.scene.Ticker).GetField("OnTick", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            ui.layout.core.TestJostick.Stop();
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
            LocalStorage.Reload();
            Example.Program.Scene();
        }

        /// <summary>
        /// Plays on until the first battle, then makes the player one past the tutorial (mission 7
        /// done, building 29 built), sets what setUp sets, and starts again: the village opens.
        /// </summary>
        public void Village(Action<GameServer.Player> setUp = null)
        {
            Until("coregame.player.hat");
            Player[7] = 1;
            Player[29] = 1;
            setUp?.Invoke(Player);
            Restart();
            Until("ui.nav.team");
            Run("frames 5");
        }

        /// <summary>
        /// The server's record of this device's player, for a test to read or set.
        /// </summary>
        public GameServer.Player Player => Server.Rpc.Player(LocalStorage.UserId);

        /// <summary>
        /// One command of the example, e.g. "tap ui.nav.team"; answers what the example prints.
        /// </summary>
        public string Run(string line)
        {
            var words = line.Split(' ', 2);
            return Example.Program.Run(words[0], words.Length > 1 ? words[1] : "");
        }

        /// <summary>
        /// Runs frames until the text or sprite key is on screen, and fails when it never is.
        /// </summary>
        public void Until(string text, int frames = 3000)
        {
            Assert.StartsWith("ok", Run("until " + text + " " + frames));
        }

        public void Tap(string text)
        {
            Assert.StartsWith("tapped", Run("tap " + text));
            Host.Frames(2);
        }

        public string Dump => Host.Dump();

        public void Dispose()
        {
            Server?.Stop();
        }
    }
}
