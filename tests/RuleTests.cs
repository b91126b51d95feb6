/*
 * Each test bends the setup by editing the labels file before a fresh Start, removing a focus mode
 * or changing a label mid-test. This reaches branches the job tests never take, and each test then
 * checks the log, the file or the state it leaves.
 */
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;
using Xunit;

// The branches and error paths that the jobs rest on.
public class RuleTests : SceneTest
{
    [Fact]
    public void ALabelEntryWhoseSystemIsNotOnTheBodyIsLoggedAndSkipped()
    {
        // Every Skeletal> in the file becomes Lymphatic>, naming a system absent from the body. As
        // a result, 52 - 42 = 10 labels are skipped and Femur gets no button.
        Start("Skeletal>", "Lymphatic>");
        Assert.Contains("Error finding body part for an xml label Lymphatic", log.ToString());
        Assert.Equal(42, Get<Label>("GameController").labels.Count);
        Assert.Null(Find("LabelCanvas/Femur"));
    }

    [Fact]
    public void SavingAddsAMissingPositionAndLogsANameNotInTheFile()
    {
        // Removing the Biceps Position element makes the save add one, after Arabic, holding the
        // anchor's 0.5, 0.25 and 0.
        Start("<Arabic>العضلة ذات الرأسين</Arabic><Position><x>0.28</x><y>1.2</y><z>0.05</z></Position>", "<Arabic>العضلة ذات الرأسين</Arabic>");
        var anchor = Find(Labels + "Biceps/Anchor");
        anchor.transform.localPosition = new Vector3(0.5f, 0.25f, 0);
        Run("call " + Labels + "Biceps/Anchor SaveLabelToXML.WriteToXml");
        var biceps = XDocument.Load(LabelsFile).Descendants("Label").First(l => (string)l.Element("English") == "Biceps");
        Assert.Equal(new[] { "English", "French", "Arabic", "Position" }, biceps.Elements().Select(e => e.Name.LocalName));
        Assert.Equal(new[] { "0.5", "0.25", "0" }, biceps.Element("Position").Elements().Select(e => e.Value));

        // Renaming the label makes the save look up a name that the file lacks.
        Find(Labels + "Biceps").name = "Biceps femoris";
        Run("call " + Labels + "Biceps femoris/Anchor SaveLabelToXML.WriteToXml");
        Assert.Contains("Biceps femoris was not found in the XML file", log.ToString());
    }

    [Fact]
    public void AutofocusFallsBackToNormalWhereRefusedAndASceneWithoutVuforiaIsLogged()
    {
        // With continuous autofocus no longer on offer, the focus must fall back to normal.
        CameraDevice.Instance.focusModes.Remove(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        Run("frames 1");
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_NORMAL, CameraDevice.Instance.focusMode);

        // After a reload with Camera active and ARCamera inactive, a frame must log that
        // QCARBehaviour is missing.
        Start();
        Find("Camera").SetActive(true);
        Find("ARCamera").SetActive(false);
        Run("frames 1");
        Assert.Contains("Failed to find QCARBehaviour in current scene", log.ToString());
    }

    [Fact]
    public void DisablingALabelButtonDoesNothingDuringADrag()
    {
        Run("frames 1");
        var button = Get<LabelPosition>("LabelCanvas/Biceps");
        // Disable is ignored between OnBeginDrag and OnEndDrag, so the label and its button stay
        // shown until the drag ends.
        button.OnBeginDrag(new PointerEventData());
        button.Disable();
        Assert.True(button.gameObject.activeSelf && Find(Labels + "Biceps").activeSelf);
        button.OnEndDrag(new PointerEventData());
        button.Disable();
        Assert.False(button.gameObject.activeSelf);
    }

    [Fact]
    public void QuizScoreCountsOnlyRightAnswersAndReadsRightToLeftInArabic()
    {
        Run("frames 1", "call GameController Label.SetLabelLanguage Arabic", "call GameController Quiz.StartQuiz Muscular", "frames 1");
        var quiz = Get<Quiz>("GameController");
        foreach (bool right in new[] { false, true, false, true, true })
        {
            string answer = quiz.questionPanel.name;
            // The clicked hotspot is the answer when right is true, and otherwise the first other
            // name. The pattern false, true, false, true, true therefore gives three right
            // answers.
            Run("click Canvas/Quiz Hotspots/" + Children("Canvas/Quiz Hotspots").First(h => (h == answer) == right), "frames 5");
        }
        Assert.Equal(3, quiz.currentScore);
        // Read right to left: "حصلت على " 3 " من أصل " 5 "!".
        Assert.Equal("!5 \uFEDE\uFEBB\uFE83 \uFEE6\uFEE3 3 \uFEF0\uFEE0\uFECB \uFE96\uFEE0\uFEBC\uFEA3", Get<Text>("Canvas/Result/Text").text);
    }
}
