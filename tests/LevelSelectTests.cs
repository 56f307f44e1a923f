/*
 * Checks the level-select screen across a restart. SelectScreen builds the screen's lock images,
 * its LockLevels and its goToLevel. The test moves to L3 through goToLevel.go, restarts, and
 * expects the saved count of opened levels to decide which locks stay shown.
 */
using System.Linq;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The level-select screen.
    public class LevelSelectTests : EngineTest
    {
        Image[] locks;
        goToLevel select;

        void SelectScreen()
        {
            // The five locks are kept in this order, so the expected pattern below reads by
            // position: three opened levels hide indexes 0 to 2 and leave 3 and 4 shown.
            locks = Enumerable.Range(1, 5).Select(i => new GameObject("lock" + i).AddComponent<Image>()).ToArray();
            new GameObject("LockLevels").AddComponent<LockLevels>().arrLocks = locks;
            select = new GameObject("goToLevel").AddComponent<goToLevel>();
        }

        [Fact]
        public void GoingToL3SavesThreeOpenedLevelsAndLockLevelsHidesThreeLocks()
        {
            Engine.RegisterScene("L3", () => new GameObject("level 3"));
            Engine.LoadScene("select", SelectScreen);
            Engine.Step();
            Assert.All(locks, l => Assert.True(l.gameObject.activeSelf));

            select.go("L3");
            Assert.Equal("L3", Engine.CurrentScene);

            // The saved count must outlive the restart, but the scene does not, so the screen is
            // built again to read it.
            Engine.Restart();
            Assert.Equal(3, PlayerPrefs.GetInt("countOfOpennedLevels"));
            Engine.LoadScene("select", SelectScreen);
            Engine.Step();
            Assert.Equal(new[] { false, false, false, true, true }, locks.Select(l => l.gameObject.activeSelf));

            Engine.RegisterScene("L1", () => new GameObject("level 1"));
            select.go("L1");
            // Moving to L1 after L3 must not lower the saved count below 3.
            Assert.Equal(3, PlayerPrefs.GetInt("countOfOpennedLevels"));
        }
    }
}
