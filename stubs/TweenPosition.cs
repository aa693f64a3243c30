// Stand-in for NGUI's TweenPosition: moves localPosition between from and to over duration while
// enabled, forward or in reverse.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
    public Vector3 from, to;
    public float duration = 1f;
    float factor;
    int direction = 1;

    void Update()
    {
        factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
        transform.localPosition = Vector3.Lerp(from, to, factor);
        if (factor == (direction > 0 ? 1 : 0)) enabled = false;
    }

    public void PlayForward() { direction = 1; enabled = true; }
    public void PlayReverse() { direction = -1; enabled = true; }

    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0 : 1;
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}
