/*
 * On start, plays one random clip from Sounds at the object's position. It then pushes each
 * collider within Radius that has a Rigidbody outward with Force, using an upward modifier of 3.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	
	public int Force;
	public int Radius;
	public AudioClip[] Sounds;
	
	void  Start (){
	    
		var pos  = transform.position;
        var colliders  = Physics.OverlapSphere(pos,Radius);
		
		if (Sounds.Length > 0){
			AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], transform.position);
		}
		
		
		       foreach (Collider hit in colliders) {
		            if (hit.GetComponent<Rigidbody>()){
						
		               hit.GetComponent<Rigidbody>().AddExplosionForce(Force, pos, Radius, 3);
		            }
		        }
	}
	
}
