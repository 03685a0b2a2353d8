/*
 * Provides the shared harness that each game test derives from. It sends saves to a temporary
 * folder for the process, clears the engine, and adds helpers that step frames, press or hold
 * keys, click through the on-screen hand and capture the error stream.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from an empty scene and an empty save folder of its own run.
    /// </summary>
    public abstract class GameTest
    {
        static readonly string s_Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Environment.ProcessId);

        protected GameTest()
        {
            // Sets the data path before clearing the engine and wiping the folder, so anything
            // saved after this goes to the fresh folder.
            Application.persistentDataPath = s_Folder;
            Engine.Clear();
            if (Directory.Exists(s_Folder)) Directory.Delete(s_Folder, true);
            Directory.CreateDirectory(s_Folder);
        }

        protected static DataSaveManager Saves { get { return SingletonNoMono<DataSaveManager>.Instance; } }

        /// <summary>Builds the host's scene and runs its first frame.</summary>
        protected static Client StartGame()
        {
            // Clears only the engine and not the folder, so a second call in the same test starts
            // over with the earlier saves still on disk.
            Engine.Clear();
            GameHost.BuildScene();
            Step();
            return Client.m_GetInstance();
        }

        protected static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Step(GameHost.FRAME);
        }

        protected static void Press(KeyCode key)
        {
            // Key down, one frame, key up, then one more frame, so each press advances the game by
            // two frames.
            Engine.KeyDown(key);
            Step();
            Engine.KeyUp(key);
            Step();
        }

        protected static void Hold(KeyCode key, int frames)
        {
            Engine.KeyDown(key);
            Step(frames);
            Engine.KeyUp(key);
            Step();
        }

        /// <summary>What the action writes to the log.</summary>
        protected static string CaptureLog(System.Action action)
        {
            TextWriter error = System.Console.Error;
            StringWriter log = new StringWriter();
            // The finally block puts the original error writer back even if the action throws.
            System.Console.SetError(log);
            try
            {
                action();
            }
            finally
            {
                System.Console.SetError(error);
            }
            return log.ToString();
        }

        protected static Transform Hand { get { return GameObject.Find("GameSystem").transform.Find("targetHand"); } }

        /// <summary>Puts the pointer over the button and presses KeypadEnter.</summary>
        protected static void ClickWithHand(string button)
        {
            Vector3 p = GameObject.Find(button).transform.position;
            // Keeps the hand's own z and copies only x and y from the button.
            Hand.position = new Vector3(p.x, p.y, Hand.position.z);
            Press(KeyCode.KeypadEnter);
        }

        protected static string Prompt { get { return GameObject.Find("PromptWin/Label").GetComponent<UILabel>().text; } }
    }
}
