using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveObj : MonoBehaviour
{
    public GameData savegame;

    public static SaveObj Instance { get; private set; }
    public void Awake()
    {
        // Keeps the save object alive across scene loads. Other scripts look it up by the name
        // "SaveGameObject"; the save is read in Awake because time_achievement reads it in its own.
        DontDestroyOnLoad(this.gameObject);
        savegame = new GameData(IO_StateEnum.Local);
    }

    public void SaveGame()
    {
        savegame.SaveData();
    }

    public void DeleteGameData()
    {
        savegame.Delete();
        savegame.SaveData();
        SceneManager.LoadScene("SplashScreen");
    }
}
