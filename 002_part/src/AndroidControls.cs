/*
 * Once Vuforia reports it has started, asks the camera for continuous autofocus and falls back to
 * normal focus if the device refuses it. Each frame, pressing Escape quits the app.
 */
using UnityEngine;
using Vuforia;


//Android implementation of the controls behaviour


public class AndroidControls : MonoBehaviour {

	//----------------------------------------
	//Android Implementation Specific Methods
	//----------------------------------------

    bool mVuforiaStarted;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
        // Only the first Vuforia behaviour found is used; if the scene has none, the callback is
        // never registered and the focus mode is left unchanged.
        VuforiaAbstractBehaviour VB = (VuforiaAbstractBehaviour)FindObjectOfType(typeof(VuforiaAbstractBehaviour));
        if(VB)
        {
            VB.RegisterVuforiaStartedCallback(OnQCARStarted);

        }
        else
        {
            Debug.Log("Failed to find QCARBehaviour in current scene");
        }
	}
	
	void Update () {

         if (Input.GetKeyDown(KeyCode.Escape))
         {
            Application.Quit();
         }


    }

    void OnQCARStarted()
    {
        mVuforiaStarted = true;
        // Try register the focus mode
        bool focusModeSet = CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);

        if (focusModeSet)
        {
            Debug.Log("Successfully enabled Continuous Autofocus mode");
        }
        else
        {
            // Reached when continuous autofocus is refused; this call's result is not checked.
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_NORMAL);
        } 

    }

}
