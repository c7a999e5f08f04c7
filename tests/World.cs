using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test begins from a fresh world of the engine stand-in, with PlayerPrefs in a folder of its own.
public abstract class WorldTest : IDisposable
{
    protected readonly string PrefsFolder = Path.Combine(Path.GetTempPath(), "homes-tests-" + Guid.NewGuid().ToString("N"));

    protected WorldTest()
    {
        Host.Reset(PrefsFolder);
    }

    public virtual void Dispose()
    {
        if (Directory.Exists(PrefsFolder))
        {
            Directory.Delete(PrefsFolder, true);
        }
    }
}
