using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[RequireComponent(typeof(CanvasGroup))]
public class Fader : MonoBehaviour {
      public bool fadeOut;
      private CanvasGroup canvas;
      [Header("Other Attributes")]
      [Space(10)]
      public float time=1f;
      [Space(10)]
      [Header("Select One of them")]
      [TooltipAttribute("Select One of them")]
      public bool fadeIn=true;
      // Use this for initialization
      void OnEnable() {
          // Runs on every enable, so reshowing the panel restarts the fade.
          canvas=GetComponent<CanvasGroup>();
          // fadeIn wins if both flags are set; with neither set, alpha stays unchanged.
          if(fadeIn) {
               canvas.alpha=0f;
               StartCoroutine(FadeIn());
          }
          else if(fadeOut) {
               canvas.alpha=1;
               StartCoroutine(FadeOut());
          }
     }
     IEnumerator FadeIn() {
          while(canvas.alpha < 1) {
               // time is the fade length in seconds: time 2 with 0.02s frames adds 0.01 per
               // frame.
               canvas.alpha+=Time.deltaTime/time;
               yield return null;
          }
     }
     IEnumerator FadeOut() {
          while(canvas.alpha > 0) {
               canvas.alpha-=Time.deltaTime/time;
               yield return null;
          }
     }
     // Update is called once per frame
     void Update() {
     }
}
