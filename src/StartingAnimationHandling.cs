/*
 * Runs an intro cutscene only on the first launch. OnEnable checks a PlayerPrefs flag. On the
 * first run it records the flag and hides the gameplay scene, the control buttons, the gameplay
 * camera and the injured soldier's audio, so the intro can play. On later runs it turns itself off
 * and restores those objects at once. The public methods step the intro forward by swapping
 * scenes, driving the camera animator and throwing soldiers and guns with physics. EndAnim ends
 * the intro by restoring the same state as the returning-player branch and fading the screen.
 */
using UnityEngine;
using Holoville.HOTween;

public class StartingAnimationHandling : MonoBehaviour
{
		public GameObject[] scenes;
		public GameObject[] solidersToDestroy;
		public GameObject[] solidersGuns;
		public Animator cameraAnimator;
		public GameObject oldScene;
		public GameObject rocketinScene2;
		public GameObject explosionBig;
		public AudioClip[] enemyDieSound;
		public UIManager uiManager;
		public GameObject GamePlayCamera;
		public AudioSource initialInjuredSolider;

		public GameObject firstSolider;
		public GameObject stretcherSoliders;
		public GameObject walkingStaratcherSolider;
		public GameObject insideTantSolider;
		public GameObject outerSolider;

		void OnEnable ()
		{
				// Only the key's presence matters; the stored 0 is never read here.
				if (!PlayerPrefs.HasKey ("PlayerFirstTime")) {
						PlayerPrefs.SetInt ("PlayerFirstTime", 0);
						oldScene.SetActive (false);
						uiManager.EnableControlButtons (false);
						GamePlayCamera.SetActive (false);
						initialInjuredSolider.enabled = false;
				} else {
						// Deactivating itself here skips the whole intro for returning players.
						gameObject.SetActive (false);
						oldScene.SetActive (true);
						GamePlayCamera.SetActive (true);
						initialInjuredSolider.enabled = true;
				}
		Debug.Log(" start time is : " + Time.time);
		}

		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		public void OpenNextScene (int index)
		{
				// Index 0 has no previous scene to hide. Each call hides only scenes[index-1], so
				// scenes must be opened in order. For example, index 2 hides scenes[1], shows
				// scenes[2] and sets the animator bool "scene2".
				if (index != 0) {
						scenes [index - 1].SetActive (false);
				}

				scenes [index].SetActive (true);
				cameraAnimator.SetBool ("scene" + index, true);

		}

		public void BlastPlayers ()
		{
				explosionBig.SetActive (true);
				rocketinScene2.SetActive (false);

				// Each soldier needs hoMove, Rigidbody and Animator components. The tween is
				// stopped first so it does not fight the impulse.
				for (int i=0; i<solidersToDestroy.Length; i++) {
						solidersToDestroy [i].GetComponent<hoMove> ().Stop ();
						solidersToDestroy [i].GetComponent<Rigidbody> ().useGravity = true;
						solidersToDestroy [i].GetComponent<Rigidbody> ().AddForce (new Vector3 (0.5f, 5, 0.5f), ForceMode.Impulse);
						solidersToDestroy [i].GetComponent<Rigidbody> ().AddTorque (new Vector3 (0.5f, 2, 0.5f), ForceMode.Impulse);
						solidersToDestroy [i].GetComponent<Animator> ().SetTrigger ("die");
				}

				for (int i=0; i<solidersGuns.Length; i++) {
						// Unparenting lets each gun fly on its own. It also keeps the guns visible
						// after EndAnim deactivates this hierarchy, until their delayed Destroy
						// removes them.
						solidersGuns [i].transform.parent = null;
						solidersGuns [i].AddComponent<Rigidbody> ();
						solidersGuns [i].GetComponent<Rigidbody> ().AddForce (new Vector3 (2.5f, 5.5f, 2.5f), ForceMode.Impulse);
						solidersGuns [i].GetComponent<Rigidbody> ().AddTorque (new Vector3 (1.5f, 2.5f, 1.5f), ForceMode.Impulse);
				}

		}

		public void Scene4Events (int index)
		{
				// Index 0 swaps the first soldier for the stretcher group, and index 1 swaps that
				// group for the walking one; other values do nothing.
				if (index == 0) {
						firstSolider.SetActive (false);
						stretcherSoliders.SetActive (true);
				} else if (index == 1) {
						stretcherSoliders.SetActive (false);
						walkingStaratcherSolider.SetActive (true);

				}
		}

		public void Scene5Events ()
		{
				outerSolider.SetActive (false);
				insideTantSolider.SetActive (true);
		}

		public void EndAnim ()
		{
				// Mirrors the returning-player branch of OnEnable, so gameplay resumes in the same
				// state whether the intro ran or was skipped.
				uiManager.EnableControlButtons (true);
				oldScene.SetActive (true);
				gameObject.SetActive (false);
				for (int i=0; i<solidersGuns.Length; i++) {
						Destroy (solidersGuns [i], 0.5f);
				}
				GamePlayCamera.SetActive (true);
				initialInjuredSolider.enabled = true;
				ScreenFaderSB.SF_Instance.FadeOut ();
		Debug.Log(" end time is : " + Time.time);
		}
	
}
