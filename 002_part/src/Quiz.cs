using System.Linq;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Manages showing and creating quizzes. Quiz labels are generated from the labels stored in the Label component. Score is calculated and displayed in language appropriate format in user selected language
/// </summary>
public class Quiz : MonoBehaviour
{
    /// <summary>
    /// Fixed in Awake at 4 options per question and 5 questions per quiz.
    /// </summary>
    int quizOptions;  //Number labels shown to choose from for question
    int quizLength;   //Number of questions in a quiz
    public int currentQuestion;  //Current Question Number
    public int currentScore;     //Current user score in quiz
    public string currentBodypart;  //Current category the user is taking a quiz in

    public Transform quizCanvas;  //Canvas where quiz is shown
    public GameObject questionPanel, resultPanel;  //Question and Score panels
    public Color redColor, greenColor;    //Wrong and correct answer panel colors
    Label labels;  //Labels component where all labels are stored
    List<GameObject> quizList;  //List of Buttons in the quiz shown
    List<XmlLabel> xmlLabels;  //List of labels stored in language Xml file

    /// <summary>
    /// The names of the last four answered questions, newest first. None of them can be offered
    /// again in the next set.
    /// </summary>
    string prevQuestion1, prevQuestion2, prevQuestion3, prevQuestion4;  //To prevent repetition of questions

	/// <summary>
	/// Awake initializes all global variables
	/// </summary>
    void Awake()
    {
        labels = GetComponent<Label>();
        quizList = new List<GameObject>();
        xmlLabels = GetComponent<LoadXmlLabels>().xmlLabels;
        quizOptions = 4;
        quizLength = 5;
        prevQuestion1 = string.Empty;
        prevQuestion2 = string.Empty;
        prevQuestion3 = string.Empty;
        prevQuestion4 = string.Empty;
    }

	/// <summary>
	/// Starts the quiz at first questions. Called from Skin button
	/// </summary>
	/// <param name="humanSystem">Human system chosen in which quiz is being played</param>
    public void StartQuiz(string humanSystem)
    {
        currentQuestion = 1;
        currentScore = 0;
        currentBodypart = humanSystem;
        // The four-question history is not reset here, so it carries over from an earlier quiz.
        EraseShortlist();

        // Skin gets no labels generated.
        if (humanSystem != "Skin")
            SetQuizLabels();
    }

	/// <summary>
	/// Proceed to next question if quiz is going on
	/// </summary>
	/// <param name="answerHotspot">Button selected from choices by the user</param>
    public void QuizProceed(GameObject answerHotspot)
    {
        // A second tap before the next set is built is not counted again.
        if (IsInvoking())
            return;

        // Counted before the check below. After the fifth answer it reaches 6, which is past
        // quizLength, so the score is shown.
        currentQuestion++;
        prevQuestion4 = prevQuestion3;
        prevQuestion3 = prevQuestion2;
        prevQuestion2 = prevQuestion1;
        // The question just answered enters the history before the next set is built.
        prevQuestion1 = questionPanel.name;

		// Increment score if correct answer chosen
        if (answerHotspot.name == questionPanel.name)
        {
            currentScore++;
        }

		// Color labels green or red as per selection
        foreach (GameObject g in quizList)
        {
            if (g.name == questionPanel.name)
                g.GetComponent<Image>().color = greenColor;
            else
                g.GetComponent<Image>().color = redColor;
        }

        // Erasing at 0.3 s leaves the red and green colors visible briefly. The next set is built
        // at 0.4 s, after the erase.
        Invoke("EraseShortlist", 0.3f);

		// Go to next question or show result if questions are over
        if (currentQuestion <= quizLength)
            Invoke("SetQuizLabels", 0.4f);
        else
            Invoke("ShowScore", 0.4f);
    }

	/// <summary>
	/// Creates quiz using the labels present in its category <see cref="Quiz.currentBodypart"/>
	/// </summary>
    void SetQuizLabels()
    {
        List<Transform> filteredList = new List<Transform>();
        List<Transform> selectedList = new List<Transform>();

        EraseShortlist();

        foreach (GameObject g in labels.labels)
        {
            // A label belongs to a system when its grandparent carries that system's tag.
            if (g.transform.parent.parent.CompareTag(currentBodypart))
                filteredList.Add(g.transform);
        }

        // Ends only after four distinct labels outside the history are picked. The system needs at
        // least four such labels or this never exits.
        while (selectedList.Count < quizOptions)
        {
            // Integer Range excludes the upper bound, so the index runs from 0 to Count - 1.
            int random = Random.Range(0, filteredList.Count);

            // Question is nor repeated and is neither shortlisted
            if (!(selectedList.Contains(filteredList[random]) || filteredList[random].name ==  prevQuestion1 || filteredList[random].name == prevQuestion2 || filteredList[random].name == prevQuestion3 || filteredList[random].name == prevQuestion4))
                selectedList.Add(filteredList[random]);
        }

		// Creating selected labels into buttons in the canvas. English text isn't changed in quiz but quiz panel is translated
        foreach (Transform t in selectedList)
        {
            GameObject quizButton = Instantiate(Resources.Load("Quiz Hotspot")) as GameObject;
            quizButton.transform.SetParent(quizCanvas, false);
            string questionString = t.name;
            quizButton.name = questionString;
            quizButton.GetComponent<HotspotPosition>().label = t.GetChild(0);
            quizList.Add(quizButton);
            // The panel is renamed on every pass, so the last selected label becomes the correct
            // answer.
            questionPanel.SetActive(true);
            questionPanel.name = questionString;

            // Column in each XmlLabel: 0 English, 1 French, 2 Arabic.
            int index = 0;
            if (labels.currentLanguage == labelLanguage.French)
                index = 1;
            else if (labels.currentLanguage == labelLanguage.Arabic)
                index = 2;

            // The English name stays if no XML entry matches it.
            questionPanel.GetComponentInChildren<Text>().text = questionString;

			// Translation to appropiate language
            foreach (XmlLabel x in xmlLabels)
            {
                // Entries are matched by their English name in column 0, and the first match wins.
                if (x.xmlLabels[0] == questionString)
                {
					questionPanel.GetComponentInChildren<Text>().text = ArabicSupport.ArabicFixer.Fix(x.xmlLabels[index], true, true);
                    break;
                }
                
            }
         }
    }

	/// <summary>
	/// Erase the quiz labels that are shown as buttons
	/// </summary>
    void EraseShortlist()
    {
        foreach (GameObject g in quizList)
        {
            // Destroy takes effect at frame end. Clearing the list keeps these buttons out of the
            // next round's coloring.
            Destroy(g);
        }
        questionPanel.SetActive(false);

        quizList.Clear();      
    }

	/// <summary>
	/// Shows the score panel with user score translated into appropiate language format
	/// </summary>
    void ShowScore()
    {
        resultPanel.SetActive(true);
		// The total is quizLength, so the score reads out of 5.
		resultPanel.GetComponentInChildren<Text>().text = GetComponent<Language>().GetScoreText(currentScore, quizLength);
    }

}
