/*
 * Drives the in-game HUD: score and bonus text, a power slider whose full value of 1000 enables
 * the power button, and that button's particle effect and text colour. GameMaster pushes new
 * values in, and button clicks either call back into GameMaster or open the menu, score and bomb
 * screens. Pausing is global, kept in a static flag together with Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

    public Text ScoreText;
    public Text BonusText;
    public Slider PowerSlider;
    public Button PowerButton;
    public Text PowerButtonLevelText;
    public Color32 PowerLevelTextEnabledColor;
    public Color32 PowerLevelTextDisabledColor;
    public GameObject PowerParticlePoint;
    public GameObject PowerParticlePrefab;
    public AudioManager AudioManager;

    /// <summary>
    /// Holds the spawned ready effect so that only one exists at a time.
    /// </summary>
    GameObject PowerParticle;

    public InGameMenu InGameMenu;
    public ScoreScreen ScoreScreen;
    public UseBombScreen UseBombScreen;

    internal static bool GamePaused = false;

    void Start()
    {
        PowerButtonLevelText.text = PlayerPref.BomblLevel.ToString();
    }

    public void SetScoreText(int Score)
    {
        ScoreText.text = Score.ToString();
    }

    public void SetBonusText(int Bonus)
    {
        BonusText.text = "x " + Bonus.ToString();
    }

    public void SetPowerSliderValue(int value)
    {
        PowerSlider.value = value;
        // Only exactly 1000 enables the button; for example, 999 leaves it disabled and removes
        // any effect.
        PowerButton.interactable = (value == 1000);
        UpdatePowerButton();
    }

    void UpdatePowerButton()
    {
        if (PowerButton.interactable)
        {
            // The effect, animation and sound run once each time the button becomes ready, not on
            // every later update that stays at 1000.
            if (!PowerParticle)
            {
                PowerParticle = (GameObject)Instantiate(PowerParticlePrefab, PowerParticlePoint.transform.position, PowerParticlePoint.transform.rotation);

                GameMaster.Instance.AnimManager.AnimateBombReady();
                AudioManager.PlayBombReady();
            }

            PowerButtonLevelText.color = PowerLevelTextEnabledColor;
        }
        else
        {
            if (PowerParticle)
            {
                Destroy(PowerParticle);
            }

            PowerButtonLevelText.color = PowerLevelTextDisabledColor;
        }
    }

    public void ActivatePowerButton()
    {
        // Only sets the flag; the effect and colour follow on the next SetPowerSliderValue call,
        // which also recomputes the flag.
        PowerButton.interactable = true;
    }

    public void PowerButtonClick()
    {
        if (!GameMaster.Instance.isGameOver)
            GameMaster.Instance.UsePower(1000);
    }

    public void MenuButtonClick()
    {
        InGameMenu.ShowMenu();
    }

    public static void PauseGame()
    {
        GamePaused = true;
        // A timeScale of 0 halts scaled time, so ResumeGame must set it back to 1.
        Time.timeScale = 0f;
    }

    public static void ResumeGame()
    {
        GamePaused = false;
        Time.timeScale = 1f;
    }

    public void ShowScoreScreen()
    {
        ScoreScreen.ShowScoreScreen();
    }

    public void ShowUseBombScreen()
    {
        UseBombScreen.ShowUseBombScreen();
    }
}
