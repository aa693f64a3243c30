/*
 * Base for the game tests: its constructor resets the static menu, scoring and SoundController
 * state and seeds Random before each test, and its helpers pass text steps to Game.Run and look
 * objects up by name. Parallel test runs are turned off because every test shares these statics
 * and the Engine's objects.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from fresh engine state: statics back to their first values.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        // objCreated is private and static, so it is cleared through reflection, letting each test
        // begin as if no SoundController had been made.
        typeof(SoundController).GetField("objCreated", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        UIController.SelectedMissionMode = 1;
        UIController.SelectedLevel = 1;
        UIController.LevelStar = 1;
        UIManager.isStarCollect = false;
        UIManager.RingCrossingCounter = 0;
        // A fixed seed makes random outcomes, such as target scores, repeat across runs.
        Random.InitState(7);
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Game.Run(line);
    }

    protected static GameObject Find(string name) => Game.Find(name);
    protected static T Get<T>(string name) => Game.Find(name).GetComponent<T>();
    protected static bool Active(string name) => Game.Find(name).activeInHierarchy;
    protected static bool Printed(string text) => Engine.Printed.Any(l => l.Contains(text));
}
