using UnityEngine;

/// <summary>
/// The shared screen fader. It runs the Fader on the same object again with fadeIn or fadeOut.
/// </summary>
public class ScreenFaderSB : MonoBehaviour
{
    public static ScreenFaderSB SF_Instance;
    Fader fader;

    void Awake()
    {
        SF_Instance = this;
        fader = GetComponent<Fader>();
    }

    // Darkens the screen.
    public void FadeIn()
    {
        Fade(true);
    }

    // Clears the screen.
    public void FadeOut()
    {
        Fade(false);
    }

    void Fade(bool isFadeIn)
    {
        fader.fadeIn = isFadeIn;
        fader.fadeOut = !isFadeIn;
        fader.StopAllCoroutines();
        fader.enabled = false;
        fader.enabled = true;
    }
}
