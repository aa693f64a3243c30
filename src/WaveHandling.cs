using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the wave's targets standing in its slots: a free target goes to a free slot, and a
/// broken one hands its slot back to be filled again on a later frame.
/// </summary>
public class WaveHandling : MonoBehaviour
{
    public TargetHandling[] targets;
    public int score;
    List<int> freeSlots = new List<int>();
    List<int> freeObjs = new List<int>();

    void Start()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            MakeSlotFree(i, i);
        }
    }

    void Update()
    {
        while (freeSlots.Count > 0 && freeObjs.Count > 0)
        {
            targets[freeObjs[0]].ReStart(freeSlots[0], freeObjs[0]);
            freeSlots.RemoveAt(0);
            freeObjs.RemoveAt(0);
        }
    }

    public void MakeSlotFree(int slotIndex, int objIndex)
    {
        freeSlots.Add(slotIndex);
        freeObjs.Add(objIndex);
    }

    public void GotScore(int shotScore)
    {
        score += shotScore;
    }
}
