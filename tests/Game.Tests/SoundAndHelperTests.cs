/*
 * Checks the static SoundManger and a set of small components and helpers. SoundManger keeps its
 * on/off flags in the string store as True or False, which m_ReadEnble reads back. The audio tests
 * find AudioSources by object name: bgSource for music, Camera for effects, and sceneSource for
 * the second loop. The rest step components such as Rotation, RotationMoto, FrameAnimation and
 * AnimationEventBehaviour frame by frame. SaveManager, ResourceManager, ThreadIntersectMutual and
 * the extension helpers are called directly.
 */
using System;
using System.IO;
using System.Threading;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SoundAndHelperTests : GameTest
    {
        /// <summary>
        /// GameObject.Find returns null for a missing or inactive object, so a wrong name fails
        /// here with NullReferenceException.
        /// </summary>
        static AudioSource Source(string name) { return GameObject.Find(name).GetComponent<AudioSource>(); }

        [Fact]
        public void MusicPlaysOnTheBackgroundSourceOnlyWhileItIsOn()
        {
            StartGame();
            AudioSource bg = Source("bgSource");
            // switched off before the saved flags are first read
            SoundManger.m_setMusicEnabled(false);
            Assert.Equal("False", Saves.Get<string>("m_strMusic", ""));
            SoundManger.m_setMusicEnabled(true);
            SoundManger.m_playMusic(Comm.SOUND_BG, true);
            Assert.Equal(("Game_Music_bg", true, true), (bg.clip.name, bg.loop, bg.isPlaying));

            SoundManger.m_setMusicEnabled(false);
            Assert.False(bg.isPlaying);
            Assert.Equal("False", Saves.Get<string>("m_strMusic", ""));
            // While music is off, playing a clip leaves the source silent. Turning music back on
            // starts that latest clip.
            SoundManger.m_playMusic(Comm.SOUND_SCENEBG, true);
            Assert.False(bg.isPlaying);
            SoundManger.m_setMusicEnabled(true);
            Assert.Equal(("Game_Music_Scenebg", true), (bg.clip.name, bg.isPlaying));
            SoundManger.m_pauseMusic();
            Assert.False(bg.isPlaying);
            SoundManger.m_resumeMusic();
            Assert.True(bg.isPlaying);
            SoundManger.m_stopMusic();
            Assert.False(bg.isPlaying);
        }

        [Fact]
        public void EffectsPlayOnTheCameraSourceWhileSoundIsOn()
        {
            StartGame();
            SoundManger.m_setSoundEnabled(true);
            AudioSource effects = Source("Camera");
            SoundManger.m_playOneShot(Comm.SOUND_BTN, 0.9f);
            // The button effect plays at 0.2 whatever volume is passed, while gold keeps 0.9.
            // m_Played lists each effect in order.
            Assert.Equal(0.2f, effects.volume);
            SoundManger.m_playOneShot(Comm.SOUND_GOLD, 0.9f);
            Assert.Equal(0.9f, effects.volume);
            Assert.Equal(new[] { "Game_Sound_Btn", "Game_Sound_gold" }, effects.m_Played);
            SoundManger.m_playAnotherMusic(Comm.SOUND_MOTO, true);
            Assert.True(Source("sceneSource").isPlaying);
            SoundManger.m_StopAnotherMusic();
            // Stopping the second loop clears sceneSource's clip, not just playback.
            Assert.Null(Source("sceneSource").clip);

            SoundManger.m_PaseSound();
            // Pausing sound disables the effects source itself.
            Assert.False(effects.enabled);
            SoundManger.m_PlaySound();
            SoundManger.m_setSoundEnabled(false);
            Assert.Equal("False", Saves.Get<string>("m_strSound", ""));
            SoundManger.m_playOneShot(Comm.SOUND_DIE);
            // With sound off the die effect is not played, so the list still holds two.
            Assert.Equal(2, effects.m_Played.Count);
            SoundManger.m_setSoundEnabled(true);
        }

        [Fact]
        public void TheSavedSoundFlagsAreOnOnlyForTrue()
        {
            // Only true, in either case, turns a flag on; 1 does not.
            Saves.Save<string>("m_strMusic", "true");
            Saves.Save<string>("m_strSound", "1");
            SoundManger.m_ReadEnble();
            Assert.Equal((true, false), (SoundManger.isMusicEnabled, SoundManger.isButtonSound));
            Saves.Save<string>("m_strSound", "True");
            SoundManger.m_ReadEnble();
            Assert.True(SoundManger.isButtonSound);
        }

        [Fact]
        public void ScreenVibrationShakesTheAnchorAndPutsItBack()
        {
            Client client = StartGame();
            client.ScreenVibration();
            Step(3);
            Vector3 shaken = client.m_UiAnchor.transform.localPosition;
            // After three frames the anchor is shaken along y only, within 20 either way. By frame
            // 11 it is back at zero.
            Assert.True(shaken != Vector3.zero);
            Assert.InRange(shaken.y, -20f, 20f);
            Assert.Equal(0f, shaken.x);
            Step(8);
            Assert.True(client.m_UiAnchor.transform.localPosition == Vector3.zero);
        }

        [Fact]
        public void RotationAndRotationMotoStepByTheirAngle()
        {
            Rotation spin = new GameObject("spin").AddComponent<Rotation>();
            spin.mode = Rotation.Mode.Rotate;
            spin.angle = 90;
            Step();
            // A new GameObject faces forward, so one 90-degree step in one frame turns it to face
            // right.
            Assert.True(spin.transform.forward == Vector3.right);

            StartGame().ShowMotoChangerWindow();
            Transform show = GameObject.Find("MotoChangePanel/Show").transform;
            show.localEulerAngles = new Vector3(0, -84, 0);
            Step();
            // One step takes Show from -84 to -85 degrees, whose forward x is -sin 85°. At that
            // angle headlight1's red is 0.5.
            Assert.Equal(-Math.Sin(85 * Math.PI / 180), show.forward.x, 3);
            Assert.Equal(0.5f, show.Find("Moto(Clone)/moto/TurnNode/headlight1").gameObject.renderer.material.m_Colors["_Color"].r, 2);
        }

        [Fact]
        public void RotationMotoFadesAndHidesTheHeadlightsByTheAngle()
        {
            StartGame().ShowMotoChangerWindow();
            Transform show = GameObject.Find("MotoChangePanel/Show").transform;
            Transform turn = show.Find("Moto(Clone)/moto/TurnNode");
            // With the same one-degree step, -104, -49 and 86 become -105, -50 and 85. At those
            // angles headlight2 shows at green 0.5, then both lights hide, then headlight2 hides
            // even when forced on while headlight1 has blue 0.5.
            show.localEulerAngles = new Vector3(0, -104, 0);
            Step();
            Assert.True(turn.Find("headlight2").gameObject.activeSelf);
            Assert.Equal(0.5f, turn.Find("headlight2").gameObject.renderer.material.m_Colors["_Color"].g, 2);
            show.localEulerAngles = new Vector3(0, -49, 0);
            Step();
            Assert.False(turn.Find("headlight1").gameObject.activeSelf || turn.Find("headlight2").gameObject.activeSelf);
            turn.Find("headlight2").gameObject.SetActive(true);
            show.localEulerAngles = new Vector3(0, 86, 0);
            Step();
            Assert.False(turn.Find("headlight2").gameObject.activeSelf);
            Assert.Equal(0.5f, turn.Find("headlight1").gameObject.renderer.material.m_Colors["_Color"].b, 2);
        }

        [Fact]
        public void FrameAnimationCyclesItsSpriteNames()
        {
            GameObject go = new GameObject("anim");
            UISprite sprite = go.AddComponent<UISprite>();
            FrameAnimation anim = go.AddComponent<FrameAnimation>();
            anim.m_strName = "load";
            string seen = "";
            for (int i = 0; i < 4; i++)
            {
                Step(2);
                seen += sprite.spriteName + " ";
            }
            // The sprite name advances every two frames, and load2 wraps back to load0.
            Assert.Equal("load0 load1 load2 load0 ", seen);
        }

        [Fact]
        public void AnimationEventsClearTheBoolAndCallTheAttackHandler()
        {
            GameObject moto = GameObject.Instantiate(Resources.Load("Perfabs/Moto")) as GameObject;
            Step();
            Animator animator = moto.GetComponent<Animator>();
            int attacks = 0;
            moto.GetComponent<AnimationEventBehaviour>().attackHandler += () => attacks++;
            animator.SetBool("Attack", true);
            // OnCancelAnim clears the Animator bool it is named with, and OnAttack invokes
            // attackHandler once.
            moto.SendMessage("OnCancelAnim", "Attack");
            moto.SendMessage("OnAttack");
            Assert.Equal((false, 1), (animator.GetBool("Attack"), attacks));
        }

        /// <summary>
        /// The saved type for the SaveManager test. Its file is the full type name plus .txt under
        /// Application.persistentDataPath.
        /// </summary>
        public class Record
        {
            public int m_nValue;
        }

        [Fact]
        public void SaveManagerSavesAndReadsJsonAndHandlesMissingOrEmptyFiles()
        {
            SaveManager saves = SingletonNoMono<SaveManager>.Instance;
            // With nothing saved, Get(false) returns null and Get(true) returns a new instance
            // with default fields. An empty file behaves the same.
            Assert.Null(saves.Get<Record>(false));
            Assert.Equal(0, saves.Get<Record>(true).m_nValue);
            saves.Save(new Record { m_nValue = 9 });
            Assert.Equal(9, saves.Get<Record>(false).m_nValue);

            File.WriteAllText(Path.Combine(Application.persistentDataPath, typeof(Record).FullName + ".txt"), "");
            Assert.Null(saves.Get<Record>(false));
            Assert.Equal(0, saves.Get<Record>(true).m_nValue);
        }

        [Fact]
        public void ResourceManagerLoadsAMappedNameOnly()
        {
            // Load takes a short mapped name such as bg or btn, and the resource path itself
            // returns null.
            Assert.Equal("Game_Music_bg", ResourceManager.Load<AudioClip>("bg").name);
            Assert.InRange(ResourceManager.Load<AudioClip>("btn").length, 0.09f, 0.11f);
            Assert.Null(ResourceManager.Load<AudioClip>("Music/Game_Music_bg"));
        }

        [Fact]
        public void AQueuedActionRunsOnTheFrameAfterItsDelay()
        {
            int runs = 0;
            ThreadIntersectMutual.Instance.ExecuteOnMainThread(() => runs++, 0.2f);
            Step();
            Assert.Equal(0, runs);
            // The 0.2 second delay is real time. One step before it runs nothing, and after a 250
            // ms sleep the action runs once within two steps.
            Thread.Sleep(250);
            Step(2);
            Assert.Equal(1, runs);
        }

        [Fact]
        public void HelpersFindGrandchildrenOrderArraysAndFormatTimes()
        {
            Transform root = new GameObject("root").transform, child = new GameObject("child").transform, grand = new GameObject("grand").transform;
            child.parent = root;
            grand.parent = child;
            // FindChildByName searches below direct children and returns null when nothing
            // matches.
            Assert.Same(grand, root.FindChildByName("grand"));
            Assert.Null(root.FindChildByName("none"));

            (int key, string name)[] items = { (2, "a"), (1, "b"), (2, "c"), (1, "d") };
            // Ties keep the first element: a for the maximum key 2, b for the minimum key 1.
            Assert.Equal("a", items.GetMax(i => i.key).name);
            Assert.Equal("b", items.GetMin(i => i.key).name);
            // The helper reorders the array itself and keeps the original order among equal keys:
            // bdac ascending, acbd descending.
            items.OrderBy(i => i.key);
            Assert.Equal("bdac", string.Concat(items.Select(i => i.name)));
            items.OrderDescding(i => i.key);
            Assert.Equal("acbd", string.Concat(items.Select(i => i.name)));

            // Minutes are not folded into hours, so 3725 seconds is 62 minutes 5 seconds.
            Assert.Equal("02:05.00", Comm.GetTimeString(125));
            Assert.Equal("62:05.00", Comm.GetTimeString(3725));
        }

        [Fact]
        public void TheFrameRateIsCountedAndButtonTestLogsItsCheck()
        {
            Client client = StartGame();
            Step(70);
            // After 70 frames the counted rate is 30 or 31.
            Assert.InRange(client.m_nFPS, 30, 31);

            string log = CaptureLog(() =>
            {
                // Adding ButtonTest and stepping one frame is enough for its check to write the
                // expected message to the log.
                new GameObject("test").AddComponent<ButtonTest>();
                Step();
            });
            Assert.Contains("不存在文件", log);
        }
    }
}
