using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The stand-in's world is static: each test loads the example's VN scene afresh, with its own
// persistentDataPath.
public abstract class SceneTest
{
    protected readonly VNUIManager Manager;
    protected readonly StringWriter Log = new StringWriter();

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        VNUIManager.FinishSentenceAction = null;
        Manager = VNScene.Load();
        Console.SetOut(Log);
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
