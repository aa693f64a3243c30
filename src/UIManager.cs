using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay HUD: jump, control and superhero buttons and the stamina bar.
/// </summary>
public class UIManager : MonoBehaviour
{
    public GameObject jumpButton;
    public GameObject controlButtons;
    public GameObject superHeroButtons;
    public Image staminaBar;
    // Stamina used per second of flight, and won back per second on the ground.
    public float staminaDrain = 0.05f;
    public float staminaRefill = 0.1f;

    // Set by the mission when the level's star is picked up, and counted per ring crossed.
    public static bool isStarCollect;
    public static int RingCrossingCounter;

    // 1 in the "isPlayerDieOnce" pref means the hero died once this level.
    public static bool isPlayerDieOnce
    {
        get { return PlayerPrefs.GetInt("isPlayerDieOnce") == 1; }
    }

    public void EnableJumpButton(bool isEnable)
    {
        jumpButton.SetActive(isEnable);
    }

    public void EnableControlButtons(bool isEnable)
    {
        controlButtons.SetActive(isEnable);
    }

    public void SuperHeroButtons(bool isEnable)
    {
        superHeroButtons.SetActive(isEnable);
    }

    public void DecreaseStamina(bool isFlying)
    {
        if (isFlying)
            staminaBar.fillAmount -= staminaDrain * Time.deltaTime;
        else
            staminaBar.fillAmount += staminaRefill * Time.deltaTime;
    }
}
