/*
 * Covers the smaller screen scripts one at a time. Open loads a scene named "screen" whose builder
 * creates the component under test, and Make creates a named object carrying a component. Each
 * test drives the component through the engine host's frames, timers, keys, clicks and messages.
 * It then checks the current scene, the audio volume, colours, animations and active flags.
 */
using System;
using EngineHost;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Scenes;

namespace Tests
{
    // Loading, navigation, mute, colour, push messages and scene helpers.
    public class ScreenTests : EngineTest
    {
        /// <summary>
        /// The builder's value is captured through the closure. Callers use it right after this
        /// returns, which relies on LoadScene running the builder before returning.
        /// </summary>
        static T Open<T>(Func<T> build)
        {
            T result = default;
            Engine.LoadScene("screen", () => result = build());
            return result;
        }

        [Fact]
        public void LoadingScreenShowsAndItsSliderLabelReaches100Percent()
        {
            Engine.RegisterScene("L2", () => new GameObject("level 2"));
            var loader = Open(() => Make<LevelLoader>("LevelLoader"));
            loader.loadingScreen = new GameObject("loading");
            loader.loadingScreen.SetActive(false);
            loader.slider = Make<Slider>("slider");
            var label = Make<ShowSliderValue>("label");
            // The label is subscribed to the slider by hand, so every slider change reaches
            // UpdateLabel.
            loader.slider.onValueChanged.AddListener(label.UpdateLabel);
            Text text = label.GetComponent<Text>();

            loader.LoadLevel("L2");
            Assert.True(loader.loadingScreen.activeSelf);
            // The label shows the slider's progress as a whole percent; two frames into the load
            // it must read "33%".
            Engine.RunFrames(2);
            Assert.Equal("33%", text.text);
            // Frames run until L2 is current, with a limit of 10. The slider then ends at 1 and
            // the label at "100%".
            Engine.RunUntil(() => Engine.CurrentScene == "L2", 10);

            Assert.Equal("L2", Engine.CurrentScene);
            Assert.Equal(1f, loader.slider.value);
            Assert.Equal("100%", text.text);
        }

