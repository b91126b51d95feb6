/*
 * Opens the Wikipedia article for the current body system in a native WebView, choosing the page
 * by system name and by the label language. Awake sizes six per-system link arrays to langCount
 * and Start fills them, each ordered English, French, Arabic to match the index Show derives from
 * Label.currentLanguage. SetSystem stores the name Show switches on. BodyPosition.isWebView stays
 * true from Show until the WebView's hide event, whose handler also hides the menu button and
 * clears startPosSaved.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

/// <summary>
/// Shows the article on the selected system in the selected language
/// </summary>
public class ShowArticle : MonoBehaviour 
{
    public WebView webView;
    public GameObject menuButton;
    string[] muscularArticleLink, skeletalArticleLink, cardioArticleLink, nervousArticleLink, respiratoyArticleLink, digestiveArticleLink;

    /// <summary>
    /// Length of every link array; the language index from Show must stay below it, so a new
    /// language needs a larger count and a new slot filled in Start.
    /// </summary>
    int langCount;
    Label labels;
    BodyPosition bodyPos;
    string currentSystem;

    /// <summary>
    /// The arrays are only allocated here and their entries are set in Start, so Show depends on
    /// Start having run first.
    /// </summary>
    void Awake()
    {
        labels = GetComponent<Label>();
        bodyPos = GetComponent<BodyPosition>();
        langCount = 3;
        // Default, so Show loads the muscular article if SetSystem was never called.
        currentSystem = "Muscular";

        muscularArticleLink = new string[langCount];
        skeletalArticleLink = new string[langCount];
        cardioArticleLink = new string[langCount];
        nervousArticleLink = new string[langCount];
        respiratoyArticleLink = new string[langCount];
        digestiveArticleLink = new string[langCount];     
    }

    void Start()
    {
        muscularArticleLink[0] = "https://en.wikipedia.org/wiki/Muscular_system";
        muscularArticleLink[1] = "https://fr.m.wikipedia.org/wiki/Syst%C3%A8me_musculaire";
        muscularArticleLink[2] = "https://ar.wikipedia.org/wiki/%D8%AC%D9%87%D8%A7%D8%B2_%D8%B9%D8%B6%D9%84%D9%8A";

        skeletalArticleLink[0] = "https://en.wikipedia.org/wiki/Human_skeleton";
        skeletalArticleLink[1] = "https://fr.wikipedia.org/wiki/Squelette_humain";
        skeletalArticleLink[2] = "https://ar.wikipedia.org/wiki/%D9%87%D9%8A%D9%83%D9%84_%D8%B9%D8%B8%D9%85%D9%8A_%D8%A8%D8%B4%D8%B1%D9%8A";

        cardioArticleLink[0] =  "https://en.wikipedia.org/wiki/Circulatory_system#Human_cardiovascular_system";
        cardioArticleLink[1] = "https://fr.wikipedia.org/wiki/Appareil_cardiovasculaire";
        cardioArticleLink[2] = "https://ar.m.wikipedia.org/wiki/%D8%AC%D9%87%D8%A7%D8%B2_%D8%A7%D9%84%D8%AF%D9%88%D8%B1%D8%A7%D9%86";

        nervousArticleLink[0] = "https://en.wikipedia.org/wiki/Nervous_system";
        nervousArticleLink[1] = "https://fr.wikipedia.org/wiki/Syst%C3%A8me_nerveux";
        nervousArticleLink[2] = "https://ar.wikipedia.org/wiki/%D8%A7%D9%84%D8%AC%D9%87%D8%A7%D8%B2_%D8%A7%D9%84%D8%B9%D8%B5%D8%A8%D9%8A";

        respiratoyArticleLink[0] = "https://en.wikipedia.org/wiki/Respiratory_system";
        respiratoyArticleLink[1] = "https://fr.wikipedia.org/wiki/Appareil_respiratoire";
        respiratoyArticleLink[2] = "https://ar.wikipedia.org/wiki/%D8%AC%D9%87%D8%A7%D8%B2_%D8%A7%D9%84%D8%AA%D9%86%D9%81%D8%B3";

        digestiveArticleLink[0] = "https://en.wikipedia.org/wiki/Human_digestive_system";
        digestiveArticleLink[1] = "https://fr.wikipedia.org/wiki/Appareil_digestif";
        digestiveArticleLink[2] = "https://ar.wikipedia.org/wiki/%D8%AC%D9%87%D8%A7%D8%B2_%D8%A7%D9%84%D9%87%D8%B6%D9%85";
    }

    /// <summary>
    /// DidHideEvent is static, so the handler is added on enable and removed on disable; this keeps
    /// a disabled component from reacting and avoids adding it twice after re-enabling.
    /// </summary>
    void OnEnable()
    {
        WebView.DidHideEvent += DidHideEvent;
    }

    void OnDisable()
    {
        WebView.DidHideEvent -= DidHideEvent;
    }

    /// <summary>
    /// Sets the current system that is in focus to the parameter string
    /// </summary>
    /// <param name="system">Selected system</param>
    public void SetSystem(string system)
    {
        // The name must exactly match one of Show's case strings, which compare case-sensitively.
        currentSystem = system;
    }

    /// <summary>
    /// Shows the article based on the system and language (link to corresponding article in wikipedia)
    /// </summary>
    public void Show()
    {
        bodyPos.isWebView = true;  //Prevent Tracking to resume in webview

        // English and any unlisted language keep 0; for example, Arabic gives 2, so Show loads the
        // third entry of the chosen array.
        int index = 0;
        switch (labels.currentLanguage)
        {
            case labelLanguage.French:
                index = 1;
                break;
            case labelLanguage.Arabic:
                index = 2;
                break;

            default:
                break;
        }

        webView.ClearCache();  //Clear cache else loads saved locally
        webView.Show();

        // An unmatched name falls to default: the web view is already shown but nothing is loaded,
        // and isWebView stays true until the view is hidden.
        switch (currentSystem)
        {
            case "Muscular":
                webView.LoadRequest(muscularArticleLink[index]);                                    
                break;
            case "Skeletal":
                webView.LoadRequest(skeletalArticleLink[index]);
                break;
            case "Cardio":
                webView.LoadRequest(cardioArticleLink[index]);
                break;
            case "Nervous":
                webView.LoadRequest(nervousArticleLink[index]);
                break;
            case "Respiratory":
                webView.LoadRequest(respiratoyArticleLink[index]);
                break;
            case "Digestive":
                webView.LoadRequest(digestiveArticleLink[index]);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Hide the article on event
    /// </summary>
    /// <param name="w">Webview object</param>
    void DidHideEvent(WebView w)
    {
        // Clearing the flag lets tracking resume now that the article is closed.
        bodyPos.isWebView = false;

        menuButton.SetActive(false);  //Return to initial screen when article is closed
        bodyPos.startPosSaved = false;  //Recreate transform matrix
    }
}
