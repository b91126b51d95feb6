// Stand-in for the Unity engine (UnityEngine), which is not to be had here: the perspective Camera,
// Time, Input, Debug, Application, Resources and the small assets and text components the project
// uses. Debug.Log and what Application is asked to do are written to standard output.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float fieldOfView = 60;
        public int pixelWidth = 800, pixelHeight = 600;

        // The active camera tagged MainCamera.
        public static Camera main =>
            Engine.components.OfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy);

        float Focal => pixelHeight / 2f / MathF.Tan(fieldOfView * MathF.PI / 360);

        // The camera looks along its own +z; z of a screen point is the depth in front of it.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(pixelWidth / 2f + v.x / v.z * Focal, pixelHeight / 2f + v.y / v.z * Focal, v.z);
        }

        Vector3 View(Vector3 s) => new Vector3((s.x - pixelWidth / 2f) / Focal, (s.y - pixelHeight / 2f) / Focal, 1);

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * View(position) * position.z;

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * View(position));
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static int touchCount;

        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class Resources
    {
        // A prefab asset the host registered, else Assets/Resources/<path>.xml under the working directory.
        public static Object Load(string path)
        {
            if (Engine.prefabs.TryGetValue(path, out var prefab))
                return prefab;
            string file = "Assets/Resources/" + path + ".xml";
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class GUIText : Component
    {
        public string text;
    }
}
