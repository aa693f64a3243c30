// Stand-in for the Unity engine's assets and media components: clips, sprites, materials,
// AudioSource (each clip it starts is printed as the speaker's output), Animator, renderers and UI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Material : Object { }
    public class RuntimeAnimatorController : Object { }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        AudioClip current;
        bool playing;
        public bool loop, mute;
        public AudioClip clip { get => current; set { if (current != value) playing = false; current = value; } }
        public bool isPlaying => playing && clip != null;
        public void Play() { playing = true; Speak(clip); }
        public void Stop() => playing = false;
        /// <summary>
        /// Nothing is played, only logged, and volumeScale is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) => Speak(oneShot);
        public static void PlayClipAtPoint(AudioClip oneShot, Vector3 position) => Engine.Log("sound: " + oneShot?.name + " at " + position);

        void Speak(AudioClip c)
        {
            if (c != null && enabled && !mute && !AudioListener.pause && gameObject.activeInHierarchy)
                Engine.Log("sound: " + c.name + " from " + name);
        }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        /// <summary>
        /// The trigger stays set and is never reset, unlike Unity, which clears it when a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = "trigger";
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        internal override Component CloneTo(GameObject go)
        {
            var a = (Animator)base.CloneTo(go);
            a.parameters = new Dictionary<string, object>(parameters);
            return a;
        }
    }

    public class CanvasGroup : Behaviour
    {
        float opacity = 1f;
        public float alpha { get => opacity; set => opacity = Mathf.Clamp01(value); }
        public bool blocksRaycasts = true, interactable = true;
    }

    public class Renderer : Behaviour
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        /// <summary>
        /// Empty body; Unity resizes the image to its sprite.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>What a tap runs; the host wires it and taps it.</summary>
        public readonly List<Action> onClick = new List<Action>();
    }
}
