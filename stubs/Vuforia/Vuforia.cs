// Stand-in for the Vuforia AR SDK, which is not to be had here and drives a device camera: the camera,
// the trackers and the trackable handler keep their state and print one line a call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    // Starts the camera and the trackers when its scene starts, then runs the started callbacks.
    public class VuforiaAbstractBehaviour : MonoBehaviour
    {
        bool running;
        Action onStarted;

        void Start()
        {
            CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_DEFAULT);
            CameraDevice.Instance.Start();
            TrackerManager.Instance.GetTracker<ObjectTracker>().Start();
            TrackerManager.Instance.GetTracker<MarkerTracker>().Start();
            running = true;
            onStarted?.Invoke();
        }

        // Runs at once when Vuforia has already started.
        public void RegisterVuforiaStartedCallback(Action callback)
        {
            if (running)
                callback();
            else
                onStarted += callback;
        }
    }

    public class CameraDevice
    {
        public enum CameraDirection { CAMERA_DEFAULT }

        public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

        public static CameraDevice Instance = new CameraDevice();

        public bool initialised, started;
        public FocusMode focusMode;
        // The modes this device has; a host may narrow them.
        public List<FocusMode> focusModes = new List<FocusMode> { FocusMode.FOCUS_MODE_NORMAL, FocusMode.FOCUS_MODE_CONTINUOUSAUTO };

        public bool Init(CameraDirection direction)
        {
            initialised = true;
            return Said("Init " + direction, true);
        }

        public bool Start()
        {
            started = true;
            return Said("Start", true);
        }

        public bool Stop()
        {
            started = false;
            return Said("Stop", true);
        }

        public bool Deinit()
        {
            initialised = false;
            return Said("Deinit", true);
        }

        public bool SetFocusMode(FocusMode mode)
        {
            bool set = focusModes.Contains(mode);
            if (set)
                focusMode = mode;
            return Said("SetFocusMode " + mode, set);
        }

        /// <summary>
        /// Each call writes its name and result to standard output through Debug.Log and returns
        /// the result unchanged; the real CameraDevice writes no such line for these calls.
        /// </summary>
        static bool Said(string call, bool result)
        {
            Debug.Log("CameraDevice." + call + ": " + result);
            return result;
        }
    }

    public class TrackerManager
    {
        public static TrackerManager Instance = new TrackerManager();

        readonly Dictionary<Type, Tracker> trackers = new Dictionary<Type, Tracker>();

        public T GetTracker<T>() where T : Tracker, new()
        {
            if (!trackers.TryGetValue(typeof(T), out var tracker))
                trackers[typeof(T)] = tracker = new T();
            return (T)tracker;
        }
    }

    public abstract class Tracker
    {
        public bool IsActive;

        public bool Start()
        {
            IsActive = true;
            Debug.Log(GetType().Name + ".Start");
            return true;
        }

        public void Stop()
        {
            IsActive = false;
            Debug.Log(GetType().Name + ".Stop");
        }
    }

    public class ObjectTracker : Tracker { }

    public class MarkerTracker : Tracker { }

    public class DefaultTrackableEventHandler : MonoBehaviour
    {
        public bool tracked;

        public void OnTrackingFound()
        {
            tracked = true;
            Debug.Log("DefaultTrackableEventHandler.OnTrackingFound");
        }

        public void OnTrackingLost()
        {
            tracked = false;
            Debug.Log("DefaultTrackableEventHandler.OnTrackingLost");
        }
    }
}
