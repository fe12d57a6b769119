/*
 * Lets a button open the pause state: a click clears the close flag on the main camera's
 * GlobalScript, plays the pause sound and calls its pause signal, while each frame hides the
 * button once a scene transition is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class pause_button : MonoBehaviour {

    public Button button;
    public GameObject pause_button_UI;
    GameObject MainCamera;

    public void Start() {

        MainCamera = GameObject.Find("Main Camera");
        button.onClick.AddListener(ButtonPressedAction);

    }//Start

    private void ButtonPressedAction() {

        //stop the game
        if(MainCamera.GetComponent<GlobalScript>().close_fun_used)
            MainCamera.GetComponent<GlobalScript>().close_fun_used = false;
        
        GameObject.FindObjectOfType<AudioManager>().Play("pause");
        MainCamera.GetComponent<GlobalScript>().signal_pause_active();

    }//ButtonPressedAction

    public void Update() {

        // Checked every frame, so the button is hidden as soon as a transition begins, and nothing
        // in this class shows it again.
        if(MainCamera.GetComponent<GlobalScript>().transition_active == true) {

            pause_button_UI.SetActive(false);

        }//if

    }//Update

}//pause_button
