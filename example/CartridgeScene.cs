/*
 * Builds the cartridge scene: a camera with an AudioSource, BlowMe and a disabled Transition, and
 * a canvas whose blowme_animation receives the arrow picture as lay_2, the cartridge picture and
 * the camera.
 */
using UnityEngine;

/// <summary>
/// The cartridge scene: blow into the microphone three times to start.
/// </summary>
public static class CartridgeScene
{
    public static void Make()
    {
        GameObject camera = Build.Obj("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<BlowMe>();
        camera.AddComponent<Transition>().Off();

        GameObject canvas = Build.Obj("CanvasCartridge");
        Build.Label("BlowText", canvas, "BLOW INTO THE CARTRIDGE");
        blowme_animation animation = canvas.AddComponent<blowme_animation>();
        animation.lay_2 = Build.Picture("Arrow", canvas, "Cartridge/arrow");
        animation.cartridge = Build.Picture("Cartridge", canvas, "Cartridge/cartridge");
        animation.MainCamera = camera;
    }
}
