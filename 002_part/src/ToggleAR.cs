using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Toggles between AR Capable and regular camera
/// </summary>
public class ToggleAR : MonoBehaviour 
{
    public GameObject cameraAR, cameraSimple, background;
    public Transform imageTarget, body;
    public Sprite buttonAR, button3D;    
    public Image toggleButton;
    /// <summary>
    /// Toggle reads this to choose the next mode.
    /// </summary>
    public bool modeAR;
    
    /// <summary>
    /// Toggle between AR and simple camera
    /// </summary>
    public void Toggle()
    {
        if (modeAR)
            TurnOffAR();
        else
            TurnOnAR();
    }

    /// <summary>
    /// Turns off AR mode completely to free phone resources
    /// </summary>
    public void TurnOffAR()
    {
        modeAR = false;
        toggleButton.sprite = buttonAR;

        // Trackers are stopped before the camera is stopped and deinitialized. TurnOnAR brings
        // them up in the reverse order.
        ObjectTracker objectTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        objectTracker.Stop();

        MarkerTracker markerTracker = TrackerManager.Instance.GetTracker<MarkerTracker>();
        markerTracker.Stop();

        CameraDevice.Instance.Stop();
        CameraDevice.Instance.Deinit();

        // Forcing the found state keeps the body visible with no camera tracking it.
        imageTarget.GetComponent<DefaultTrackableEventHandler>().OnTrackingFound();

        background.SetActive(true);
        cameraAR.SetActive(false);
        cameraSimple.SetActive(true);
    }

    /// <summary>
    /// Turns on AR mode
    /// </summary>
    public void TurnOnAR()
    {
        modeAR = true;
        toggleButton.sprite = button3D;

        background.SetActive(false);
        cameraAR.SetActive(true);
        cameraSimple.SetActive(false);

        imageTarget.GetComponent<DefaultTrackableEventHandler>().OnTrackingLost();  //Needed so anchored content shows up

        // The camera is initialized and started before the trackers that read from it.
        CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_DEFAULT);
        CameraDevice.Instance.Start();

        ObjectTracker objectTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        objectTracker.Start();

        MarkerTracker markerTracker = TrackerManager.Instance.GetTracker<MarkerTracker>();
        markerTracker.Start();
    } 
}
