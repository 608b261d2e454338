using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Resets the static state before each test: the scene, time, saved prefs, the device's input and
/// the scripts' statics.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Application.LoadLevel("Test");
        Time.timeScale = 1;
        PlayerPrefs.DeleteAll();
        Input.acceleration = Vector3.zero;
        Input.keysHeld.Clear();
        Application.platform = RuntimePlatform.LinuxPlayer;
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        XPSettings.isBoughtVersion = false;
        XPSettings.currentBike = null;
        GameManager.isPaused = false;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    /// <summary>
    /// Frames of 1/30 s for the seconds given.
    /// </summary>
    protected static void Frames(float seconds)
    {
        for (int frame = Mathf.RoundToInt(seconds * 30); frame > 0; frame--)
        {
            PlayerLoop.RunFrame(1 / 30f);
        }
    }

    protected static GameObject Make(string name, string tag = "Untagged")
    {
        return new GameObject(name) { tag = tag };
    }

    /// <summary>
    /// The start's level, with the game started and control given.
    /// </summary>
    protected static Host Started()
    {
        Host host = new Host(false);
        host.Run("click StartGame");
        host.Wait(0.2f);
        return host;
    }

    /// <summary>
    /// What the action logs.
    /// </summary>
    protected static string Log(Action action)
    {
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(error);
        }
        return log.ToString();
    }
}
