/*
 * Gives every listed sticker renderer the material at one index of matList.
 */
using UnityEngine;

public class Stickers : MonoBehaviour
{
    public MeshRenderer[] stickersList;

    public Material[] matList;

    public void StickersTexturesChange(int index)
    {
        for (int i = 0; i < stickersList.Length; i++)
        {
            // index must be valid for matList.
            stickersList[i].GetComponent<MeshRenderer>().material = matList[index];
        }
    }

}
