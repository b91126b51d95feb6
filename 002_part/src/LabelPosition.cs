/*
 * Keeps a label's screen button over its 3D label every frame and lets the user drag the label
 * through that button. While a drag runs, it sets blockInput and isWebView on the BodyPosition
 * component of the GameController object, and it clears them when the drag ends. The anchor child
 * stays fixed in the world during a drag, and the string between label and anchor is rebuilt at
 * each step.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LabelPosition : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public Transform label;
    public Vector3 positionOffset;

    private BodyPosition bodySystem;
    private Transform body;
    private Label labelSystem;
    private Transform labelAnchor;
    private Transform labelString;
    private Vector3 labelAnchorPosition;
    private Vector3 relativePressPosition;
    private float labelDistance;

    private void Awake()
    {
        bodySystem = GameObject.FindGameObjectWithTag("GameController").GetComponent<BodyPosition>();
        labelSystem = GameObject.FindGameObjectWithTag("GameController").GetComponent<Label>();
        body = GameObject.FindGameObjectWithTag("Body").GetComponent<Transform>();
    }

    private void Start()
    {
        SetLabelAnchor();
        // WorldToScreenPoint gives pixel coordinates, so the button sits at the label's screen
        // point plus positionOffset.
        if (label)
            transform.position = Camera.main.WorldToScreenPoint(label.position) + positionOffset;
    }

    private void Update()
    {
        if (label)
            transform.position = Camera.main.WorldToScreenPoint(label.position) + positionOffset;
    }

    private void OnEnable()
    {
        if (label)
            transform.position = Camera.main.WorldToScreenPoint(label.position) + positionOffset;
    }

    public void Disable()
    {
        // Hiding is ignored while a drag holds blockInput.
        if (!bodySystem.blockInput)
        {
            label.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    #region event system methods

    public void OnBeginDrag(PointerEventData data)
    {
        bodySystem.isWebView = true;
        bodySystem.blockInput = true;
        // Only drags with fewer than two touches move the label.
        if (Input.touchCount < 2)
        {
            // The offset stops the label from jumping to the pointer. The mouse z is 0, so for a
            // perspective camera the world point is the camera itself, and labelDistance is the
            // label's distance from it.
            relativePressPosition = Camera.main.WorldToScreenPoint(label.position) - Input.mousePosition;
            labelDistance = (label.position - Camera.main.ScreenToWorldPoint(Input.mousePosition)).magnitude;

            transform.SetAsLastSibling();
            if (!labelAnchor)
                SetLabelAnchor();
            else
                labelAnchorPosition = labelAnchor.position;
        }
    }

    public void OnDrag(PointerEventData data)
    {
        if (Input.touchCount < 2)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition + relativePressPosition);
            label.position = ray.GetPoint(labelDistance);

            // The anchor is a child of the label and moves with it, so it is pinned back to where
            // it was when the drag began.
            labelAnchor.position = labelAnchorPosition;
            UpdateLabelString();
        }
    }

    public void OnEndDrag(PointerEventData data)
    {
        bodySystem.isWebView = false;
        bodySystem.blockInput = false;
    }
    #endregion

    private void UpdateLabelString()
    {
        labelString.position = label.position;
        Vector3 endPosition = labelAnchor.position;

        Vector3 difference = endPosition - labelString.position;
        float dist = difference.magnitude / 2.0f;
        labelString.rotation = Quaternion.LookRotation(difference);
        labelString.Rotate(new Vector3(90, 0, 0));
        // Compensates for any change in the body parent's scale since Label's Awake: if it started
        // at 1 and is now 2, the y scale is halved.
        labelString.localScale = new Vector3(0.002f, dist * labelSystem.scaleOffset / body.parent.localScale.y, 0.002f);
        labelString.Translate(Vector3.up * dist);
    }

    private void SetLabelAnchor()
    {
        if (label)
        {
            // A child tagged LabelAnchor becomes the anchor and any other child becomes the
            // string; if there are several, the last one wins.
            foreach (Transform childTransform in label)
            {
                if (childTransform.CompareTag("LabelAnchor"))
                    labelAnchor = childTransform;
                else
                    labelString = childTransform;
            }
            labelAnchorPosition = labelAnchor.position;
        }
    }
}
