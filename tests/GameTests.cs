using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
    }

    /// <summary>Loads the scene, runs the commands as the example does, and returns what was printed.</summary>
    static string Play(int scene, params string[] commands)
    {
        Application.LoadLevel(scene);
        var output = new StringWriter();
        Console.SetOut(output);
        Commands.Run(new StringReader(string.Join("\n", commands)));
        return output.ToString();
    }

    [Fact]
    public void PlayLoadsLevelSelection()
    {
        Play(0, "click Play");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }
}
