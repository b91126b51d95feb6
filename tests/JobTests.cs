/*
 * Each test drives the loaded scene with the example's command strings, such as frames n, call
 * path Type.Method argument, click, drag and key, then reads objects back by their path in the
 * hierarchy. xUnit makes a new instance for each test, so SceneTest gives each one a freshly
 * loaded scene and its own copy of the labels file. Dispose then puts back the console, the
 * working folder and the culture.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using VoxelBusters.NativePlugins;
using Xunit;

// One test a job the scripts offer, each through the example's scene and commands.
public class JobTests : SceneTest
{
    /// <summary>
    /// Expected strings are in display order, reversed, so the last letter of each word comes first
    /// and the number stands before the word.
    /// </summary>
    [Fact]
    public void ArabicTextOn3dTextIsShapedAtStart()
    {
        Run("frames 1");
        // سلام 2017: seen initial, lam-alef final, meem isolated; the number keeps its order in Hindu digits.
        Assert.Equal("\u0662\u0660\u0661\u0667 \uFEE1\uFEFC\uFEB3", Get<TextMesh>("Arabic 3D CS").text);
        // مَرحبا without tashkeel.
        Assert.Equal("\uFE8E\uFE92\uFEA3\uFEAE\uFEE3", Get<TextMesh>("Arabic 3D JS").text);
    }

    [Fact]
    public void ArabicTextOnGuiTextIsShapedAtStart()
    {
        Run("frames 1");
        Assert.Equal("123 \uFEFB", Get<GUIText>("Arabic GUI CS").text);
        // The JS GUIText keeps its fatha, U+064E, which the 3D JS text drops.
        Assert.Equal("\uFE8E\uFE92\uFEA3\uFEAE\u064E\uFEE3", Get<GUIText>("Arabic GUI JS").text);
    }

    [Fact]
    public void RotatingZoneTurnsItsSpeedInDegreesASecondAroundWorldUp()
    {
        // Near bounds the length of the difference vector, so 0.01 covers all three angles at
        // once: ten frames must give a quarter turn about y and nothing about x or z.
        Run("frames 10");
        Near(new Vector3(0, 90, 0), Find("Rotating Zone").transform.eulerAngles, 0.01f);
    }

    [Fact]
    public void PingPongMovesSpeedAFrameAndTurnsBackBeyondStartPlusOrMinusLength()
    {
        // Select is lazy, so the twelve one-frame runs happen only as Assert.Equal enumerates xs,
        // and a second enumeration would run twelve more. At 0.5 a frame, x climbs to 1.5, turns,
        // falls to -1.5 and turns back to 0; rounding to three decimals absorbs float drift.
        var xs = Enumerable.Range(0, 12).Select(_ =>
        {
            Run("frames 1");
            return Find("Ping Pong").transform.position.x;
        });
        Assert.Equal(new[] { 0.5f, 1, 1.5f, 1, 0.5f, 0, -0.5f, -1, -1.5f, -1, -0.5f, 0 }, xs.Select(x => (float)System.Math.Round(x, 3)));
    }

    [Fact]
    public void LauncherMakesAMissileAtItsPlaceEveryFireRateSeconds()
    {
        Run("frames 1");
        var missile = Find("Missile(Clone)");
        Near(Find("Missile Launcher").transform.position, missile.transform.position);
        Run("frames 24");
        // Twenty-four more frames must bring a second missile, counted as Script_missile
        // components in Engine.components.
        Assert.Equal(2, Engine.components.OfType<Script_missile>().Count());
    }

    [Fact]
    public void MissileFacesYaw180FliesAlongItsOwnXAndIsDestroyedAfterSixSeconds()
    {
        Run("frames 2");
        var missile = Find("Missile(Clone)");
        Assert.Equal(180, missile.transform.eulerAngles.y, 0.01f);
        // Yaw 180 points the missile's own x along world -x, so the distance flown from x -5 is -5
        // minus its x.
        float flown = -5 - missile.transform.position.x;
        Assert.InRange(flown, 0.7f, 0.9f);
        Run("frames 59");
        // These checks go through Object's bool operator, so the kept reference turns false once
        // the end-of-frame destroy has run, somewhere between frame 61 and frame 64.
        Assert.True(missile);
        Run("frames 3");
        Assert.False(missile);
    }

    [Fact]
    public void LabelsAreMadeFromTheXmlOnTheBody()
    {
        // No frames command runs before these checks, so the labels must exist as soon as the
        // scene has loaded.
        var label = Get<Label>("GameController");
        Assert.Equal(52, label.labels.Count);
        var biceps = Find(Labels + "Biceps").transform;
        var anchor = biceps.GetChild(0);
        Near(new Vector3(0.28f, 1.2f, 0.05f), anchor.position);
        // The label must lie labelsRadius from the point (0, 0.9) in its own z plane; taking z
        // from the label itself keeps depth out of the distance.
        Assert.Equal(label.labelsRadius, (biceps.position - new Vector3(0, 0.9f, biceps.position.z)).magnitude, 0.001f);
        Near((biceps.position + anchor.position) / 2, biceps.Find("Label String").position);
        var button = Find("LabelCanvas/Biceps");
        Assert.Equal("Muscular", button.tag);
        Assert.Equal("Biceps", button.GetComponentInChildren<Text>().text);
        Assert.Equal(label.colors[0], button.GetComponent<Image>().color);
    }

    [Fact]
    public void ViewsShowOrHideLabelsButtonsAndSkins()
    {
        GameObject label = Find(Labels + "Biceps"), button = Find("LabelCanvas/Biceps");
        GameObject fade = Find("ImageTarget/Body Root/Skin Fade"), solid = Find("ImageTarget/Body Root/Skin Solid");
        // activeSelf reads each object's own flag, not whether a parent hides it, so each view
        // must set these four objects directly.
        bool[] States() => new[] { label.activeSelf, button.activeSelf, fade.activeSelf, solid.activeSelf };
        Run("call GameController Label.ToggleView Free");
        Assert.Equal(new[] { false, false, false, true }, States());
        Run("call GameController Label.ToggleView Atlas");
        Assert.Equal(new[] { true, true, true, false }, States());
        Run("call GameController Label.ToggleView Quiz");
        Assert.Equal(new[] { false, false, true, false }, States());
    }

    [Fact]
    public void SystemLabelsShowOneSystemAndToggleTheShownLabels()
    {
        Run("call GameController Label.ToggleLabels Muscular");
        Assert.True(Find("LabelCanvas/Biceps").activeSelf);
        Assert.False(Find("LabelCanvas/Heart").activeSelf);
        // With no argument, the call hides the canvas and the muscular labels but leaves the
        // Cardio Heart label's own flag on; a second call brings both back.
        Run("call GameController Label.ToggleLabels");
        Assert.False(Find("LabelCanvas").activeSelf);
        Assert.False(Find(Labels + "Biceps").activeSelf);
        Assert.True(Find("ImageTarget/Body Root/Body/Cardio/Labels/Heart").activeSelf);
        Run("call GameController Label.ToggleLabels");
        Assert.True(Find("LabelCanvas").activeSelf);
        Assert.True(Find(Labels + "Biceps").activeSelf);
    }

    [Fact]
    public void LanguageChangesLabelsAndUiTextsAndAnUnknownOneGivesEnglish()
    {
        // Label and UI languages are set by separate calls, so each change is followed by
        // SetUILanguage before the UI texts are read.
        Run("frames 1", "call GameController Label.SetLabelLanguage French", "call GameController Language.SetUILanguage");
        Assert.Equal("Grand pectoral", Get<Text>("LabelCanvas/Pectoralis major/Text").text);
        Assert.Equal("Squelette", Get<Text>("Canvas/Menu/Skeletal").text);
        Assert.Equal("Vue libre 3D du corps,\npas besoin d'imprimer le marqueur.", Get<Text>("Canvas/Help/Help 3D").text);
        Run("call GameController Label.SetLabelLanguage Arabic", "call GameController Language.SetUILanguage");
        // القلب: alef isolated, lam initial, qaf medial, lam medial, beh final.
        Assert.Equal("\uFE90\uFEE0\uFED8\uFEDF\uFE8D", Get<Text>("LabelCanvas/Heart/Text").text);
        Assert.Contains("<color=orange>", Get<Text>("Canvas/Help/Marker").text.Split('\n')[1].Split("</color>")[0]);
        Run("call GameController Label.SetLabelLanguage Klingon", "call GameController Language.SetUILanguage");
        Assert.Equal("Heart", Get<Text>("LabelCanvas/Heart/Text").text);
        Assert.Equal("Skeletal", Get<Text>("Canvas/Menu/Skeletal").text);
    }

    [Fact]
    public void LabelButtonFollowsItsLabelAndDraggingMovesTheLabelWhileTheAnchorStays()
    {
        Run("frames 1");
        var label = Find(Labels + "Biceps").transform;
        Near(Camera.main.WorldToScreenPoint(label.position), Find("LabelCanvas/Biceps").transform.position);
        float depth = (label.position - Camera.main.transform.position).magnitude;
        // Dragging to 600, 450 must move the label so it projects onto that screen point at the
        // same distance from the camera. Meanwhile its anchor stays at the file's position and the
        // Label String stays midway between them.
        Run("drag LabelCanvas/Biceps 600 450");
        var screen = Camera.main.WorldToScreenPoint(label.position);
        Near(new Vector3(600, 450, 0), new Vector3(screen.x, screen.y, 0));
        Assert.Equal(depth, (label.position - Camera.main.transform.position).magnitude, 0.001f);
        Near(new Vector3(0.28f, 1.2f, 0.05f), label.GetChild(0).position);
        Near((label.position + label.GetChild(0).position) / 2, label.Find("Label String").position);
        Run("call LabelCanvas/Biceps LabelPosition.Disable");
        Assert.False(label.gameObject.activeSelf);
        Assert.False(Find("LabelCanvas/Biceps").activeSelf);
    }

    [Fact]
    public void LabelStringIsMadeWhenAHandPlacedLabelWakes()
    {
        // This label sits under Prototype in the scene rather than coming from the file, so its
        // Label String is a clone made on wake, checked with no frame run.
        var label = Find("Prototype/Brain/Brain Label").transform;
        var line = label.Find("Label String(Clone)");
        Near((label.position + label.GetChild(0).position) / 2, line.position);
        // Half the label-to-anchor distance of 0.5, over the body's starting scale of 0.5.
        Assert.Equal(0.5f, line.localScale.y, 0.001f);
    }

    [Fact]
    public void QuizAsksFiveQuestionsInTheCurrentLanguageAndReadsTheScore()
    {
        Run("frames 1", "call GameController Label.SetLabelLanguage French", "call GameController Quiz.StartQuiz Muscular", "frames 1");
        var quiz = Get<Quiz>("GameController");
        for (int question = 0; question < 5; question++)
        {
            var hotspots = Children("Canvas/Quiz Hotspots");
            Assert.Equal(4, hotspots.Length);
            // The panel is named after the English answer, and its text must be the French name,
            // the second element of that loaded XML entry.
            string answer = quiz.questionPanel.name;
            var xml = Get<LoadXmlLabels>("GameController").xmlLabels.First(x => x.xmlLabels[0] == answer);
            Assert.Equal(xml.xmlLabels[1], quiz.questionPanel.GetComponentInChildren<Text>().text);
            var hotspot = Find("Canvas/Quiz Hotspots/" + answer);
            // The right hotspot must sit on the screen point of that label's anchor.
            Near(Camera.main.WorldToScreenPoint(Find(Labels + answer).transform.GetChild(0).position), hotspot.transform.position);
            // A second tap before the next set counts neither as an answer nor a question.
            Run("click Canvas/Quiz Hotspots/" + answer, "click Canvas/Quiz Hotspots/" + hotspots.First(h => h != answer));
            Assert.Equal(quiz.greenColor, hotspot.GetComponent<Image>().color);
            Assert.Equal(quiz.redColor, Get<Image>("Canvas/Quiz Hotspots/" + hotspots.First(h => h != answer)).color);
            // Five frames must pass before the next question is set.
            Run("frames 5");
        }
        Assert.Empty(Children("Canvas/Quiz Hotspots"));
        Assert.Equal("Ton score est 5 sur 5!", Get<Text>("Canvas/Result/Text").text);
        Run("call GameController Quiz.StartQuiz Skin", "frames 5");
        Assert.Empty(Children("Canvas/Quiz Hotspots"));
    }

    [Fact]
    public void SavingAMovedLabelWritesItsAnchorPositionToTheLabelsFile()
    {
        // On a device with a comma decimal the file is read and written as on any other.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        Start();
        // Under fr-FR, the file's 0.28 must still be read as the anchor's x.
        Near(new Vector3(0.28f, 1.2f, 0.05f), Find(Labels + "Biceps/Anchor").transform.position);
        Run("frames 1", "drag LabelCanvas/Biceps 600 450", "call " + Labels + "Biceps/Anchor SaveLabelToXML.WriteToXml");
        var anchor = Find(Labels + "Biceps/Anchor").transform.localPosition;
        var position = System.Xml.Linq.XDocument.Load(LabelsFile).Descendants("Label")
            .First(l => (string)l.Element("English") == "Biceps").Element("Position");
        // Saved values must match the anchor's local position in invariant format. The last check
        // proves the drag really changed x.
        Assert.Equal(new[] { anchor.x, anchor.y, anchor.z }.Select(v => v.ToString(CultureInfo.InvariantCulture)),
            new[] { "x", "y", "z" }.Select(n => (string)position.Element(n)));
        Assert.NotEqual("0.28", (string)position.Element("x"));
    }

    [Fact]
    public void ArticleOpensTheSystemsPageInTheCurrentLanguageAndClosingResetsTheBody()
    {
        Run("frames 1", "call GameController Label.SetLabelLanguage French",
            "call GameController ShowArticle.SetSystem Nervous", "call GameController ShowArticle.Show");
        var webView = Get<WebView>("WebView");
        var body = Get<BodyPosition>("GameController");
        Assert.Equal("https://fr.wikipedia.org/wiki/Syst%C3%A8me_nerveux", webView.url);
        Assert.True(webView.isShowing && body.isWebView);
        // Set by hand, so the check after Hide shows that closing the view clears it.
        body.startPosSaved = true;
        Run("call WebView WebView.Hide");
        Assert.False(body.isWebView || body.startPosSaved || Find("Canvas/Menu Button").activeSelf);
    }

    [Fact]
    public void ToggleARStopsAndStartsTheDeviceAndSwapsCameras()
    {
        // The first toggle leaves AR for the plain camera, with Background shown, the target
        // counted as tracked and the button offering AR. The second toggle reverses each of these.
        Run("frames 1", "call GameController ToggleAR.Toggle");
        var device = CameraDevice.Instance;
        Assert.False(device.started || device.initialised || TrackerManager.Instance.GetTracker<ObjectTracker>().IsActive);
        Assert.Same(Find("Camera"), Camera.main.gameObject);
        Assert.True(Find("Background").activeSelf && Get<DefaultTrackableEventHandler>("ImageTarget").tracked);
        Assert.Equal("AR", Get<Image>("Canvas/Toggle Button").sprite.name);
        Run("call GameController ToggleAR.Toggle");
        Assert.True(device.started && device.initialised && TrackerManager.Instance.GetTracker<MarkerTracker>().IsActive);
        Assert.Same(Find("ARCamera"), Camera.main.gameObject);
        Assert.False(Find("Background").activeSelf || Get<DefaultTrackableEventHandler>("ImageTarget").tracked);
        Assert.Equal("3D", Get<Image>("Canvas/Toggle Button").sprite.name);
    }

    [Fact]
    public void AndroidControlsAskForContinuousAutofocusAndEscapeQuits()
    {
        Run("frames 1");
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
        Run("key Escape", "frames 1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PrototypeRotationTurnsTheBodyAboutZByTheVerticalDrag()
    {
        Run("frames 1", "drag Canvas/Rotation Area 400 200");
        // A drag to 400, 200 must give 10 degrees about z and none about x or y.
        Near(new Vector3(0, 0, 10), Find("Prototype").transform.eulerAngles, 0.01f);
    }

    [Fact]
    public void PrototypeVisibleDimsTheIconOfAHiddenPartAndTogglesHotspots()
    {
        var icon = Get<Image>("Canvas/Prototype Menu/Brain Icon");
        // Each step flips Brain through ToggleObject and then calls SwitchPart. Only the named
        // part's icon is updated, so switching Lungs leaves the Brain icon at alpha 1 while Brain
        // is hidden.
        Run("call Canvas/Help ToggleObject.Activity Prototype/Brain", "call Prototype PrototypeVisible.SwitchPart Brain");
        Assert.Equal(0.5f, icon.color.a);
        Run("call Canvas/Help ToggleObject.Activity Prototype/Brain", "call Prototype PrototypeVisible.SwitchPart Brain");
        Assert.Equal(1f, icon.color.a);
        Run("call Canvas/Help ToggleObject.Activity Prototype/Brain", "call Prototype PrototypeVisible.SwitchPart Lungs");
        Assert.Equal(1f, icon.color.a);
        Run("call Prototype PrototypeVisible.ToggleHotspots");
        Assert.DoesNotContain(new[] { "Prototype/Hotspots/Heart Hotspot", "Prototype/Hotspots/Body Hotspot", "Canvas/Prototype Labels" },
            path => Find(path).activeSelf);
    }

    [Fact]
    public void ToggleObjectFlipsItsOwnObjectOrAnother()
    {
        // With no argument, Activity flips its own object, the shown help, off; with a path, it
        // flips that object instead, the hidden Background, on.
        Run("call Canvas/Help ToggleObject.Activity");
        Assert.False(Find("Canvas/Help").activeSelf);
        Run("call Canvas/Help ToggleObject.Activity Background");
        Assert.True(Find("Background").activeSelf);
    }

    [Fact]
    public void ClicksOpenTheMarkerUrlAndCloseTheHelp()
    {
        // The Marker click must open its URL, seen in the log, without reaching the Help panel
        // behind it.
        Run("click Canvas/Help/Marker");
        Assert.Contains("Application.OpenURL https://example.org/ar-marker.pdf", log.ToString());
        Assert.True(Find("Canvas/Help").activeSelf);
        Run("click Canvas/Help");
        Assert.False(Find("Canvas/Help").activeSelf);
    }
}
