using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine's state is static: each test starts from an empty scene, with no kept AudioScript,
/// its own PlayerPrefs file and the console captured.
/// </summary>
public abstract class EngineTest
{
    protected readonly StringWriter output = new StringWriter();

    protected EngineTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "breakout-test-prefs.txt");
        File.Delete(PlayerPrefs.path);
        if (AudioScript.Instance != null)
        {
            Object.Destroy(AudioScript.Instance.gameObject);
        }
        SceneManager.scenes[0] = () => { };
        SceneManager.LoadScene(0);
        Engine.Frame();
        Console.SetOut(output);
    }

    protected string[] Lines() => output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
}
