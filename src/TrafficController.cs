/*
 * Pauses the parent's hoMove when the player or another traffic vehicle enters this trigger, and
 * resumes it two seconds after one leaves.
 */
using UnityEngine;

public class TrafficController : MonoBehaviour
{
    public hoMove ho_move;

    SoundController soundController;

    void Start()
    {
        soundController = FindObjectOfType<SoundController>();
        // Overwrites any inspector value, so the parent must carry the hoMove component.
        ho_move = gameObject.transform.parent.GetComponent<hoMove>();
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("TrafficVehicle"))
        {
            print(" Traffic enter Collider with  Player");
            if(soundController!=null)
            soundController.TrafficSound();
            ho_move.Pause();
            // Cancelling a pending resume keeps the vehicle stopped if something re-enters during
            // the two-second wait.
            CancelInvoke("Delay");
        }
        print(" Traffic enter Collider with ....");
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("TrafficVehicle"))
        {
            print(" Traffic exit collision with Player");

            // Movement resumes after two seconds unless another entry cancels it first.
            Invoke("Delay", 2f);
        }
    }

    void Delay()
    {
        ho_move.Resume();
    }

}
