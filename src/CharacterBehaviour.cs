/*
 * _Walking sets the walking flag on this object's Animator.
 */
using UnityEngine;

public class CharacterBehaviour : MonoBehaviour
{
    public void _Walking()
    {
        GetComponent<Animator>().SetBool("walking", true);
    }
}
