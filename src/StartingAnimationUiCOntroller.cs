/*
 * Forwards named intro hooks to the shared screen fader and to a StartingAnimationHandling
 * instance. The only work it does itself is activating the rocket. The index arguments are passed
 * unchanged to OpenNextScene and Scene4Events, so the same ordering rules apply there.
 */
using UnityEngine;

public class StartingAnimationUiCOntroller : MonoBehaviour
{
		public GameObject fadeInObj;
		public GameObject fadeOutObj;
		public GameObject rocket;
		public StartingAnimationHandling animationHandling;

		void OnEnable ()
		{
		
		}

		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		public void FadeIn ()
		{
				ScreenFaderSB.SF_Instance.FadeIn ();

		}

		public void FadeOut ()
		{
				ScreenFaderSB.SF_Instance.FadeOut ();
		}

		public void EnableRocket ()
		{
				rocket.SetActive (true);
		}

		public void BlastPlayers ()
		{
				animationHandling.BlastPlayers ();
		}

		/// <summary>
		/// Index must be opened in sequence, starting at 0, because the handler hides only the
		/// scene just before it.
		/// </summary>
		public void EnableNextScene (int index)
		{
				animationHandling.OpenNextScene (index);
		}

		public void Scene4Events (int index)
		{
				animationHandling.Scene4Events (index);
		}

		public void Scene5Event ()
		{
				animationHandling.Scene5Events ();
		}

		public void EndAnim ()
		{
				animationHandling.EndAnim ();
		}
}
