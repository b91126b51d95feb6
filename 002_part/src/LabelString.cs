/*
 * On Awake, hangs a "Label String" prefab from this object to its first child, centred midway and
 * pointed along the gap, like Label.CreateLabelString but thinner and with its length divided by
 * the body's starting scale.
 */
using UnityEngine;

public class LabelString : MonoBehaviour {

    private float scaleOffset;
    private Transform body;

	void Awake ()
    {
        body = GameObject.FindGameObjectWithTag("Body").transform;
        scaleOffset = body.parent.localScale.y;
        CreateLabelString(transform);
	}

    void CreateLabelString(Transform labelPosition)
    {
        GameObject line_prefab = Instantiate(Resources.Load("Label String")) as GameObject;
        Transform labelString = line_prefab.transform;
        // Parenting comes first, so the localScale set below is taken relative to this object.
        labelString.parent = labelPosition;
        labelString.position = labelPosition.position;
        Transform endPosition = labelPosition.GetChild(0);

        Vector3 difference = endPosition.position - labelString.position;
        float dist = difference.magnitude / 2.0f;
        labelString.rotation = Quaternion.LookRotation(difference);
        labelString.Rotate(new Vector3(90, 0, 0));
        // Divided by the body's starting scale, set in Awake as in Label.
        labelString.localScale = new Vector3(0.001f, dist / scaleOffset, 0.001f);
        labelString.Translate(Vector3.up * dist);
    }
}
