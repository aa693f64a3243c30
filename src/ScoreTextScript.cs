/*
 * On Start, shows score on this object's Text, prefixed with a plus.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreTextScript : MonoBehaviour
{
    public int score;

    void Start()
    {
        GetComponent<Text>().text = "+" + score;
    }
}
