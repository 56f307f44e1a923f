/*
 * Opens one puzzle level at a time with OpenLevel, which takes a piece class and a piece count. It
 * then moves the pointer with the engine's press, move, release and drag calls. Each test checks a
 * piece's Spine skeleton, sound, collider and position, the manager's count of placed pieces and
 * the win panel. The returned Level lists pieces and slots by index, and piece i is counted only
 * over slot i. Parts gives the extra named objects of the apple, tutorial and animator variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EngineHost;
using Example;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The puzzle pieces and the level's end.
    public class LevelTests : EngineTest
    {
        /// <summary>
        /// Each piece carries its own SkeletonAnimation; the tests read its current animation name
        /// and loop flag through this.
        /// </summary>
        static SkeletonAnimation Skeleton(GameObject piece) => piece.GetComponent<SkeletonAnimation>();

        [Fact]
        public void PieceDraggedOntoItsSlotSnapsAndIsCounted()
        {
            // The argument sets how many piece and slot pairs are built, four here, so indexes 0
            // to 3 are valid.
            Level level = OpenLevel<Drag>(4);
            GameObject piece = level.Pieces[1], slot = level.Slots[1];

            Engine.Press(piece.transform.position);
            Assert.True(piece.GetComponent<AudioSource>().isPlaying);
            // Moving to the origin, away from every slot, is what switches the piece to the
            // looping "play" animation while it is held.
            Engine.MoveTo(new Vector3(0f, 0f, 0f));
            Assert.Equal("play", Skeleton(piece).AnimationName);
            Assert.True(Skeleton(piece).loop);
            Engine.MoveTo(slot.transform.position);
            Engine.Release();
            // One Step after the release lets the level handle the drop before the checks. Past
            // that point the piece sits exactly on the slot, its collider is off, the count is 1
            // and "end3" plays once.
            Engine.Step();

            Assert.False(piece.GetComponent<AudioSource>().isPlaying);
            Assert.Equal(slot.transform.position, piece.transform.position);
            Assert.False(piece.GetComponent<Collider2D>().enabled);
            Assert.Equal(1, level.Manager.CurPuzzleCount);
            Assert.Equal("end3", Skeleton(piece).AnimationName);
            Assert.False(Skeleton(piece).loop);
            Assert.True(level.Snd.isPlaying);
            // After this single snap the test expects the SkeleUnit's sorting order to be -1.
            Assert.Equal(-1, level.SkeleUnit.GetComponent<MeshRenderer>().sortingOrder);
        }

        [Fact]
        public void PieceReleasedAwayOrOverAnotherSlotStaysUncounted()
        {
            Level level = OpenLevel<Drag>(4);
            GameObject piece = level.Pieces[0];

            // A drop at the origin hits no slot: the piece stays near where it was let go and
            // returns to "idle".
            Engine.Drag(piece.transform.position, new Vector3(0f, 0f, 0f));
            AssertNear(new Vector3(0f, 0f, 0f), piece.transform.position);
            Assert.Equal("idle", Skeleton(piece).AnimationName);

            // Piece 0 over slot 2 is the wrong slot. The piece stays where dropped with its
            // collider still on, so it can be dragged again, and the count stays 0.
            Engine.Drag(piece.transform.position, level.Slots[2].transform.position);
            AssertNear(level.Slots[2].transform.position, piece.transform.position);
            Assert.True(piece.GetComponent<Collider2D>().enabled);
            Assert.Equal(0, level.Manager.CurPuzzleCount);
        }

        [Fact]
        public void PieceHeldOverItsSlotDoesNotSnapUntilReleased()
        {
            Level level = OpenLevel<Drag>(4);
            GameObject piece = level.Pieces[0];

            Engine.Press(piece.transform.position);
            Engine.MoveTo(level.Slots[0].transform.position);
            // Five frames held over the right slot still count nothing, so snapping happens only
            // on release, not on overlap.
            Engine.RunFrames(5);
            Assert.Equal(0, level.Manager.CurPuzzleCount);

            Engine.Release();
            Engine.Step();
            Assert.Equal(1, level.Manager.CurPuzzleCount);
        }

        [Fact]
        public void PlacedPieceCannotBeDraggedAgain()
        {
            Level level = OpenLevel<Drag>(4);
            GameObject piece = level.Pieces[0];
            Vector3 slot = level.Slots[0].transform.position;
            Engine.Drag(piece.transform.position, slot);

            // This second drag starts on the slot where the snapped piece now sits. The piece must
            // not move, and the count must not rise above 1.
            Engine.Drag(slot, new Vector3(0f, 0f, 0f));

            Assert.Equal(slot, piece.transform.position);
            Assert.Equal(1, level.Manager.CurPuzzleCount);
            Assert.Equal(-2, level.SkeleUnit.GetComponent<MeshRenderer>().sortingOrder);
        }

        [Fact]
        public void WinShowsOnlyOnceTheLastPieceHasSnapped()
        {
            Level level = OpenLevel<Drag>(4);
            for (int i = 0; i < 3; i++)
            {
                Engine.Drag(level.Pieces[i].transform.position, level.Slots[i].transform.position);
            }
            // Ten extra frames with three of four pieces placed must still leave the win panel
            // hidden, so the win waits for the last piece.
            Engine.RunFrames(10);
            Assert.False(level.Win.activeSelf);

            Engine.Drag(level.Pieces[3].transform.position, level.Slots[3].transform.position);

            // The win panel is checked right after the fourth drag, with no extra frames run.
            Assert.True(level.Win.activeSelf);
        }

        // A tap, pressed and released with no drag frame between, on a piece of every class that
        // fetches its skeleton: the release must still show idle, with no error.
        [Fact]
        public void QuickTapOnAPieceOfEachClassReleasesItWithoutError()
        {
            var failed = new List<string>();
            // OpenLevel is a static, non-public generic method on EngineTest. It is fetched here
            // so it can be closed over each piece class at run time.
            MethodInfo open = typeof(EngineTest).GetMethod(nameof(OpenLevel), BindingFlags.Static | BindingFlags.NonPublic);
            // Any type in the game assembly with a private instance field named skeletonAnimation
            // counts as a piece class that fetches its skeleton.
            Type[] types = typeof(Drag).Assembly.GetTypes()
                .Where(t => t.GetField("skeletonAnimation", BindingFlags.Instance | BindingFlags.NonPublic) != null).ToArray();
            // Asserts that the filter still finds DragappleHelp, so the loop below really covers
            // the classes it means to.
            Assert.Contains(typeof(DragappleHelp), types);
            foreach (Type type in types)
            {
                // Two pieces are built for each class, and only the first is tapped.
                var level = (Level)open.MakeGenericMethod(type).Invoke(null, new object[] { 2 });
                GameObject piece = level.Pieces[0];
                // The log length is recorded first, so only lines written during this class's tap
                // are searched.
                int logged = Engine.Log.Count;

                Engine.Press(piece.transform.position);
                Engine.Release();
                // 1.1 seconds leaves room for the delayed return to idle. In the apple test, 0.1 s
                // plus 1 s after release is enough.
                Engine.RunSeconds(1.1f);

                // A class fails on any new log line starting with "Exception", or if its piece is
                // not back at "idle". Failures are collected, so one run names every failing
                // class.
                if (Engine.Log.Skip(logged).Any(l => l.StartsWith("Exception")) || Skeleton(piece).AnimationName != "idle")
                {
                    failed.Add(type.Name);
                }
            }
            Assert.Empty(failed);
        }

        [Fact]
        public void AppleReleasePlaysTheHelpersReactionThenIdle()
        {
            Level level = OpenLevel<Dragapple>(2);
            GameObject piece = level.Pieces[0];
            // Parts are looked up by name and cast to the component type each one holds.
            var sage = (SkeletonAnimation)level.Parts["sagetaajob"];
            var lose = (AudioSource)level.Parts["loseee"];

            Engine.Drag(piece.transform.position, new Vector3(0f, 0f, 0f));
            // Releasing away from the slot plays "drop" at once.
            Assert.Equal("drop", Skeleton(piece).AnimationName);
            // After 0.1 s, the helper skeleton plays "taajob" and the lose sound is playing.
            Engine.RunSeconds(0.1f);
            Assert.Equal("taajob", sage.AnimationName);
            Assert.True(lose.isPlaying);

            // By 1.1 s after the release, both skeletons are back at "idle" and nothing was
            // counted.
            Engine.RunSeconds(1f);
            Assert.Equal("idle", sage.AnimationName);
            Assert.Equal("idle", Skeleton(piece).AnimationName);
            Assert.Equal(0, level.Manager.CurPuzzleCount);
        }

        [Fact]
        public void AppleSnapStopsTheLoseSoundAndFreezesThePiece()
        {
            Level level = OpenLevel<Dragapple>(2);
            GameObject piece = level.Pieces[0];
            var sage = (SkeletonAnimation)level.Parts["sagetaajob"];

            Engine.Drag(piece.transform.position, level.Slots[0].transform.position);
            // The snap plays "end3" at once. By 0.2 s the lose sound has stopped and the helper
            // plays "play".
            Assert.Equal("end3", Skeleton(piece).AnimationName);
            Engine.RunSeconds(0.2f);
            Assert.False(((AudioSource)level.Parts["loseee"]).isPlaying);
            Assert.Equal("play", sage.AnimationName);

            // By 1 s after the snap, the piece's skeleton component is disabled while the count is
            // 1.
            Engine.RunSeconds(0.8f);
            Assert.False(Skeleton(piece).enabled);
            Assert.Equal(1, level.Manager.CurPuzzleCount);
        }

        [Fact]
        public void ApplePieceDraggedOffScreenIsKeptInView()
        {
            Level level = OpenLevel<Dragapple>(2);
            GameObject piece = level.Pieces[1];

            // The drop point lies outside the camera's view. The piece is expected at viewport x 1
            // and y 0, the right and bottom edges, to three decimal places.
            Engine.Drag(piece.transform.position, new Vector3(20f, -9f, 0f));

            Vector3 viewport = Camera.main.WorldToViewportPoint(piece.transform.position);
            Assert.Equal(1f, viewport.x, 3);
            Assert.Equal(0f, viewport.y, 3);
        }

        [Fact]
        public void TutorialHidesTheHandOnDragAndShowsWinhelpOnSnap()
        {
            // With a single piece, this one snap completes the level, which is why Win is shown at
            // the end.
            Level level = OpenLevel<DragappleHelp>(1);
            GameObject piece = level.Pieces[0];
            var hand = (GameObject)level.Parts["hand"];

            Engine.Press(piece.transform.position);
            Engine.MoveTo(new Vector3(0f, 0f, 0f));
            // The tutorial hand is hidden as soon as the piece is dragged.
            Assert.False(hand.activeSelf);
            Engine.MoveTo(level.Slots[0].transform.position);
            Engine.Release();
            // One second after the snap: winhelp is shown, saye and bgsnd are hidden, and the win
            // panel is up.
            Engine.RunSeconds(1f);

            Assert.True(((GameObject)level.Parts["winhelp"]).activeSelf);
            Assert.False(((GameObject)level.Parts["saye"]).activeSelf);
            Assert.False(((GameObject)level.Parts["bgsnd"]).activeSelf);
            Assert.True(level.Win.activeSelf);
        }

        [Fact]
        public void AnimatorPieceHoldsStillAfterReleaseAndResumesOnDrag()
        {
            Level level = OpenLevel<Dragjomle>(2);
            GameObject piece = level.Pieces[0];
            var anim = piece.GetComponent<Dragjomle>().anim;

            Engine.Drag(piece.transform.position, new Vector3(0f, 0f, 0f));
            // After a release away from the slot, the piece's Animator holds still with speed 0.
            Assert.Equal(0f, anim.speed);

            Engine.Press(piece.transform.position);
            Engine.MoveTo(new Vector3(1f, 0f, 0f));
            // Pressing and moving again restores speed 1 with the Animator enabled. A later drop
            // on the slot is counted and plays the level's sound.
            Assert.Equal(1f, anim.speed);
            Assert.True(anim.enabled);
            Engine.MoveTo(level.Slots[0].transform.position);
            Engine.Release();
            Engine.Step();
            Assert.Equal(1, level.Manager.CurPuzzleCount);
            Assert.True(level.Snd.isPlaying);
        }

        [Fact]
        public void SecondAnimatorPieceSetsAnimWhileHeldAndAnim2After()
        {
            Level level = OpenLevel<Dragjomle2>(2);
            GameObject piece = level.Pieces[1];
            Animator anim = piece.GetComponent<Dragjomle2>().anim;

            Engine.Press(piece.transform.position);
            Engine.MoveTo(new Vector3(0f, 0f, 0f));
            Assert.True(anim.GetBool("anim"));
            Assert.False(anim.GetBool("anim2"));

            Engine.Release();
            // No Step is run after the release: the "anim" and "anim2" bools swap at once.
            Assert.False(anim.GetBool("anim"));
            Assert.True(anim.GetBool("anim2"));
        }
    }
}
