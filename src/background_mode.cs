/*
 * Reads the Mode modifier from the save object and restyles the background to match. With Mode on,
 * the glow and all stars are shown and "moon" sprites are loaded; with it off, they are hidden and
 * "sun" sprites are loaded. UpdateMode is public, so it can be run again after the setting
 * changes.
 */
using UnityEngine;

/// <summary>
/// Swaps sun and skyline sprites between day and night looks depending on the Mode modifier.
/// </summary>
public class background_mode : MonoBehaviour
{
    public GameObject sun_background, sun_glow, background_sky, skyline_1_1, skyline_1_2, skyline_2_1, skyline_2_2, skyline_3_1, skyline_3_2, skyline_3_3;
    public GameObject[] stars;
    GameObject savegame;
    public void Awake()
    {
        savegame = GameObject.Find("SaveGameObject");
        // Calling Start here sets the sprites during Awake; Unity still calls Start afterwards, so
        // UpdateMode runs twice on scene load.
        Start();
    }
    public void Start()
    {
        UpdateMode();
    }
    /// <summary>
    /// Supplies the word shared by every sprite path below.
    /// </summary>
    private string SunBackground()
    {
        if (!savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.Mode))
        {
            return "sun";
        }
        else
        {
            return "moon";
        }
    }
    public void UpdateMode()
    {
        sun_glow.SetActive(savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.Mode));
        foreach (GameObject item in stars)
        {
            item.SetActive(savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.Mode));
        }

        // For example, with Mode on this loads "Background/moon_background", while background_sky
        // below uses the reversed form "Background/background_moon".
        sun_background.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Background/" + SunBackground() + "_background");
        sun_glow.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Background/" + SunBackground() + "_glow");

        background_sky.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Background/background_" + SunBackground());
        // Each skyline layer's objects all receive the same sprite, such as
        // "Skyline/skyline_sun_1" for both layer-1 pieces.
        skyline_1_1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Skyline/skyline_" + SunBackground() + "_1");
        skyline_1_2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Skyline/skyline_" + SunBackground() + "_1");

        skyline_2_1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Skyline/skyline_" + SunBackground() + "_2");
        skyline_2_2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Skyline/skyline_" + SunBackground() + "_2");

        skyline_3_1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Skyline/skyline_" + SunBackground() + "_3");
        skyline_3_2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Skyline/skyline_" + SunBackground() + "_3");
        skyline_3_3.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Skyline/skyline_" + SunBackground() + "_3");
    }
}
