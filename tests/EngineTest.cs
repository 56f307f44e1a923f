using System;
using System.IO;
using EngineHost;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Each test starts on a fresh machine: a new data folder, no scene, no network.
    public abstract class EngineTest : IDisposable
    {
        readonly string dataFolder = Path.Combine(Path.GetTempPath(), "unity-standin-tests", Guid.NewGuid().ToString("N"));

        protected EngineTest()
        {
            Engine.Reset(dataFolder);
        }

        public virtual void Dispose()
        {
            if (Directory.Exists(dataFolder))
            {
                Directory.Delete(dataFolder, true);
            }
        }

        protected static Level OpenLevel<T>(int pieces) where T : MonoBehaviour
        {
            Level level = null;
            Engine.LoadScene("level", () => level = Scenes.Level<T>(pieces));
            Engine.Step();
            return level;
        }

        protected static void AssertNear(Vector3 expected, Vector3 actual)
        {
            Assert.Equal(expected.x, actual.x, 3);
            Assert.Equal(expected.y, actual.y, 3);
        }
    }
}
