/*
 * Pairs six body parts with a menu image and a hotspot object. SwitchPart selects a pair by name
 * and sets the image to full alpha when the part is active and half alpha when it is not. It never
 * changes the part itself, so the image shows whatever state the part already has. ToggleHotspots
 * flips all six hotspots, plus the label canvas when one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrototypeVisible : MonoBehaviour {

    public GameObject body, skeleton, skull, brain, veins, heart;
    public Image body_image, skeleton_image, skull_image, brain_image, veins_image, heart_image;
    public GameObject body_hotspot, skeleton_hotspot, skull_hotspot, brain_hotspot, veins_hotspot, heart_hotspot;
    public GameObject label_canvas;

    /// <summary>
    /// Shared colour whose alpha alone is changed, so every image is tinted white at 1 or 0.5
    /// alpha.
    /// </summary>
    private Color image_color = Color.white;
    private float imageEnabled = 1;
    private float imageDisabled = 0.5f;

    /// <summary>
    /// Last selection made by SwitchPart; it stays set after the call.
    /// </summary>
    public GameObject item;
    public Image itemImage;
    public GameObject itemHotspot;
    
    public void SwitchPart(string partName)
    {
        switch (partName)
        {
            case "Body":
                item = body;
                itemImage = body_image;
                itemHotspot = body_hotspot;
                break;
            case "Skeleton":
                item = skeleton;
                itemImage = skeleton_image;
                itemHotspot = skeleton_hotspot;
                break;
            case "Skull":
                item = skull;
                itemImage = skull_image;
                itemHotspot = skull_hotspot;
                break;
            case "Brain":
                item = brain;
                itemImage = brain_image;
                itemHotspot = brain_hotspot;
                break;
            case "Veins":
                item = veins;
                itemImage = veins_image;
                itemHotspot = veins_hotspot;
                break;
            case "Heart":
                item = heart;
                itemImage = heart_image;
                itemHotspot = heart_hotspot;
                break;
            default:
                // Unknown names leave the previous selection and image colours untouched.
                return;
        }

        image_color.a = item.activeSelf ? imageEnabled : imageDisabled;
        itemImage.color = image_color;
    }

    public void ToggleHotspots()
    {
        body_hotspot.SetActive(!body_hotspot.activeSelf);
        skeleton_hotspot.SetActive(!skeleton_hotspot.activeSelf);
        skull_hotspot.SetActive(!skull_hotspot.activeSelf);
        brain_hotspot.SetActive(!brain_hotspot.activeSelf);
        veins_hotspot.SetActive(!veins_hotspot.activeSelf);
        heart_hotspot.SetActive(!heart_hotspot.activeSelf);
        if(label_canvas)
            label_canvas.SetActive(!label_canvas.activeSelf);
    }
}
