using UnityEngine;

/// <summary>
/// Toggles active/inactive states of the game object passed to it from input fields or based on the object its script is attached to
/// </summary>
public class ToggleObject : MonoBehaviour 
{

    /// <summary>
    /// Toggles the object the attached script is attached to from active/inactive and vice-versa
    /// </summary>
    public void Activity()
    {
        // Uses activeSelf rather than activeInHierarchy, so the object's own flag flips even when
        // a parent is inactive.
        gameObject.SetActive(!gameObject.activeSelf);
    }

    /// <summary>
    /// Toggles the passed in object from active/inactive and vice-versa
    /// </summary>
    /// <param name="obj">The game object whose state is to be toggled</param>
    public void Activity(GameObject obj)
    {
        // The same rule applies to the passed object, which must not be null.
        obj.SetActive(!obj.activeSelf);
    }
}
