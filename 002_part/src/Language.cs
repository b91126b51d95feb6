/*
 * Holds the interface texts in three languages and writes the ones for the language chosen in the
 * Label component on the same object into the assigned Text fields. Awake allocates one array per
 * text and Start fills them, so SetUILanguage and GetScoreText find only null entries if they are
 * called before Start. Arabic strings pass once through ArabicFixer.Fix while being filled, and
 * GetScoreText builds the score sentence from two translated pieces.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class Language : MonoBehaviour
{
    /// <summary>
    /// Text components that SetUILanguage writes to; each must be assigned before it runs.
    /// </summary>
    public Text helpElementAR;
    public Text helpElement3D;
    public Text hintAtlasElement;
    public Text hintFreeElement;
    public Text skinElement;
    public Text muscularElement;
    public Text skeletalElement;
    public Text cardioElement;
    public Text nervousElement;
    public Text respiratoyElement;
    public Text digestiveElement;

    /// <summary>
    /// Array length, equal to the count of labelLanguage values.
    /// </summary>
    private int langCount;
    /// <summary>
    /// Each array holds one string per language, indexed by the labelLanguage value cast to int.
    /// </summary>
    private string[] scoreTextFirst;
    private string[] scoreTextSecond;
    private string[] hintAtlas;
    private string[] hintFree;
    private string[] helpTextAR;
    private string[] helpText3D;
    private string[] skinText;
    private string[] muscularText;
    private string[] skeletalText;
    private string[] cardioText;
    private string[] nervousText;
    private string[] respiratoyText;
    private string[] digestiveText;
    /// <summary>
    /// Read only for its currentLanguage.
    /// </summary>
    private Label labels;

    void Awake()
    {
        labels = GetComponent<Label>();

        langCount = 3;
        scoreTextFirst = new string[langCount];
        scoreTextSecond = new string[langCount];

        hintAtlas = new string[langCount];
        hintFree = new string[langCount];

        helpTextAR = new string[langCount];
        helpText3D = new string[langCount];

        skinText = new string[langCount];
        muscularText = new string[langCount];
        skeletalText = new string[langCount];
        cardioText = new string[langCount];
        nervousText = new string[langCount];
        respiratoyText = new string[langCount];
        digestiveText = new string[langCount];
    }

    void Start()
    {
        // Casting the enum gives each language its slot, so English, French and Arabic land at 0,
        // 1 and 2.
        helpTextAR[(int)labelLanguage.English] = "Augmented Reality experience,\n<color=orange>Click here</color> to download the\nAR marker and Print it.";
        helpTextAR[(int)labelLanguage.French] = "Expérience de la Réalité Augmentée,\n<color=orange>Cliquez ici</color> pour télécharger\nle marqueur AR et l'imprimer.";
        helpTextAR[(int)labelLanguage.Arabic] = "تجربة الواقع الافتراضي المعزز،\n>/color<إضغط هنا>color=orange< لتحميل علامة AR\nو طباعتها.";
        // The fixed text replaces the raw one, so the array holds Arabic in display form and
        // SetUILanguage copies it without further processing.
        helpTextAR[(int)labelLanguage.Arabic] = ArabicFixer.Fix(helpTextAR[(int)labelLanguage.Arabic], true, true);

        helpText3D[(int)labelLanguage.English] = "3D Free view of the body,\nno need to print the marker.";
        helpText3D[(int)labelLanguage.French] = "Vue libre 3D du corps,\npas besoin d'imprimer le marqueur.";
        helpText3D[(int)labelLanguage.Arabic] = "عرض ثلاثي الأبعاد للجسم ،\nلا حاجة لطباعة العلامة.";
        helpText3D[(int)labelLanguage.Arabic] = ArabicFixer.Fix(helpText3D[(int)labelLanguage.Arabic], true, true);

        hintAtlas[(int)labelLanguage.English] = "Select a system from the bottom";
        hintAtlas[(int)labelLanguage.French] = "Sélectionne un système";
        hintAtlas[(int)labelLanguage.Arabic] = "اختر أحد أجهزة الجسم من الأسفل";
        hintAtlas[(int)labelLanguage.Arabic] = ArabicFixer.Fix(hintAtlas[(int)labelLanguage.Arabic], true, true);

        hintFree[(int)labelLanguage.English] = "Select the systems you want to show or hide";
        hintFree[(int)labelLanguage.French] = "Sélectionne les systèmes que tu veux afficher ou masquer";
        hintFree[(int)labelLanguage.Arabic] = "اختر أحد أجهزة الجسم من الأسفل";
        hintFree[(int)labelLanguage.Arabic] = ArabicFixer.Fix(hintFree[(int)labelLanguage.Arabic], true, true);

        scoreTextFirst[(int)labelLanguage.English] = "Your score is ";
        scoreTextFirst[(int)labelLanguage.French] = "Ton score est ";
        scoreTextFirst[(int)labelLanguage.Arabic] = "حصلت على ";
        scoreTextFirst[(int)labelLanguage.Arabic] = ArabicFixer.Fix(scoreTextFirst[(int)labelLanguage.Arabic], true, true);

        scoreTextSecond[(int)labelLanguage.English] = " out of ";
        scoreTextSecond[(int)labelLanguage.French] = " sur ";
        scoreTextSecond[(int)labelLanguage.Arabic] = " من أصل ";
        scoreTextSecond[(int)labelLanguage.Arabic] = ArabicFixer.Fix(scoreTextSecond[(int)labelLanguage.Arabic], true, true);

        skinText[(int)labelLanguage.English] = "Skin";
        skinText[(int)labelLanguage.French] = "La peau";
        skinText[(int)labelLanguage.Arabic] = "الجلد";
        skinText[(int)labelLanguage.Arabic] = ArabicFixer.Fix(skinText[(int)labelLanguage.Arabic], true, true);

        muscularText[(int)labelLanguage.English] = "Muscular";
        muscularText[(int)labelLanguage.French] = "Musculaire";
        muscularText[(int)labelLanguage.Arabic] = "العضلات";
        muscularText[(int)labelLanguage.Arabic] = ArabicFixer.Fix(muscularText[(int)labelLanguage.Arabic], true, true);

        skeletalText[(int)labelLanguage.English] = "Skeletal";
        skeletalText[(int)labelLanguage.French] = "Squelette";
        skeletalText[(int)labelLanguage.Arabic] = "الهيكل العظمي";
        skeletalText[(int)labelLanguage.Arabic] = ArabicFixer.Fix(skeletalText[(int)labelLanguage.Arabic], true, true);

        nervousText[(int)labelLanguage.English] = "Nervous";
        nervousText[(int)labelLanguage.French] = "Nerveux";
        nervousText[(int)labelLanguage.Arabic] = "ج العصبي";
        nervousText[(int)labelLanguage.Arabic] = ArabicFixer.Fix(nervousText[(int)labelLanguage.Arabic], true, true);

        cardioText[(int)labelLanguage.English] = "Cardiovascular";
        cardioText[(int)labelLanguage.French] = "Cardiovasculaire";
        cardioText[(int)labelLanguage.Arabic] = "الدورة الدموية";
        cardioText[(int)labelLanguage.Arabic] = ArabicFixer.Fix(cardioText[(int)labelLanguage.Arabic], true, true);

        respiratoyText[(int)labelLanguage.English] = "Respiratory";
        respiratoyText[(int)labelLanguage.French] = "Respiratoire";
        respiratoyText[(int)labelLanguage.Arabic] = "ج التنفسي";
        respiratoyText[(int)labelLanguage.Arabic] = ArabicFixer.Fix(respiratoyText[(int)labelLanguage.Arabic], true, true);

        digestiveText[(int)labelLanguage.English] = "Digestive";
        digestiveText[(int)labelLanguage.French] = "Digestif";
        digestiveText[(int)labelLanguage.Arabic] = "ج الهضمي";
        digestiveText[(int)labelLanguage.Arabic] = ArabicFixer.Fix(digestiveText[(int)labelLanguage.Arabic], true, true);
    }

    public void SetUILanguage()
    {
        // Maps the current language to an array index; English and any other value use 0.
        int currentLang = 0;
        switch (labels.currentLanguage)
        {
            case labelLanguage.French:
                currentLang = (int)labelLanguage.French;
                break;
            case labelLanguage.Arabic:
                currentLang = (int)labelLanguage.Arabic;
                break;
            default:
                break;
        }
        // Each element takes the string at that index; for example, index 1 gives the French
        // texts.
        helpElementAR.text = helpTextAR[currentLang];
        helpElement3D.text = helpText3D[currentLang];
        hintAtlasElement.text = hintAtlas[currentLang];
        hintFreeElement.text = hintFree[currentLang];
        skinElement.text = skinText[currentLang];
        muscularElement.text = muscularText[currentLang];
        skeletalElement.text = skeletalText[currentLang];
        cardioElement.text = cardioText[currentLang];
        nervousElement.text = nervousText[currentLang];
        respiratoyElement.text = respiratoyText[currentLang];
        digestiveElement.text = digestiveText[currentLang];
    }

    /// <summary>
    /// Builds the sentence reporting score out of maxScore in the current language.
    /// </summary>
    public string GetScoreText(int score, int maxScore)
    {
        // Same language-to-index mapping as in SetUILanguage.
        int currentLang = 0;
        switch (labels.currentLanguage)
        {
            case labelLanguage.French:
                currentLang = (int)labelLanguage.French;
                break;
            case labelLanguage.Arabic:
                currentLang = (int)labelLanguage.Arabic;
                break;
            default:
                break;
        }
        string scoreText;

        // Arabic joins the pieces in reverse: "!", maxScore, the second piece, score, then the
        // first piece. Example in English with score 7 and maxScore 10: "Your score is 7 out of
        // 10!".
        if (currentLang == (int)labelLanguage.Arabic)
            scoreText = "!" + maxScore + scoreTextSecond[currentLang] + score + scoreTextFirst[currentLang];
        else
            scoreText = scoreTextFirst[currentLang] + score + scoreTextSecond[currentLang] + maxScore + "!";

        return scoreText;
    }
}
