/*
 * Saves the game as JSON under the prefs key save and restores it: Save stores wealth, gameData,
 * the market offers and each slot's gear data in gameGears order, and Load writes them back to the
 * same slots. Save does nothing unless start is set; GameOver clears start, deletes the save and
 * rebuilds the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class GameSave
{
    public float wealth;
    public GameData gameData;
    public List<GearData> gears = new List<GearData>();
    public List<GearData> market;
}

/// <summary>
/// 存档：每月末与退出时保存
/// </summary>
public class SaveManager : MonoBehaviour
{
    public static bool gameOver;
    /// <summary>
    /// 游戏进行中
    /// </summary>
    public static bool start;

    public static void Save()
    {
        if (!start)
            return;
        var game = GameManager.instance;
        var save = new GameSave { wealth = game.wealth, gameData = game.gameData, market = game.marketGears };
        foreach (var gear in game.gameGears)
            save.gears.Add(gear.data);
        PlayerPrefs.SetString("save", JsonUtility.ToJson(save));
    }

    public static bool Load()
    {
        if (!PlayerPrefs.HasKey("save"))
            return false;
        var save = JsonUtility.FromJson<GameSave>(PlayerPrefs.GetString("save"));
        var game = GameManager.instance;
        game.wealth = save.wealth;
        game.gameData = save.gameData;
        game.marketGears = save.market;
        // Needs at least as many saved gears as there are slots; fewer throw an
        // ArgumentOutOfRangeException.
        for (int i = 0; i < game.gameGears.Count; i++)
        {
            game.gameGears[i]._data = save.gears[i];
            // _data's setter starts a gear afresh; a saved one keeps its wear, value and cost
            game.gameGears[i].data = save.gears[i];
        }
        return true;
    }

    public static void GameOver()
    {
        gameOver = true;
        start = false;
        PlayerPrefs.DeleteKey("save");
        SceneManager.LoadScene(0);
    }
}
