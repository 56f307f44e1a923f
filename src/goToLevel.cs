/*
 * Records how far the player has progressed through levels L1 to L9, then loads the chosen scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class goToLevel : MonoBehaviour
{
    public void go(string LevelName)
    {
        // A missing key reads as 0, so a fresh install starts with no levels opened.
        int opened = PlayerPrefs.GetInt("countOfOpennedLevels");
        switch (LevelName)
        {
            case "L1":
                PlayerPrefs.SetInt("countOfOpennedLevels", 1);
                break;
            case "L2":
                PlayerPrefs.SetInt("countOfOpennedLevels", 2);
                break;
            case "L3":
                PlayerPrefs.SetInt("countOfOpennedLevels", 3);
                break;
            case "L4":
                PlayerPrefs.SetInt("countOfOpennedLevels", 4);
                break;
            case "L5":
                PlayerPrefs.SetInt("countOfOpennedLevels", 5);
                break;
            case "L6":
                PlayerPrefs.SetInt("countOfOpennedLevels", 6);
                break;
            case "L7":
                PlayerPrefs.SetInt("countOfOpennedLevels", 7);
                break;
            case "L8":
                PlayerPrefs.SetInt("countOfOpennedLevels", 8);
                break;
            case "L9":
                PlayerPrefs.SetInt("countOfOpennedLevels", 9);
                break;
            default:
                break;
        }
        // Restores the earlier count when the new one is lower, so the stored value becomes
        // max(old, level). With 5 saved, L3 keeps 5 and L7 raises it to 7. A name outside L1–L9
        // leaves the count unchanged.
        if (PlayerPrefs.GetInt("countOfOpennedLevels") < opened)
            PlayerPrefs.SetInt("countOfOpennedLevels", opened);
        PlayerPrefs.Save();
        // LevelName also serves as the scene name.
        Application.LoadLevel(LevelName); 
    }
}
