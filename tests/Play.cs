using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene as the program does, each test as a fresh start, and plays typed input.</summary>
public abstract class Play
{
    StringWriter mLog = new StringWriter();
    protected string Log => mLog.ToString();

    /// <summary>prefs such as "MusicStatus 1" are kept from an earlier session.</summary>
    protected void Load(int scene, params string[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (string[] pref in prefs.Select(p => p.Split(' '))) PlayerPrefs.SetInt(pref[0], int.Parse(pref[1]));
        Time.timeScale = 1;
        Application.targetFrameRate = 60;
        Application.QuitRequested = false;
        RunningScreen.isRunUpdate = false;
        PauseScreen.mbIsTime = false;
        UnityEngine.Random.InitState(1);
        Console.SetOut(mLog);
        Program.Load(scene);
    }

    /// <summary>Commands as the player types them, ';' between lines.</summary>
    protected void Do(string commands)
    {
        foreach (string line in commands.Split(';')) Program.Command(line.Trim());
    }

    protected void StartRun(params string[] prefs)
    {
        Load(1, prefs);
        Do("wait 3; look StartGameButton; trigger; wait 1; look; wait 1");
    }

    protected static T Get<T>() where T : Object => Object.FindObjectsOfType<T>().FirstOrDefault();
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static string Screen => Get<GUIItemsManager>().name;
    protected static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
    protected static Roll Roll => GameManager.instance._Roll;
    protected static float Z => Roll.transform.position.z;
    protected int Count(string text) => Log.Split(text).Length - 1;

    protected static Func<int> Counter(UnityEvent e)
    {
        int n = 0;
        e.AddListener(() => n++);
        return () => n;
    }

    /// <summary>Puts the program's obstacle prefab in the ball's way, its first part at the ball's angle.</summary>
    protected static GameObject Obstacle(string prefab, float z, float angle = 0) =>
        (GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(0, 0, z), Quaternion.Euler(0, 0, angle));
}
