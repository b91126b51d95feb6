/*
 * Turns the XML entries loaded by LoadXmlLabels on the same object into 3D labels under each body
 * system. It pushes them out to a radius around the body and gives each one a string to its anchor
 * and a coloured button on the label canvas. Awake keeps a fixed order: create, collect by tag,
 * arrange, and only then add strings, because a string is measured from the label's final position
 * to its anchor. Each button takes its label's name and its system's tag, and the view, system and
 * language methods use these two links to show, hide or retitle buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Label : MonoBehaviour
{
    public List<GameObject> labels = new List<GameObject>();
    public List<GameObject> labelButtons = new List<GameObject>();
    /// <summary>
    /// Y scale of the body's parent when Awake ran; LabelPosition compares it with the current
    /// scale to keep dragged strings the right length.
    /// </summary>
    public float scaleOffset;
    /// <summary>
    /// Distance at which ArrangeLabels places each label from a line parallel to world z through
    /// the body's x and this object's y.
    /// </summary>
    public float labelsRadius;
    public labelLanguage currentLanguage;
    /// <summary>
    /// Button colours handed out in turn; at least one entry is needed, since the index wraps with
    /// a modulo by the array length.
    /// </summary>
    public Color[] colors;

    private Transform body;
    private Transform labelCanvas;
    private GameObject skinFade;
    private GameObject skinSolid;
    private List<XmlLabel> xmlLabels;
    private string currentSystem = "Skin";
    private int colorIndex;

    private void Awake()
    {
        body = GameObject.FindGameObjectWithTag("Body").transform;
        labelCanvas = GameObject.FindGameObjectWithTag("LabelCanvas").transform;
        skinFade = GameObject.FindGameObjectWithTag("SkinFade");
        skinSolid = GameObject.FindGameObjectWithTag("SkinSolid");
        Debug.Log(skinFade.name);
        Debug.Log(skinSolid.name);

        // Only the list reference is taken; it must already be filled when CreateLabels runs just
        // below, or no labels are made.
        xmlLabels = GetComponent<LoadXmlLabels>().xmlLabels;
        scaleOffset = body.parent.localScale.y;

        CreateLabels();

        //get all labels
        foreach (Transform child in body.GetComponentsInChildren<Transform>())
        {
            // The no-argument GetComponentsInChildren returns only active objects, so a label
            // under a system that is inactive at this point is not collected and gets no string or
            // button.
            if (child.CompareTag("Label"))
                labels.Add(child.gameObject);
        }

        ArrangeLabels();

        // Colours restart from the first entry; with three colours, the fourth label's button gets
        // the first colour again.
        colorIndex = 0;
        foreach (GameObject label in labels)
        {
            CreateLabelString(label.transform);
            CreateLabelButton(label.transform);
        }
    }

    public void ToggleView(View setView)
    {
        //free
        if (setView == View.Free)
        {
            foreach (GameObject label in labels)
                label.SetActive(false);
            foreach (GameObject label in labelButtons)
                label.SetActive(false);

            skinSolid.SetActive(true);
            skinFade.SetActive(false);
        }
        //atlas
        else if (setView == View.Atlas)
        {
            foreach (GameObject label in labels)
                label.SetActive(true);
            foreach (GameObject label in labelButtons)
                label.SetActive(true);
            skinSolid.SetActive(false);
            skinFade.SetActive(true);
        }
        //quiz
        else if (setView == View.Quiz)
        {
            foreach (GameObject label in labels)
                label.SetActive(false);
            foreach (GameObject label in labelButtons)
                label.SetActive(false);

            skinSolid.SetActive(false);
            skinFade.SetActive(true);
        }
    }

    /// <summary>
    /// Shows only the buttons whose tag equals humanSystem, while every 3D label and the label
    /// canvas are switched on.
    /// </summary>
    public void ToggleLabels(string humanSystem)
    {
        foreach (GameObject labelButton in labelButtons)
        {
            bool isMatch = false;
            if (labelButton.CompareTag(humanSystem))
                isMatch = true;

            labelButton.SetActive(isMatch);
        }

        foreach (GameObject label in labels)
            label.SetActive(true);

        labelCanvas.gameObject.SetActive(true);
        currentSystem = humanSystem;
    }

    public void ToggleLabels()
    {
        // The new state is read from the canvas before anything changes, so the affected labels
        // and the canvas end up alike: if the canvas was shown, both are hidden. Labels whose
        // same-named button is inactive keep their state.
        bool enableToggle = !labelCanvas.gameObject.activeSelf;
        foreach (GameObject label in labels)
        {
            foreach (GameObject labelButton in labelButtons)
            {
                if (labelButton.name == label.name && labelButton.activeSelf)
                    label.SetActive(enableToggle);
            }
        }
        labelCanvas.gameObject.SetActive(enableToggle);
    }

    /// <summary>
    /// Maps the language name to the index of its text in each XML entry (English 0, French 1,
    /// Arabic 2); any other name falls back to English.
    /// </summary>
    public void SetLabelLanguage(string lang)
    {
        int langIndex;
        switch (lang)
        {
            case "English": currentLanguage = labelLanguage.English; langIndex = 0; break;
            case "French": currentLanguage = labelLanguage.French; langIndex = 1; break;
            case "Arabic": currentLanguage = labelLanguage.Arabic; langIndex = 2; break;
            default: currentLanguage = labelLanguage.English; langIndex = 0; break;
        }

        foreach (GameObject label in labelButtons)
        {
            foreach (XmlLabel xmlLabel in xmlLabels)
            {
                // Buttons are matched by name, which is the entry's first text as set in
                // CreateLabels; the first matching entry wins.
                if (xmlLabel.xmlLabels[0] == label.name)
                {
                    // Every language, not only Arabic, goes through ArabicFixer.Fix before it
                    // reaches the Text on the button's first child.
                    label.transform.GetChild(0).GetComponent<Text>().text = ArabicSupport.ArabicFixer.Fix(xmlLabel.xmlLabels[langIndex], true, true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Each entry becomes one copy of the "Label" resource prefab under the "Labels" child of the
    /// body child named after its system; an entry whose system is not found is logged and skipped.
    /// </summary>
    private void CreateLabels()
    {
        Transform parentTransform;

        foreach (XmlLabel label in xmlLabels)
        {
            parentTransform = body.Find(label.humanSystem);
            
            if (parentTransform == null)
            {
                Debug.Log("Error finding body part for an xml label " + label.humanSystem);
                continue;
            }

            string newLabelName = label.xmlLabels[0];

            GameObject newLabel = Instantiate(Resources.Load("Label")) as GameObject;
            newLabel.name = newLabelName;
            newLabel.transform.parent = parentTransform.FindChild("Labels");
            newLabel.tag = "Label";

            newLabel.transform.localPosition = Vector3.zero;
            newLabel.transform.localRotation = Quaternion.identity;
            print(newLabelName + " " + label.anchorPosition);
            newLabel.transform.GetChild(0).localPosition = label.anchorPosition;
        }
    }

    private void CreateLabelString(Transform labelPosition)
    {
        GameObject line_prefab = Instantiate(Resources.Load("Label String")) as GameObject;
        Transform labelString = line_prefab.transform;
        line_prefab.name = "Label String";
        labelString.parent = labelPosition;
        labelString.position = labelPosition.position;
        Transform endPosition = labelPosition.GetChild(0);

        // LookRotation turns local z toward the anchor, and the 90 degree turn about x brings
        // local up onto that direction. Half the length is both the y scale and the shift along
        // local up, so the centre lands midway. Example: label at the origin, anchor at (0, 0, 4):
        // dist is 2 and the centre ends at (0, 0, 2).
        Vector3 difference = endPosition.position - labelString.position;
        float dist = difference.magnitude / 2.0f;
        labelString.rotation = Quaternion.LookRotation(difference);
        labelString.Rotate(new Vector3(90, 0, 0));
        labelString.localScale = new Vector3(0.002f, dist, 0.002f);
        labelString.Translate(Vector3.up * dist);
    }

    private void CreateLabelButton(Transform labelTransform)
    {
        GameObject labelButton = Instantiate(Resources.Load("Label Button")) as GameObject;
        labelButton.transform.SetParent(labelCanvas, false);
        labelButton.name = labelTransform.name;
        // The label sits under Labels, which sits under its system, so parent.parent is the system
        // object whose tag ToggleLabels(string) matches.
        labelButton.tag = labelTransform.parent.parent.tag;

        labelButton.GetComponentInChildren<Text>().text = labelTransform.name;
        labelButton.GetComponent<LabelPosition>().label = labelTransform;

        labelButton.GetComponent<Image>().color = colors[colorIndex];
        colorIndex = (colorIndex + 1) % colors.Length;

        labelButtons.Add(labelButton);
    }

    /// <summary>
    /// For each direct child of the body, sorts that system's labels by their anchor's body-local
    /// z, largest first, then moves each label out to labelsRadius while its anchor stays where it
    /// was.
    /// </summary>
    private void ArrangeLabels()
    {
        foreach (Transform body_system in body)
        {
            List<Transform> labelTransforms = new List<Transform>();

            foreach (GameObject label in labels)
            {
                if (label.transform.parent.parent.CompareTag(body_system.tag))
                {
                    labelTransforms.Add(label.transform);
                }
            }

            for (int j = 0; j < labelTransforms.Count - 1; j++)
            {
                for (int i = 0; i < labelTransforms.Count - 1; i++)
                {
                    Vector3 previousPosition = body.InverseTransformPoint(labelTransforms[i].GetChild(0).position);
                    Vector3 currentPosition = body.InverseTransformPoint(labelTransforms[i + 1].GetChild(0).position);

                    if (previousPosition.z < currentPosition.z)
                    {
                        Transform temp = labelTransforms[i];
                        labelTransforms[i] = labelTransforms[i + 1];
                        labelTransforms[i + 1] = temp;
                    }
                }
            }

            foreach (Transform t in labelTransforms)
            {
                Vector3 point = t.GetChild(0).position;

                // The centre shares the anchor's z, so the offset lies in the x-y plane. Example:
                // centre (0, 1, z), anchor (3, 5, z), radius 10: the offset (3, 4, 0) has length
                // 5, so the label goes to (6, 9, z).
                float y = transform.position.y;
                Vector3 point_at_height = new Vector3(body.position.x, y, point.z);
                Vector3 difference = point - point_at_height;
                Vector3 new_pos = (labelsRadius / Vector3.Magnitude(difference)) * difference + point_at_height;

                t.position = new_pos;
                // Moving the label carries its child anchor along, so the anchor is put back at
                // its old world position.
                t.GetChild(0).position = point;
            }
        }
    }
}

/// <summary>
/// Label languages, in the order of the texts of an XML entry.
/// </summary>
public enum labelLanguage { English, French, Arabic }

/// <summary>
/// Screen modes handled by ToggleView.
/// </summary>
public enum View { Free, Atlas, Quiz }
