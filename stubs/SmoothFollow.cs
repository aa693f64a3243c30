// Stand-in for Unity Standard Assets' SmoothFollow camera, with the camera shake the scripts call.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public float shakeAmount = 0.2f;
        Vector3 rest;
        bool shaking;

        /// <summary>0 starts a shake, -1 stops it, 1 puts the camera back where it was.</summary>
        public void ShakeCamera(int mode)
        {
            if (mode == 0 && !shaking) rest = transform.localPosition;
            if (mode == 1 && shaking) transform.localPosition = rest;
            shaking = mode == 0;
        }

        void Update()
        {
            if (shaking)
                transform.localPosition = rest + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
        }
    }
}
