// The scene and the prefab assets that the Unity scene and prefab files would hold, built in code.
// Art is blank: objects carry only their place and the components the scripts use.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using VoxelBusters.NativePlugins;

/// <summary>
/// Holds no state of its own: every object made here goes into the engine's scene or, through
/// AddPrefab, its table of prefab assets.
/// </summary>
public static class AtlasScene
{
    /// <summary>
    /// The parent is set with worldPositionStays false, so x, y and z are local to the parent. A
    /// null parent makes a scene root, which Engine.Find reaches by its name as the first part of a
    /// path.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// The Text sits on a new child object, so the returned component's gameObject is that child,
    /// not the parent passed in.
    /// </summary>
    static Text MakeText(string name, Transform parent, float x = 0, float y = 0) =>
        Make(name, parent, x: x, y: y).AddComponent<Text>();

    /// <summary>
    /// Host.Start calls this after Engine.Reset and before Engine.Load, so every field below is set
    /// before any Awake runs. Load then wakes each active component in the order it is added here.
    /// </summary>
    public static void Build()
    {
        // Resources.Load gives a registered prefab of that name first, and none is registered yet.
        // So this reads Assets/Resources/Labels.xml under the working directory, and labelsFile is
        // null when that file is absent.
        var labelsFile = (TextAsset)Resources.Load("Labels");

        // Prefab assets.
        var labelPrefab = Make("Label");
        // The anchor child is tagged LabelAnchor and shares the text asset that LoadXmlLabels on
        // the controller is given.
        var saveLabel = Make("Anchor", labelPrefab.transform, "LabelAnchor").AddComponent<SaveLabelToXML>();
        (saveLabel.xmlTextAsset, saveLabel.type) = (labelsFile, LType.Anchor);
        // AddPrefab keys the asset by its name and takes out of the scene only the components
        // present at this call, so each prefab is finished before it is registered. A later prefab
        // with the same name would replace it.
        Engine.AddPrefab(labelPrefab);
        Engine.AddPrefab(Make("Label String"));
        var labelButton = Make("Label Button");
        labelButton.AddComponent<Image>();
        labelButton.AddComponent<LabelPosition>();
        MakeText("Text", labelButton.transform);
        Engine.AddPrefab(labelButton);
        // HotspotPosition's Awake looks up the GameController tag, so the controller built below
        // must exist when an instance is made. Its Update then keeps the hotspot on the screen
        // point of its label through Camera.main.
        var hotspot = Make("Quiz Hotspot");
        hotspot.AddComponent<Image>();
        hotspot.AddComponent<HotspotPosition>();
        Engine.AddPrefab(hotspot);
        var missile = Make("Missile");
        missile.AddComponent<Script_missile>();
        Engine.AddPrefab(missile);

        // Cameras looking at the body.
        var arCamera = Make("ARCamera", null, "MainCamera", 0, 0.9f, -4);
        arCamera.AddComponent<Camera>();
        arCamera.AddComponent<VuforiaAbstractBehaviour>();
        var simpleCamera = Make("Camera", null, "MainCamera", 0, 0.9f, -4);
        simpleCamera.AddComponent<Camera>();
        // Objects deactivated here are skipped by Engine.Load, which wakes only what is active in
        // the hierarchy.
        simpleCamera.SetActive(false);
        var background = Make("Background");
        background.SetActive(false);

        // The body on its image target.
        var imageTarget = Make("ImageTarget");
        imageTarget.AddComponent<DefaultTrackableEventHandler>();
        var bodyRoot = Make("Body Root", imageTarget.transform);
        // Halving the root's scale halves the world size and offsets of the whole body tree under
        // it.
        bodyRoot.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        var body = Make("Body", bodyRoot.transform, "Body");
        // Each system is a child of Body tagged with its own name, with an empty Labels child
        // under it, for example Body Root/Body/Skeletal/Labels.
        foreach (string system in new[] { "Muscular", "Skeletal", "Cardio", "Nervous", "Respiratory", "Digestive" })
            Make("Labels", Make(system, body.transform, system).transform);
        Make("Skin Fade", bodyRoot.transform, "SkinFade");
        Make("Skin Solid", bodyRoot.transform, "SkinSolid");

        // The user interface, in screen pixels.
        Make("LabelCanvas", null, "LabelCanvas");
        // The canvas stays at the origin with unit scale, so a child's local x and y are its
        // screen pixels on the 800 × 600 camera, where (400, 300) is the centre. The host takes
        // its click point straight from the world position.
        var canvas = Make("Canvas").transform;
        var help = Make("Help", canvas, x: 400, y: 300);
        help.AddComponent<OnTapClose>();
        help.AddComponent<ToggleObject>();
        // Under Help at (400, 300), the marker lands on (400, 250).
        var marker = MakeText("Marker", help.transform, 0, -50);
        marker.gameObject.AddComponent<OnClickURL>().url = "https://example.org/ar-marker.pdf";
        var menu = Make("Menu", canvas).transform;
        // The order of t decides the Language fields below. Prepend puts each item in front, so
        // the array is Marker, Help 3D, then the nine menu texts, eleven in all. Help 3D is made
        // when its Prepend argument is evaluated, before the lazy Select runs in ToArray, so it
        // enters the scene ahead of the menu texts.
        Text[] t = new[] { "Hint Atlas", "Hint Free", "Skin", "Muscular", "Skeletal", "Cardio", "Nervous", "Respiratory", "Digestive" }
            .Select(name => MakeText(name, menu)).Prepend(MakeText("Help 3D", help.transform)).Prepend(marker).ToArray();
        // An empty container, handed to Quiz as quizCanvas.
        var quizHotspots = Make("Quiz Hotspots", canvas);
        // Question and Result get their text children first and are then deactivated, so they
        // start hidden and are not woken by Load.
        var question = Make("Question", canvas, x: 400, y: 550);
        MakeText("Text", question.transform);
        question.SetActive(false);
        var result = Make("Result", canvas, x: 400, y: 300);
        MakeText("Text", result.transform);
        result.SetActive(false);
        var menuButton = Make("Menu Button", canvas, x: 40, y: 560);
        var toggleButton = Make("Toggle Button", canvas, x: 760, y: 560).AddComponent<Image>();
        var webView = Make("WebView").AddComponent<WebView>();

        // The game controller, its components in the order of the scene.
        var controller = Make("GameController", null, "GameController", 0, 0.9f, 0);
        controller.AddComponent<LoadXmlLabels>().xmlTextAsset = labelsFile;
        var label = controller.AddComponent<Label>();
        label.labelsRadius = 1;
        label.colors = new[] { new Color(0.9f, 0.3f, 0.3f), new Color(0.3f, 0.6f, 0.9f), new Color(0.3f, 0.8f, 0.4f) };
        var language = controller.AddComponent<Language>();
        (language.helpElementAR, language.helpElement3D, language.hintAtlasElement, language.hintFreeElement, language.skinElement,
            language.muscularElement, language.skeletalElement, language.cardioElement, language.nervousElement,
            language.respiratoyElement, language.digestiveElement) = (t[0], t[1], t[2], t[3], t[4], t[5], t[6], t[7], t[8], t[9], t[10]);
        var quiz = controller.AddComponent<Quiz>();
        (quiz.quizCanvas, quiz.questionPanel, quiz.resultPanel) = (quizHotspots.transform, question, result);
        (quiz.redColor, quiz.greenColor) = (new Color(1, 0, 0), new Color(0, 1, 0));
        var article = controller.AddComponent<ShowArticle>();
        (article.webView, article.menuButton) = (webView, menuButton);
        controller.AddComponent<BodyPosition>();
        var toggleAR = controller.AddComponent<ToggleAR>();
        (toggleAR.cameraAR, toggleAR.cameraSimple, toggleAR.background) = (arCamera, simpleCamera, background);
        (toggleAR.imageTarget, toggleAR.body) = (imageTarget.transform, bodyRoot.transform);
        (toggleAR.buttonAR, toggleAR.button3D) = (new Sprite { name = "AR" }, new Sprite { name = "3D" });
        (toggleAR.toggleButton, toggleAR.modeAR) = (toggleButton, true);
        controller.AddComponent<AndroidControls>();

        // The prototype viewer.
        var prototype = Make("Prototype", null, "Untagged", 3, 0.9f, 0);
        // partNames fixes one order for parts, icons and hotspots, and the tuples below take
        // indices 0 to 5 in that order, so Brain is parts[3].
        string[] partNames = { "Body", "Skeleton", "Skull", "Brain", "Veins", "Heart" };
        var parts = partNames.Select(name => Make(name, prototype.transform)).ToArray();
        var iconMenu = Make("Prototype Menu", canvas).transform;
        var icons = partNames.Select(name => Make(name + " Icon", iconMenu).AddComponent<Image>()).ToArray();
        var hotspotRoot = Make("Hotspots", prototype.transform).transform;
        var hotspots = partNames.Select(name => Make(name + " Hotspot", hotspotRoot)).ToArray();
        var visible = prototype.AddComponent<PrototypeVisible>();
        (visible.body, visible.skeleton, visible.skull, visible.brain, visible.veins, visible.heart) = (parts[0], parts[1], parts[2], parts[3], parts[4], parts[5]);
        (visible.body_image, visible.skeleton_image, visible.skull_image, visible.brain_image, visible.veins_image, visible.heart_image) =
            (icons[0], icons[1], icons[2], icons[3], icons[4], icons[5]);
        (visible.body_hotspot, visible.skeleton_hotspot, visible.skull_hotspot, visible.brain_hotspot, visible.veins_hotspot, visible.heart_hotspot) =
            (hotspots[0], hotspots[1], hotspots[2], hotspots[3], hotspots[4], hotspots[5]);
        visible.label_canvas = Make("Prototype Labels", canvas);
        // At the screen centre, where a host drag on it starts. Its body is the whole Prototype
        // root, not a single part.
        Make("Rotation Area", canvas, x: 400, y: 300).AddComponent<PrototypeRotation>().body = prototype.transform;
        // No rotation or scale lies on the way, so positions add up: Brain sits at the Prototype's
        // (3, 0.9, 0), the label at (3.5, 1.5, 0) and its anchor at (3.1, 1.2, 0).
        var brainLabel = Make("Brain Label", parts[3].transform, x: 0.5f, y: 0.6f);
        Make("Anchor", brainLabel.transform, "LabelAnchor", -0.4f, -0.3f);
        // LabelString is added after its anchor child already exists.
        brainLabel.AddComponent<LabelString>();

        // The first part's scripts.
        var text3dCS = Make("Arabic 3D CS");
        text3dCS.AddComponent<TextMesh>();
        text3dCS.AddComponent<Fix3dTextCS>().text = "سلام 2017";
        var text3dJS = Make("Arabic 3D JS");
        text3dJS.AddComponent<TextMesh>();
        var fix3dJS = text3dJS.AddComponent<Fix3dTextJS>();
        (fix3dJS.text, fix3dJS.tashkeel) = ("مَرحبا", false);
        var guiCS = Make("Arabic GUI CS");
        guiCS.AddComponent<GUIText>();
        var fixGuiCS = guiCS.AddComponent<FixGUITextCS>();
        (fixGuiCS.text, fixGuiCS.hinduNumbers) = ("لا 123", false);
        var guiJS = Make("Arabic GUI JS");
        guiJS.AddComponent<GUIText>();
        guiJS.AddComponent<FixGUITextJS>().text = "مَرحبا";
        Make("Rotating Zone", null, "Untagged", -3).AddComponent<RotatingZone>().rotationSpeed = 90;
        var pingPong = Make("Ping Pong", null, "Untagged", 0, 3).AddComponent<pingPong>();
        (pingPong.speed, pingPong.length) = (0.5f, 1);
        // The projectile is the Missile prefab asset, which AddPrefab took out of the scene, so
        // the scene holds no missile until one is made from it.
        Make("Missile Launcher", null, "Untagged", -5, 2).AddComponent<script_missile_Launcher>().projectile = missile;
    }
}
