using UnityEngine;

/// <summary>
/// The in-game page; holds the creatures' face sprites.
/// </summary>
public class InGameManager : MonoBehaviour
{
    public Sprite[] spr_Faces;

    public Sprite Get_FaceSprite(int faceIndex)
    {
        return spr_Faces[faceIndex];
    }
}
