using UnityEngine;

/// <summary>
/// State of the body shared by the label buttons and the article view.
/// </summary>
public class BodyPosition : MonoBehaviour
{
    public bool isWebView;
    public bool blockInput;
    public bool startPosSaved;
}
