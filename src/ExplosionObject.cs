/*
 * On start, plays one random clip from Sounds. If Prefab is set, it spawns Num copies near the
 * object, each destroyed after LifeTimeObject seconds and scaled uniformly. Copies with a
 * Rigidbody get a random force within plus or minus Force on each axis.
 */
using UnityEngine;

public class ExplosionObject : MonoBehaviour {
	
	public Vector3 Force;
	public GameObject Prefab;
	public int Num = 0;
	public AudioClip[] Sounds;
	public bool RandomScale = false;
	public int Scale = 20; 
	public float LifeTimeObject = 2;
	
	void  Start (){
        
		if (Sounds.Length > 0){
			AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], transform.position);
		}
		
		
		if (Prefab){
			for (int l = 0; l < Num; l++){
				
				// random pos
				var v3 = new Vector3(Random.Range(-10,10),Random.Range(-10,20),Random.Range(-10,10))/10;
			
				// The offset is in tenths because integer Random.Range excludes its maximum: x and
				// z land in -1.0..0.9 and y in -1.0..1.9.
				var mesh = (GameObject)Instantiate(Prefab, transform.position + v3, transform.rotation);
				Destroy(mesh, LifeTimeObject);
				var s = (float) Scale;
				
				// Integer Random.Range excludes the maximum, so with Scale 20 the random scale is
				// 1 to 19.
				if (RandomScale) s = Random.Range(1,Scale);  
				
				// When RandomScale is off, a Scale of zero or less keeps the prefab's own scale.
				if (s > 0) mesh.transform.localScale = new Vector3(s , s , s);
					
				if (mesh.GetComponent<Rigidbody>()){
					var vec = new Vector3(Random.Range(-Force.x,Force.x),Random.Range(-Force.y,Force.y),Random.Range(-Force.z,Force.z));
					mesh.GetComponent<Rigidbody>().AddForce(vec);
				}
					
			}
			
		
		}
		
		
	}
	
	
}
