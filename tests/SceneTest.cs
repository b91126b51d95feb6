using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

// The engine stand-in plays one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scene in a folder of its own, with a copy of the labels file, and drives it
// with the example's commands.
public abstract class SceneTest : IDisposable
{
    protected const string Labels = "ImageTarget/Body Root/Body/Muscular/Labels/";
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter output = Console.Out;
    readonly string home = Environment.CurrentDirectory;
    readonly CultureInfo culture = CultureInfo.CurrentCulture;
    readonly string folder = Directory.CreateTempSubdirectory("atlas").FullName;

    protected string LabelsFile => Path.Combine(folder, "Assets/Resources/Labels.xml");

    protected SceneTest()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(LabelsFile));
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Labels.xml"), LabelsFile);
        Environment.CurrentDirectory = folder;
        Console.SetOut(log);
        Start();
    }

    // Loads the scene anew, after replacing text in the labels file where asked.
    protected void Start(string from = null, string to = null)
    {
        if (from != null)
            File.WriteAllText(LabelsFile, File.ReadAllText(LabelsFile).Replace(from, to));
        CameraDevice.Instance = new CameraDevice();
        TrackerManager.Instance = new TrackerManager();
        Host.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Execute(command);
    }

    protected static GameObject Find(string path) => Engine.Find(path);
    protected static T Get<T>(string path) => Engine.Find(path).GetComponent<T>();
    protected static string[] Children(string path) => Find(path).transform.Cast<Transform>().Select(t => t.name).ToArray();

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.001f) =>
        Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, was {actual}");

    public void Dispose()
    {
        Console.SetOut(output);
        Environment.CurrentDirectory = home;
        CultureInfo.CurrentCulture = culture;
        Directory.Delete(folder, true);
    }
}
