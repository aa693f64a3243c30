/*
 * A shootable target that loses health when hit. When health reaches zero or below, it breaks once
 * in a way chosen by TargetType, and three seconds later it resets itself. Start records the
 * starting position and each child piece's position, and hides the pieces. Resetting frees its
 * slot in waveHandling and restores position, health, mesh, pieces and physics, so one instance
 * can be reused across waves. Bottles also award a random score to waveHandling and play a break
 * sound.
 */
using UnityEngine;

public class TargetHandling : MonoBehaviour
{
		private Rigidbody rigidBodyObj;
		/// <summary>
		/// Along with freeObjIndex, this is set by ReStart and handed back to
		/// waveHandling.MakeSlotFree when the target resets.
		/// </summary>
		public int freeSlotIndex;
		public int freeObjIndex;
		public WaveHandling waveHandling;
		public TargetType targetType;
		/// <summary>
		/// Blocks repeated breaking while dead: later hits still lower health but return early, so
		/// only one Reset is scheduled.
		/// </summary>
		private bool isDie;
		/// <summary>
		/// Overwritten in Start, so any inspector values are discarded. Entries match childObjects
		/// by index.
		/// </summary>
		public Vector3[] childPositions;
		public Rigidbody[] childObjects;
		private int xForce;
		private int yForce;
		private int zForce;
		private MeshRenderer mainObjMesh;
		private Vector3 initialPosition;
		public GameObject scoreText;
		public AudioSource targetAudioSource;
		public AudioClip[] breakSound;
		public Rigidbody centerObj;
		/// <summary>
		/// Both ReStart and Reset set this back to 100, whatever value the inspector gave.
		/// </summary>
		public float health = 100;
		public int shootingScore;

		public enum TargetType
		{
				Bottle,
				ShootingTarget,
				OilCans,
		}

		// Use this for initialization
		void Start ()
		{
				initialPosition = transform.position;
				mainObjMesh = GetComponent<MeshRenderer> ();
				MakeChildEnable (false);
				// Children were just deactivated, but their transforms can still be read, so their
				// start positions are recorded.
				childPositions = new Vector3[childObjects.Length];
				if (childObjects.Length > 0) {
						for (int i=0; i<childObjects.Length; i++) {
								childPositions [i] = childObjects [i].transform.position;
						}
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		public void MakeDamage (float amount)
		{
				// Example: from 100, three hits of 40 give 60, 20 and then -20, and the third hit
				// breaks the target.
				health -= amount;
				if (health <= 0) {
						DamageBehaviour ();
				}
		}

		private void DamageBehaviour ()
		{
				if (isDie) {
						return;
				}
				isDie = true;
				if (targetType == TargetType.Bottle) {
						BlastBottle ();
				} 
				else if (targetType == TargetType.OilCans) {
						gameObject.GetComponent<Rigidbody>().useGravity = true;
			// Oil cans start falling and get a fixed impulse and spin of (5,5,5).
			gameObject.GetComponent<Rigidbody>().AddForce(5,5,5,ForceMode.Impulse);
						gameObject.GetComponent<Rigidbody>().AddTorque(5,5,5,ForceMode.Impulse);
				}
				else if (targetType == TargetType.ShootingTarget) {
						GetComponent<Animator> ().SetBool ("isDie", true);
				}

				// Reset is called by name, so renaming it would silently stop the target from
				// resetting.
				Invoke ("Reset", 3f);
		}

		public void ReStart (int index, int objIndex)
		{
				// Does not touch position or isDie; those are restored by Reset.
				transform.rotation = Quaternion.identity;
				this.freeSlotIndex = index;
				this.freeObjIndex = objIndex;
				health = 100;
		}

		private void Reset ()
		{
				waveHandling.MakeSlotFree (freeSlotIndex, freeObjIndex);
				isDie = false;
				health = 100;
				transform.position = initialPosition;
				MakeChildEnable (false);
				mainObjMesh.enabled = true;
				ResetChilds ();
				if (targetType == TargetType.ShootingTarget) {
						GetComponent<Animator> ().SetBool ("isDie", false);
				}
				else if (targetType == TargetType.OilCans) {
						GetComponent<Rigidbody>().useGravity = false;
						// Velocities are cleared so the can does not keep drifting once gravity is
						// off.
						GetComponent<Rigidbody>().velocity = Vector3.zero;
						GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				}
		}

		private void BlastBottle ()
		{		
				mainObjMesh.enabled = false;
				MakeChildEnable (true);
		
				for (int i=0; i<childObjects.Length; i++) {
						// Each axis gets a force from 2 to 9, and the torque reuses the same
						// values in rotated order.
						xForce = Random.Range (2, 10);
						yForce = Random.Range (2, 10);
						zForce = Random.Range (2, 10);
						childObjects [i].AddForce (xForce, yForce, zForce, ForceMode.Impulse);
						childObjects [i].AddTorque (yForce, zForce, xForce, ForceMode.Impulse);
				}

				if (scoreText != null) {
						// The score popup faces backward (180 degrees about Y). A score of 10 to
						// 99 is reported to waveHandling only if the popup has a ScoreTextScript.
						GameObject score = Instantiate (scoreText, transform.position, Quaternion.Euler (new Vector3 (0, 180, 0))) as GameObject;
						ScoreTextScript scoreScript = score.GetComponent<ScoreTextScript> ();
						if (scoreScript != null) {
								shootingScore = Random.Range (10, 100);
								scoreScript.score = shootingScore;
								waveHandling.GotScore (shootingScore);
						}
				}
				// Sound plays only when an audio source is assigned and the sound setting is on.
				if (targetAudioSource != null)
						if (Constants.isSoundOn ()) {
								targetAudioSource.PlayOneShot (breakSound [Random.Range (0, breakSound.Length)]);
						}
		}

		private void MakeChildEnable (bool isEnable)
		{
				if (childObjects.Length > 0) {
						for (int i=0; i<childObjects.Length; i++) {
								childObjects [i].transform.gameObject.SetActive (isEnable);
						}
				}
		}
	
		private void ResetChilds ()
		{
				if (childObjects.Length > 0) {
						for (int i=0; i<childObjects.Length; i++) {
								// Restores world positions taken at Start in the same order. If
								// the target has moved since then, the pieces go back to their
								// original spots, not relative ones.
								childObjects [i].transform.position = childPositions [i];
								childObjects [i].transform.rotation = Quaternion.identity;
						}
				}
		}
}
