using UnityEngine;

/// <summary>
/// Counts the pieces placed in the level; once every piece is in place it shows the win object.
/// </summary>
public class GameManager : MonoBehaviour
{
    public int CurPuzzleCount;
    public int PuzzleCount;
    public GameObject win;

    void Update()
    {
        if (CurPuzzleCount >= PuzzleCount)
        {
            win.SetActive(true);
        }
    }
}