        [Fact]
        public void EscapeLoadsTheParentSceneOrQuits()
        {
            Engine.RegisterScene("menu", () => new GameObject("menu"));
            var back = Open(() => Make<BackAndroid>("back"));
            back.ParentLeveleName = "menu";
            // A Step before the key press lets the component start before Escape is read.
            Engine.Step();
            Engine.PressKey(KeyCode.Escape);
            Engine.Step();
            Assert.Equal("menu", Engine.CurrentScene);
            Assert.False(Engine.QuitRequested);

            back = Open(() => Make<BackAndroid>("back"));
            // "Quit" as the parent name makes Escape ask the app to quit instead of loading a
            // scene.
            back.ParentLeveleName = "Quit";
            Engine.PressKey(KeyCode.Escape);
            Engine.Step();
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void MainScreenEscapeShowsTheToastAndASecondWithinThreeSecondsQuits()
        {
            var main = Open(() => Make<backformain>("backformain"));
            main.quitobject = new GameObject("toast");
            main.quitobject.SetActive(false);
            Engine.Step();

            Engine.PressKey(KeyCode.Escape);
            Engine.Step();
            Assert.True(main.quitobject.activeSelf);
            // The first Escape shows the toast. After 3.1 s it is hidden again with no quit
            // requested, so that press's window has closed.
            Engine.RunSeconds(3.1f);
            Assert.False(main.quitobject.activeSelf);
            Assert.False(Engine.QuitRequested);

            Engine.PressKey(KeyCode.Escape);
            Engine.Step();
            Engine.RunSeconds(2f);
            // This second Escape comes 2 s after the first, inside the three-second window, so it
            // quits.
            Engine.PressKey(KeyCode.Escape);
            Engine.Step();
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void GoAnimMainTriggersEndPlaysTheSoundAndLoadsAfter1Point4Seconds()
        {
            Engine.RegisterScene("main", () => new GameObject("main"));
            var go = Open(() => Make<GoAnimLayoutMain>("GoAnimLayoutMain"));
            go.transitionAnim = Make<Animator>("transition");
            go.bargbaste = Make<AudioSource>("bargbaste").gameObject;
            go.sceneName = "main";

            go.GoAnimMain();
            Assert.True(go.transitionAnim.GetBool("end"));
            Assert.True(go.bargbaste.GetComponent<AudioSource>().isPlaying);
            // At 1.35 s the screen is still current and at 1.45 s "main" is, so the load waits
            // about 1.4 s after "end" is set.
            Engine.RunSeconds(1.35f);
            Assert.Equal("screen", Engine.CurrentScene);
            Engine.RunSeconds(0.1f);
            Assert.Equal("main", Engine.CurrentScene);
        }

        [Fact]
        public void QuitQuits()
        {
            Open(() => Make<ApplicationManager>("manager")).Quit();
            Assert.True(Engine.QuitRequested);
        }

        static AudioController MuteButton(Sprite on, Sprite off)
        {
            var button = new GameObject("mute");
            // The sprite renderer shows the on or off sprite, and the collider lets the tap on the
            // button's position reach it.
            button.AddComponent<SpriteRenderer>();
            button.AddComponent<Collider2D>();
            var controller = button.AddComponent<AudioController>();
            controller.on = on;
            controller.off = off;
            return controller;
        }

        [Fact]
        public void MuteButtonTogglesSoundAndTheChoiceIsKeptAcrossStarts()
        {
            Sprite on = new Sprite(), off = new Sprite();
            var mute = Open(() => MuteButton(on, off));
            Assert.Equal(1f, AudioListener.volume);

            // A drag that starts and ends on the button acts as a tap: volume drops to 0 and the
            // off sprite is shown.
            Engine.Drag(mute.transform.position, mute.transform.position, 0);
            Assert.Equal(0f, AudioListener.volume);
            Assert.Same(off, mute.GetComponent<SpriteRenderer>().sprite);

            // The mute choice survives a restart: a fresh button starts at volume 0 with the off
            // sprite, and a tap restores 1 and the on sprite.
            Engine.Restart();
            mute = Open(() => MuteButton(on, off));
            Assert.Equal(0f, AudioListener.volume);
            Assert.Same(off, mute.GetComponent<SpriteRenderer>().sprite);

            Engine.Drag(mute.transform.position, mute.transform.position, 0);
            Assert.Equal(1f, AudioListener.volume);
            Assert.Same(on, mute.GetComponent<SpriteRenderer>().sprite);
        }

        [Fact]
        public void ColourSlidersSetOneChannelOfTheMaterialOrTheLight()
        {
            var painted = Open(() => Make<MeshRenderer>("painted").gameObject.AddComponent<ChangeColor>());
            painted.SetRed(0.25f);
            painted.SetBlue(0.5f);
            Color color = painted.GetComponent<Renderer>().material.color;
            // Each setter replaces one channel and keeps the rest. From white, red 0.25 then blue
            // 0.5 gives (0.25, 1, 0.5).
            Assert.Equal((0.25f, 1f, 0.5f), (color.r, color.g, color.b));

            // On an object with a Light, the same setters change the light's colour: green 0 from
            // white gives (1, 0, 1).
            var lit = Make<Light>("lamp").gameObject.AddComponent<ChangeColor>();
            lit.SetGreen(0f);
            color = lit.GetComponent<Light>().color;
            Assert.Equal((1f, 0f, 1f), (color.r, color.g, color.b));
        }

        [Fact]
        public void ColourClickGivesARandomColour()
        {
            var painted = Open(() => Make<MeshRenderer>("painted").gameObject.AddComponent<ChangeColor>());
            Engine.Click(painted.gameObject);
            Color first = painted.GetComponent<Renderer>().material.color;
            Engine.Click(painted.gameObject);
            Color second = painted.GetComponent<Renderer>().material.color;

            // Only red, green and blue are compared; two clicks must not give the same colour.
            Assert.NotEqual((first.r, first.g, first.b), (second.r, second.g, second.b));
        }

        [Fact]
        public void PushMessagesLogTheTokenAndEachSender()
        {
            Open(() => Make<FirebaseMessaging>("firebase"));
            Engine.Step();
            // The prefix is 29 characters, so a length over 40 means the logged token is longer
            // than 11 characters.
            Assert.Contains(Engine.Log, l => l.StartsWith("Received Registration Token: ") && l.Length > 40);

            Engine.DeliverMessage("news-sender");
            Assert.Contains("Received a new message from: news-sender", Engine.Log);
        }

        [Fact]
        public void BargAndBarg22PlayPlay1WithSoundAndSkipintsClickPlaysPlay2()
        {
            // The builder fills these outer variables and returns 0, since Open needs some value
            // to return.
            SkeletonAnimation first = null, second = null;
            skipint skip = null;
            Open(() =>
            {
                first = Make<SkeletonAnimation>("barg");
                first.gameObject.AddComponent<AudioSource>();
                Make<barg>("bargScript").bargg = first;
                second = Make<SkeletonAnimation>("barg22");
                second.gameObject.AddComponent<AudioSource>();
                Make<barg22>("barg22Script").bargg = second;
                skip = Make<skipint>("skip");
                skip.gameObject.AddComponent<Collider2D>();
                skip.transform.position = new Vector3(3f, 3f, 0f);
                skip.bargbaste = Make<SkeletonAnimation>("bargbaste");
                skip.brgg = Make<AudioSource>("brgg");
                return 0;
            });
            // Two frames let both barg scripts start "play1" with their sounds.
            Engine.RunFrames(2);
            Assert.Equal(("play1", true), (first.AnimationName, first.GetComponent<AudioSource>().isPlaying));
            Assert.Equal(("play1", true), (second.AnimationName, second.GetComponent<AudioSource>().isPlaying));

            // The tap lands on skip at (3, 3). Its collider takes it, and bargbaste plays "play2"
            // with brgg sounding.
            Engine.Drag(skip.transform.position, skip.transform.position, 0);
            Assert.Equal(("play2", true), (skip.bargbaste.AnimationName, skip.brgg.isPlaying));
        }

        [Fact]
        public void WinTheTestShowsTheNextLevelAfterItsTimer()
        {
            var win = Open(() =>
            {
                var w = Make<WinTheTest>("WinTheTest");
                w.spinetimer = Make<SkeletonAnimation>("timer");
                w.nextlevel = new GameObject("next");
                w.nextlevel.SetActive(false);
                w.PassedQuizz = new GameObject("passed");
                w.timer = 2;
                return w;
            });
            // With a timer of 2: at 1.9 s the timer skeleton is idle and next is hidden; at 2.1 s
            // next shows and passed is hidden.
            Engine.RunSeconds(1.9f);
            Assert.Equal("idle", win.spinetimer.AnimationName);
            Assert.False(win.nextlevel.activeSelf);

            Engine.RunSeconds(0.2f);
            Assert.True(win.nextlevel.activeSelf);
            Assert.False(win.PassedQuizz.activeSelf);
        }

        [Fact]
        public void TimerbaziSwapsThePosesAfterSixTenthsOfASecond()
        {
            var dance = Open(() =>
            {
                var t = Make<timerbazi>("timerbazi");
                t.StartPose = new GameObject("start");
                t.EndPose = new GameObject("end");
                t.EndPose.SetActive(false);
                return t;
            });
            // 0.55 s and 0.65 s bracket the 0.6 s swap: before it the start pose shows, after it
            // the end pose.
            Engine.RunSeconds(0.55f);
            Assert.Equal((true, false), (dance.StartPose.activeSelf, dance.EndPose.activeSelf));

            Engine.RunSeconds(0.1f);
            Assert.Equal((false, true), (dance.StartPose.activeSelf, dance.EndPose.activeSelf));
        }

        [Fact]
        public void TiltWindowTiltsTowardTheMouse()
        {
            var window = Open(() => Make<TiltWindow>("window"));
            // The mouse sits at the right edge, halfway up. After 3 s the window should be fully
            // turned by range.x about Y, with no turn about X.
            Engine.MousePosition = new Vector3(Engine.ScreenWidth, Engine.ScreenHeight / 2f, 0f);
            Engine.RunSeconds(3f);

            Quaternion expected = Quaternion.Euler(0f, window.range.x, 0f);
            Quaternion actual = window.transform.localRotation;
            Assert.Equal(expected.y, actual.y, 3);
            Assert.Equal(0f, actual.x, 3);
        }

        [Fact]
        public void ToggleActiveFlipsItsObjectAndHideHidesTheToast()
        {
            var toggler = Open(() => Make<ActiveStateToggler>("toggler"));
            toggler.ToggleActive();
            Assert.False(toggler.gameObject.activeSelf);
            toggler.ToggleActive();
            Assert.True(toggler.gameObject.activeSelf);

            var toast = Make<deactiveme>("deactiveme");
            toast.toast = new GameObject("toast");
            // hide deactivates the toast object assigned to it.
            toast.hide();
            Assert.False(toast.toast.activeSelf);
        }
    }
}
