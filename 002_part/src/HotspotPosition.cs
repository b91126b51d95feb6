using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Quiz hotspot that stays on its label anchor's screen point; a click answers the quiz with it.
/// </summary>
public class HotspotPosition : MonoBehaviour, IPointerClickHandler
{
    public Transform label;

    private Quiz quiz;

    private void Awake()
    {
        quiz = GameObject.FindGameObjectWithTag("GameController").GetComponent<Quiz>();
    }

    private void Update()
    {
        if (label)
            transform.position = Camera.main.WorldToScreenPoint(label.position);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        quiz.QuizProceed(gameObject);
    }
}
