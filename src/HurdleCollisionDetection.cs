/*
 * Shows the jump button while this trigger overlaps a collider tagged "HurdlesCustom" and hides it
 * again on exit.
 */
using UnityEngine;

public class HurdleCollisionDetection : MonoBehaviour {

    public UIManager ui_manager;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider coll)
    {
        if(coll.CompareTag("HurdlesCustom"))
        {
            ui_manager.EnableJumpButton(true);
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if(coll.CompareTag("HurdlesCustom"))
        {
            ui_manager.EnableJumpButton(false);
        }
    }
}
