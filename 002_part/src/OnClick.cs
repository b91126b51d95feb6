/*
 * Two click handlers: one opens the url field through Application.OpenURL and logs it, and the
 * other deactivates its own GameObject when clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnClickURL : MonoBehaviour, IPointerClickHandler
{
    public string url;

	public void OnPointerClick(PointerEventData eventData)
    {
        Application.OpenURL(url);
        Debug.Log("open URL "+url);
    }
}

public class OnTapClose : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }
}
