/*
 * Builds one BackgroundSpace tree and returns its background_mode component, which keeps a
 * reference to every sprite made here so each scene can reuse them. Every sprite comes from
 * Build.Sprite under the root, except the two star sprites, which sit under a Stars child that
 * also carries stars_parallax.
 */
using UnityEngine;

/// <summary>
/// "BackgroundSpace" as the menu and the gameplay scenes hold it: sky, sun or moon with its glow,
/// three skyline layers and two star layers.
/// </summary>
public static class Backdrop
{
    public static background_mode Make()
    {
        GameObject space = Build.Obj("BackgroundSpace");
        background_mode mode = space.AddComponent<background_mode>();
        mode.background_sky = Build.Sprite("BackgroundSky", space, "Background/background_sun").gameObject;
        mode.sun_background = Build.Sprite("SunBackground", space, "Background/sun_background", 3, 2).gameObject;
        mode.sun_glow = Build.Sprite("SunGlow", space, "Background/sun_glow", 3, 2).gameObject;
        // Only step_limit is set on the glow component, which sits on the glow sprite itself.
        mode.sun_glow.AddComponent<glow>().step_limit = 0.03f;
        mode.skyline_1_1 = Build.Sprite("Skyline_1_1", space, "Skyline/skyline_sun_1", 0, -1).gameObject;
        // Copies of a skyline layer share one sprite and sit 20 units apart on x, at 0 and 20,
        // plus 40 for layer three, matching the length of 20 that both scenes give their skyline
        // scroller.
        mode.skyline_1_2 = Build.Sprite("Skyline_1_2", space, "Skyline/skyline_sun_1", 20, -1).gameObject;
        mode.skyline_2_1 = Build.Sprite("Skyline_2_1", space, "Skyline/skyline_sun_2", 0, -1.5f).gameObject;
        mode.skyline_2_2 = Build.Sprite("Skyline_2_2", space, "Skyline/skyline_sun_2", 20, -1.5f).gameObject;
        mode.skyline_3_1 = Build.Sprite("Skyline_3_1", space, "Skyline/skyline_sun_3", 0, -2).gameObject;
        mode.skyline_3_2 = Build.Sprite("Skyline_3_2", space, "Skyline/skyline_sun_3", 20, -2).gameObject;
        mode.skyline_3_3 = Build.Sprite("Skyline_3_3", space, "Skyline/skyline_sun_3", 40, -2).gameObject;

        GameObject stars = Build.Obj("Stars", space);
        stars_parallax parallax = stars.AddComponent<stars_parallax>();
        parallax.stars_1 = Build.Sprite("Stars_1", stars, "Background/stars_1", 0, 3).gameObject;
        parallax.stars_2 = Build.Sprite("Stars_2", stars, "Background/stars_2", 0, 3).gameObject;
        // The same two star objects are held by stars_parallax and by background_mode.stars.
        mode.stars = new[] { parallax.stars_1, parallax.stars_2 };
        return mode;
    }
}
