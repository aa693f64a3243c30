/*
 * Plays an intro cutscene once, tracked by the PlayerPrefs counter "VideoPlayCounter", through a
 * chain of Invoke timers. Start schedules Wait1 and Wait2 at 5 s. After that the chain runs: Wait3
 * at 6 s, Wait4 at 10, Wait5 at 12 and Wait6 at 17. Wait6 schedules Wait8 at 19.7 and Wait7 at
 * 20.5, and the chain continues with Wait9 at 21.2, Wait10 at 26.2, Wait11 at 28.2, Wait12 at 29.2
 * and GameStart at 31.2. Each step swaps cameras, fades the screen or moves objects. Skip_Button
 * and GameStart both cancel any pending steps and show the gameplay panel.
 */
using UnityEngine;

public class Task_1 : MonoBehaviour
{
		public GameObject Camera0;
		public GameObject Camera_Start;
		public GameObject Camera2;
		public GameObject Camera3;
		public GameObject cameralast;

		ScreenFaderSB ScreenFader;

		/// <summary>
		/// Set in Wait6 and never cleared here, so the customer keeps walking until it is
		/// deactivated.
		/// </summary>
		bool Movementchk = false;

		public Transform customer;

		public GameObject Taxi1;
		public GameObject Taxi2;

		public GameObject Femeale_EndPoint;

		public RuntimeAnimatorController Civilian;

		public GameObject Animation_Panel;
		public GameObject SkipBtn;
		public GameObject GamePlay_Panel;

		void Start()
		{
					// GetInt gives 0 for a missing key, so the first run plays the intro and then
					// stores 1.
					if (PlayerPrefs.GetInt ("VideoPlayCounter") == 0) {
							Animation_Panel.SetActive (true);
							SkipBtn.SetActive (true);
							PlayerPrefs.SetInt ("VideoPlayCounter", 1);
							Invoke ("Wait1", 5f);
							Invoke ("Wait2", 5f);

					} else {
							Animation_Panel.SetActive (false);
							GamePlay_Panel.SetActive (true);
					}
		}

		void Update()
		{
				if (Movementchk == true) {
						// Moves the customer along its local forward axis at one unit per second.
						customer.transform.Translate (Vector3.forward * Time.deltaTime);
				}
		}

		void Wait1()
		{
				Invoke("Wait3",1.0f);							
		}

		void Wait2()
		{
				Camera2.gameObject.SetActive (true);
		}

		void Wait3()
		{
				Camera_Start.gameObject.SetActive (false);
				Invoke("Wait4",4.0f);
		}

		void Wait4()
		{
				Camera2.gameObject.SetActive (false);
				ScreenFaderSB.SF_Instance.FadeIn ();

				Invoke("Wait5",2.0f);
		}

		void Wait5()
		{
				ScreenFaderSB.SF_Instance.FadeOut ();

				Camera3.gameObject.SetActive (true);
				customer.transform.GetComponent<Animator> ().SetTrigger ("Call");

				Invoke("Wait6",5.0f);
		}

		void Wait6()
		{
				Movementchk = true;
				customer.GetComponent<CharacterBehaviour>()._Walking();
				// Wait8 fires 0.8 s before Wait7, so the fade-in starts before the customer is
				// hidden. Wait9 follows at 4.2 s, after Wait7.
				Invoke("Wait8", 2.7f);
				Invoke("Wait7",3.5f);
		}

		void Wait7() 
		{
				customer.gameObject.SetActive (false);
				cameralast.gameObject.SetActive (true);
			ScreenFaderSB.SF_Instance.FadeOut();

		}

		void Wait8() 
		{
				ScreenFaderSB.SF_Instance.FadeIn ();
				Invoke ("Wait9", 1.5f);
		}

		void Wait9()
		{
			ScreenFaderSB.SF_Instance.FadeOut ();

			Taxi1.gameObject.SetActive (false);
			Taxi2.gameObject.SetActive (true);

			Invoke ("Wait10", 5f);
	}

	void Wait10()
	{
				ScreenFaderSB.SF_Instance.FadeIn ();
				Invoke ("Wait11", 2f);
	
		}

		void Wait11()
		{
				Femeale_EndPoint.SetActive (true);	
				Invoke ("Wait12", 1.0f);
		}

		void Wait12()
		{
			ScreenFaderSB.SF_Instance.FadeOut ();
				// Find only returns an active object named "Camera".
				GameObject.Find ("Camera").gameObject.GetComponent<AudioSource> ().enabled = true;

				Invoke ("GameStart", 2f);
		}

		void Scene1_Show() 
		{
				GamePlay_Panel.SetActive (true);

		}

		public void Skip_Button()
		{
				print ("i am called");
				GamePlay_Panel.gameObject.SetActive (true);
				Animation_Panel.gameObject.SetActive (false);
				SkipBtn.SetActive (false);
				// Fades out only if the fader's CanvasGroup still covers the screen at least
				// partly.
				if (ScreenFaderSB.SF_Instance.GetComponent<CanvasGroup> ().alpha > 0)
						ScreenFaderSB.SF_Instance.FadeOut ();
				GameObject.Find ("Camera").gameObject.GetComponent<AudioSource> ().enabled = true;
				Time.timeScale = 1.0f;
				// Cancels every pending WaitN call on this component, so the timed chain cannot
				// resume after skipping.
				CancelInvoke ();
		}

		void GameStart() 
		{
				GamePlay_Panel.gameObject.SetActive (true);
				Animation_Panel.gameObject.SetActive (false);
				Time.timeScale = 1.0f;
				CancelInvoke ();
		}
}
