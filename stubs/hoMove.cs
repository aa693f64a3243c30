// Stand-in for the Simple Waypoint System mover (hoMove): moves its object along its waypoints at
// its speed, with Pause, Resume and Stop. Holoville.HOTween is an empty placeholder namespace.
using UnityEngine;

namespace Holoville.HOTween
{
    class Placeholder { }
}

public class hoMove : MonoBehaviour
{
    public Vector3[] waypoints;
    public float speed = 5f;
    public bool loop = true;
    int next;
    bool paused, stopped;

    void Update()
    {
        if (paused || stopped || waypoints.Length == 0) return;
        transform.position = Vector3.MoveTowards(transform.position, waypoints[next], speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, waypoints[next]) > 1e-4f) return;
        next++;
        if (next < waypoints.Length) return;
        next = 0;
        stopped = !loop;
    }

    public void Pause() => paused = true;
    public void Resume() => paused = false;
    public void Stop() => stopped = true;
}
