/*
 * Checks localisation end to end. A language is chosen through the dashboard, UI buttons or
 * actions, and the choice is saved across Host.Reset. Keys are translated into SysFontText and UI
 * Text, and right-to-left and Indic text is shaped for display. The tests also follow a floating
 * label as it fades in, hangs, falls and is hung again. Label builds an SCR_LocalizedLabel, and
 * Shown and Physics find the generated holder and its physics object. Room adds a floor and wires
 * the AudioManager's attach and detach events to toggle marker objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A chosen language is kept and texts show its translations, shaped for its script.
// A labelled object's label hangs on its line, fades, can be pulled off and re-hung.
public class LanguageTests : WorldTest
{
    /// <summary>
    /// These markers are set by Room. They turn active when the label attach or detach sound event
    /// fires.
    /// </summary>
    private GameObject attachSound;
    private GameObject detachSound;

    // A labelled lamp as a room holds it: the label object above the lamp, its red dot on the lamp.
    private static SCR_LocalizedLabel Label(string key, LabelType type = LabelType.GameLabel)
    {
        GameObject labelObject = new GameObject("Lamp Label");
        // The label sits at (2, 4), and AttachPoint (0, −2) is taken from there. This gives the
        // red dot at (2, 2), where the hanging test expects it.
        labelObject.transform.position = new Vector3(2, 4, 0);
        SCR_LocalizedLabel label = labelObject.AddComponent<SCR_LocalizedLabel>();
        label.Text = key;
        label.Type = type;
        label.AttachPoint = new Vector2(0, -2);
        return label;
    }

    // The label's generated text, or null while no label is shown.
    private static SysFontText Shown()
    {
        // Returns null once the holder has been destroyed, which happens after labels are turned
        // off and their fade-out ends.
        LocalizedLabelHolder holder = Object.FindObjectOfType<LocalizedLabelHolder>();
        return holder == null ? null : holder.Text;
    }

    private static GameObject Physics()
    {
        // Looks the object up by its generated name: "LocalizedLabel_", then the label object's
        // name, then "_Generated". Renaming the object in Label breaks this lookup.
        return GameObject.Find("LocalizedLabel_Lamp Label_Generated");
    }

    private void Room()
    {
        InputCamera(8);

        GameObject floor = new GameObject("Floor");
        floor.transform.position = new Vector3(0, -6, 0);
        // The floor's top is at y = −5, and it is 40 wide. A fallen label comes to rest just above
        // it.
        floor.AddComponent<BoxCollider2D>().size = new Vector2(40, 2);

        AudioManager audio = Audio();
        attachSound = new GameObject("Attach Sound");
        detachSound = new GameObject("Detach Sound");
        // The markers start inactive. Each event's ACTION_Toggle targets its own object, so
        // activeSelf true means the event fired an odd number of times.
        attachSound.SetActive(false);
        detachSound.SetActive(false);
        audio.LabelAttachEvent = attachSound.AddComponent<TRIGGER_OnDirectEvent>();
        attachSound.AddComponent<ACTION_Toggle>().Target = attachSound;
        audio.LabelDetachEvent = detachSound.AddComponent<TRIGGER_OnDirectEvent>();
        detachSound.AddComponent<ACTION_Toggle>().Target = detachSound;
    }

    private static void NoErrors()
    {
        // Unlike Assert.Empty, this assertion puts every error text, one per line, into the
        // failure message.
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
    }

    [Fact]
    public void TheLanguageButtonCyclesTheUsersLanguagesKeepsTheChoiceAndLabelsFollowIt()
    {
        // Sets the starting language through the dashboard before the scene is built.
        External.DashboardSetLanguage("en");
        CUSTOM_ChangeLanguage button = null;
        CUSTOM_LanguageSubject labels = null;
        Host.Build(() =>
        {
            Canvas canvas = Overlay();
            Button language = UiButton(canvas.transform, "Language Button", new Vector2(960f, 700f));
            button = language.gameObject.AddComponent<CUSTOM_ChangeLanguage>();
            button.currentLanguage = new GameObject("Code").AddComponent<Text>();
            // The onClick listeners are added by hand, so PressUi reaches the components' handlers
            // through the Button.
            language.onClick.AddListener(button.OnButtonClick);
            Button labelsButton = UiButton(canvas.transform, "Labels Button", new Vector2(960f, 620f));
            labels = labelsButton.gameObject.AddComponent<CUSTOM_LanguageSubject>();
            labelsButton.onClick.AddListener(labels.OnClickUI);
            Label("Lamp");
        });
        // The labels button turns labels on. The two seconds let the label fade in fully.
        PressUi(labels);
        Host.StepSeconds(2);
        Assert.Equal("en", button.currentLanguage.text);
        Assert.Equal("Lamp", Shown().Text);

        // One press moves the language from en to fr. The label follows with its French text.
        PressUi(button);
        Host.StepSeconds(2);
        Assert.Equal("fr", button.currentLanguage.text);
        Assert.Equal("Lampe", Shown().Text);
        // Only the first line of the string is translated. The unknown second line, Z, is kept as
        // written.
        Assert.Equal("Lampe\nZ", LocalizationManager.Instance.Translate("Lamp\nZ", false));
        Assert.Equal(1f, Shown().FontColor.a);
        // The last analytics event records the new language under "Set Language".
        Assert.Equal("fr", Amplitude.Instance.Events.Last().Properties["Set Language"]);

        // After a restart the saved choice is back, though the dashboard's labels used the default language since.
        Host.Reset(PrefsFolder);
        // A CONTENT_UILabel is built after the reset, so the scene uses the language manager
        // again.
        Host.Build(() => new GameObject("Title").AddComponent<CONTENT_UILabel>().Text = "Sound");
        Host.Step();
        Assert.Equal("fr", LocalizationManager.Instance.LanguageCode);
        NoErrors();
    }

    [Fact]
    public void ActionsChangeAndCycleTheLanguageAndTextIsShapedForItsScript()
    {
        TRIGGER_OnDirectEvent toPersian = null, toHindi = null, cycle = null;
        LocalizationManager.Instance.SetLanguage("en");
        Host.Build(() =>
        {
            GameObject flags = new GameObject("Flags");
            // Each trigger is followed by its own action. The triggers activated below are set up
            // as the flag for "fa", the flag for "hi" and a language cycle.
            toPersian = flags.AddComponent<TRIGGER_OnDirectEvent>();
            flags.AddComponent<ACTION_ChangeLanguage>().TargetLangauge = "fa";
            toHindi = flags.AddComponent<TRIGGER_OnDirectEvent>();
            flags.AddComponent<ACTION_ChangeLanguage>().TargetLangauge = "hi";
            cycle = flags.AddComponent<TRIGGER_OnDirectEvent>();
            flags.AddComponent<ACTION_CycleLanguage>();
            Label("Bed", LabelType.MenuTitle);
        });
        Host.Step();

        // Persian: letters in their joined forms (start, middle, end), the line turned for left-to-right drawing.
        toPersian.ExternalActivate();
        Host.StepSeconds(1);
        Assert.Equal("\uFE96\uFEA8\uFE97", Shown().Text);

        // Hindi: the vowel sign i goes before its consonant.
        toHindi.ExternalActivate();
        Host.StepSeconds(1);
        Assert.Equal("\u093F\u092C\u0938\u094D\u0924\u0930", Shown().Text);
        // The language code changes at once, without stepping. The shown label needs a second of
        // frames to follow the next cycle.
        cycle.ExternalActivate();
        Assert.Equal("en", LocalizationManager.Instance.LanguageCode);
        cycle.ExternalActivate();
        Host.StepSeconds(1);
        Assert.Equal("Lit", Shown().Text);
        NoErrors();
    }

    [Fact]
    public void ALabelHangsOnItsLineFadingInWhileLabelsAreOnAndOutWhenTheyAreOff()
    {
        LocalizationManager.Instance.SetLanguage("en");
        Host.Build(() => Label("Lamp"));
        Host.StepSeconds(2);
        // Labels have not been made visible yet, so no holder exists even after two seconds.
        Assert.Null(Shown());

        LocalizationManager.Instance.SetVisiblity(true);
        Host.StepSeconds(0.5f);
        // Half a second after labels are turned on, the alpha is read while it is still fading in.
        float fading = Shown().FontColor.a;
        Host.StepSeconds(1.5f);
        Assert.InRange(fading, 0.05f, 0.9f);
        Assert.Equal(1f, Shown().FontColor.a);
        LocalizedLabelHolder holder = Object.FindObjectOfType<LocalizedLabelHolder>();
        Assert.True(Physics().GetComponent<SCR_Hangable>().IsHanging);
        Assert.True(Vector3.Distance(new Vector3(2, 4, 0), holder.TextHolder.transform.position) < 0.1f);
        Assert.True(holder.GraphicsHolder.activeSelf);
        // The dot hangs at the label's position plus AttachPoint: (2, 4) + (0, −2) = (2, 2).
        Assert.Equal(new Vector3(2, 2, 0), holder.Dot.transform.position);

        // Turning labels off fades the text out. After 1.5 s both the holder and the physics
        // object are gone.
        LocalizationManager.Instance.SetVisiblity(false);
        Host.StepSeconds(0.5f);
        Assert.InRange(Shown().FontColor.a, 0.05f, 0.9f);
        Host.StepSeconds(1);
        Assert.Null(Shown());
        Assert.Null(Physics());
        NoErrors();
    }

    [Fact]
    public void ALabelPulledOffItsLineFallsAndADoubleTapHangsItAgain()
    {
        LocalizationManager.Instance.SetLanguage("en");
        LocalizationManager.Instance.SetVisiblity(true);
        Host.Build(() => { Room(); Label("Lamp"); });
        Host.StepSeconds(2);
        GameObject physics = Physics();
        // The grab point is the physics object's own screen position, so the press lands on the
        // label.
        Vector2 grab = ScreenPoint(physics.transform.position);
        Host.SetMouse(grab, true);
        Host.Step();
        // The pointer moves 20 px right and 20 px down each frame, for 200 px each way over ten
        // frames. This pulls the label off its line and fires the detach sound.
        for (int i = 1; i <= 10; i++)
        {
            Host.SetMouse(grab + new Vector2(20 * i, -20 * i), true);
            Host.Step();
        }
        Assert.False(physics.GetComponent<SCR_Hangable>().IsHanging);
        Assert.True(detachSound.activeSelf);
        Host.StepSeconds(0.5f);
        // Letting go far from the line drops the label. Two seconds later it rests between y −5.5
        // and −4, on the floor whose top is at −5.
        Host.SetMouse(grab + new Vector2(200, -200), false);
        Host.StepSeconds(2);
        Assert.InRange(physics.transform.position.y, -5.5f, -4);

        // Two quick taps on the fallen label form the double tap. Three seconds later the label
        // hangs again near (2, 4), and the attach sound has fired.
        Tap(physics.transform.position);
        Tap(physics.transform.position);
        Host.StepSeconds(3);
        Assert.True(physics.GetComponent<SCR_Hangable>().IsHanging);
        Assert.True(attachSound.activeSelf);
        Assert.True(Vector2.Distance(physics.transform.position, new Vector2(2, 4)) < 0.3f);
        NoErrors();
    }

    [Fact]
    public void AKeyMissingFromTheLanguageShowsNoLabelWhileUiLabelsShowTheKey()
    {
        // French has no entry for "Teapot", so the game label stays hidden while the UI Text shows
        // the key itself.
        LocalizationManager.Instance.SetLanguage("fr");
        LocalizationManager.Instance.SetVisiblity(true);
        Text missing = null;
        CONTENT_UILabel labelsButton = null;
        Host.Build(() =>
        {
            Label("Teapot");
            GameObject title = new GameObject("Title");
            missing = title.AddComponent<Text>();
            title.AddComponent<CONTENT_UILabel>().Text = "Teapot";
            GameObject button = new GameObject("Labels Button");
            button.AddComponent<SysFontText>();
            labelsButton = button.AddComponent<CONTENT_UILabel>();
            labelsButton.Text = "Labels";
            // toUpper makes the shown text upper case, both in the default language and after
            // SetLanguage.
            labelsButton.toUpper = true;
        });
        Host.StepSeconds(2);
        Assert.Null(Shown());
        Assert.Equal("Teapot", missing.text);

        // UI labels show the default language; SetLanguage puts one into another, from the App strings.
        SysFontText shown = labelsButton.GetComponent<SysFontText>();
        Assert.Equal("LABELS", shown.Text);
        labelsButton.SetLanguage("fr");
        Assert.Equal("ÉTIQUETTES", shown.Text);
        NoErrors();
    }

    [Fact]
    public void AnUnknownLanguageShowsNoLabelsUntilTheLanguageButtonFallsBackToTheFirstLanguage()
    {
        // An unknown code is kept as the language, and the failed lookup is logged with
        // "xx.lproj/Localizable". No label is shown.
        External.DashboardSetLanguage("xx");
        LocalizationManager.Instance.SetVisiblity(true);
        Host.Build(() => Label("Lamp"));
        Host.StepSeconds(2);
        Assert.Equal("xx", LocalizationManager.Instance.LanguageCode);
        Assert.Null(Shown());
        Assert.Contains(Host.Logs, a => a.Contains("xx.lproj/Localizable"));

        CUSTOM_ChangeLanguage button = null;
        Host.Build(() =>
        {
            // Built into an unknown language, the language button falls back to en. It writes en
            // to the dashboard as well, after which the label appears.
            button = new GameObject("Language Button").AddComponent<CUSTOM_ChangeLanguage>();
            button.currentLanguage = new GameObject("Code").AddComponent<Text>();
        });
        Host.StepSeconds(2);
        Assert.Equal("en", button.currentLanguage.text);
        Assert.Equal("en", External.DashboardGetLanguage());
        Assert.Equal("Lamp", Shown().Text);
        NoErrors();
    }

    [Fact]
    public void RightToLeftLettersTakeTheirJoiningFormsAndLinesAreTurned()
    {
        // Persian: isolated, start, middle, end and non-joining letters.
        Assert.Equal("\uFEEA\uFEE7\uFE8E\uFEA7\uFEB0\uFB59\uFEB7\uFE81", DATA_Dashboard.ProcessTranslation("fa", "\u0622\u0634\u067E\u0632\u062E\u0627\u0646\u0647"));
        // Arabic: lam and alef joined into one form; a digit stays itself.
        Assert.Equal("\uFEE1\uFEFC\uFEB3", DATA_Dashboard.ProcessTranslation("ar", "\u0633\u0644\u0627\u0645"));
        // A digit is passed through unchanged when it is processed on its own.
        Assert.Equal("\u0664", DATA_Dashboard.ProcessTranslation("ar", "\u0664"));
        // Urdu: the table's last letter joins to the one before it.
        Assert.Equal("\uFBB1\uFEE7", DATA_Dashboard.ProcessTranslation("ur", "\u0646\u06D3"));
    }

    [Fact]
    public void ATitleLabelShowsItsTranslationFadingInWithAColliderSizedToItsText()
    {
        LocalizationManager.Instance.SetLanguage("fr");
        LocalizedLabel label = null;
        Host.Build(() =>
        {
            GameObject area = new GameObject("Main Area");
            area.AddComponent<BoxCollider2D>().size = new Vector2(20, 15);
            // The setup's main camera target is a 20×15 area.
            new GameObject("Setup").AddComponent<SetupData>().CameraTargetMain = area.AddComponent<SCR_CameraTargetArea>();
            label = new GameObject("Kitchen Title").AddComponent<LocalizedLabel>();
            label.Type = LabelType.LevelTitle;
            label.FontColor = LabelColor.White;
            label.Text = "Kitchen";
        });
        // At 0.2 s the title's first text graphic is still fading in.
        Host.StepSeconds(0.2f);
        SCR_TextGraphic graphic = label.Graphic;
        Assert.InRange(graphic.TextGraphics[0].FontColor.a, 0.05f, 0.9f);
        // By 0.7 s the title shows "Cuisine", the second text graphic is fully opaque, and the
        // collider is between 8.2 and 8.4 wide.
        Host.StepSeconds(0.5f);
        Assert.Equal("Cuisine", graphic.TextGraphics[0].Text);
        Assert.Equal(1f, graphic.TextGraphics[1].FontColor.a);
        Assert.InRange(graphic.GetComponent<BoxCollider2D>().size.x, 8.2f, 8.4f);
        NoErrors();
    }
}
