/*
 * Runs the main menu. In Awake it picks Spanish, Portuguese or English from the system language.
 * In Start it writes the localized strings into the tagged Text labels of the main, controls and
 * options canvases and starts the menu track. Button handlers show one sub-canvas at a time by
 * first hiding all three, which also plays a click. goToScene loads a scene by build index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MenuScript : MonoBehaviour
{
    [SerializeField]
    private GameObject optionCanvas;
    [SerializeField]
    private GameObject controlCanvas;
    [SerializeField]
    private GameObject aboutCanvas;
    [SerializeField]
    private GameObject soundManager;

    private void Awake()
    {
        // This runs in Awake so the static strings are set before Start calls loadText on this
        // object. Any system language other than the two listed falls back to English.
        if (Application.systemLanguage == SystemLanguage.Spanish)
            LanguageScript.Spanish();
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
            LanguageScript.Portuguese();
        else
            LanguageScript.English();
    }
    void Start()
    {
        loadText();
        soundManager.GetComponent<SoundManager>().menu();
    }

    public void popUpOptions()
    {
        resetAllCanvas();
        this.optionCanvas.SetActive(true);
    }

    public void popUpControls()
    {
        resetAllCanvas();
        this.controlCanvas.SetActive(true);
    }


    public void popUpAbout()
    {
        resetAllCanvas();
        this.aboutCanvas.SetActive(true);
    }


    public void popUpBack()
    {
        resetAllCanvas();
    }


    /// <summary>
    /// Every popUp method and goToScene pass through here, so each button press plays one click.
    /// </summary>
    private void resetAllCanvas()
    {
        soundManager.GetComponent<SoundManager>().click();
        this.optionCanvas.SetActive(false);
        this.controlCanvas.SetActive(false);
        this.aboutCanvas.SetActive(false);
    }

    /// <summary>
    /// The index is a build-settings index, not a scene name as in LoadScene.goToScene.
    /// </summary>
    public void goToScene(int index)
    {
        resetAllCanvas();
        SceneManager.LoadScene(index);
    }

    private void loadText()
    {
        mainMenu();
        controlsMenu();
        optionsMenu();
    }

    private void controlsMenu()
    {
        // Labels are matched by tag, and the tags reuse PlayerController.skillNames entries 0–5.
        // Renaming a skill identifier therefore also means renaming its tag.
        foreach(Text label in controlCanvas.GetComponentsInChildren<Text>())
        {
            if (label.CompareTag(PlayerController.skillNames[0]))
                label.text = LanguageScript.skill1;
            if (label.CompareTag(PlayerController.skillNames[1]))
                label.text = LanguageScript.skill2;
            if (label.CompareTag(PlayerController.skillNames[2]))
                label.text = LanguageScript.skill3;
            if (label.CompareTag(PlayerController.skillNames[3]))
                label.text = LanguageScript.combo1;
            if (label.CompareTag(PlayerController.skillNames[4]))
                label.text = LanguageScript.combo2;
            if (label.CompareTag(PlayerController.skillNames[5]))
                label.text = LanguageScript.combo3;
        }
    }

    private void mainMenu()
    {
        // This searches only this object's children, so the main buttons must sit under the
        // MenuScript object. Sub-canvas labels are reached through their canvas references
        // instead.
        foreach (Text label in GetComponentsInChildren<Text>())
        {
            if (label.CompareTag("StartButton"))
                label.text = LanguageScript.playButton;
            if (label.CompareTag("ControlsButton"))
                label.text = LanguageScript.controlButton;
            if (label.CompareTag("AboutButton"))
                label.text = LanguageScript.aboutButton;
            if (label.CompareTag("OptionsButton"))
                label.text = LanguageScript.optionButton;
        }
    }

    private void aboutMenu()
    {
        foreach (Text label in aboutCanvas.GetComponentsInChildren<Text>())
        {
            if (label.CompareTag("LeadDescription"))
                label.text = LanguageScript.willDescription;
            if (label.CompareTag("ObdetixDescription"))
                label.text = LanguageScript.obdetixDescription;
            if (label.CompareTag("WelronorDescription"))
                label.text = LanguageScript.welronorDescription;
            if (label.CompareTag("RaltezoDescription"))
                label.text = LanguageScript.raltezoDescription;
        }
    }

    /// <summary>
    /// A label whose tag matches none of the checks keeps the text set in the editor.
    /// </summary>
    private void optionsMenu()
    {
        foreach (Text label in optionCanvas.GetComponentsInChildren<Text>())
        {
            if (label.CompareTag("Music"))
                label.text = LanguageScript.music;
            if (label.CompareTag("SFX"))
                label.text = LanguageScript.sfx;
        }
    }

}
