using UnityEngine;
using UnityEngine.UI;

public class touch_control : MonoBehaviour {

    public Button button;
    GameObject MainCamera;

    public void Start() {

        MainCamera = GameObject.Find("Main Camera");
        button.onClick.AddListener(ButtonPressedAction);

    }//Start

    /// <summary>
    /// A press on the touch area jumps while the jump limit allows one more.
    /// </summary>
    private void ButtonPressedAction() {

        if(MainCamera.GetComponent<GlobalScript>().can_jump_more())
            MainCamera.GetComponent<GlobalScript>().start_jump();

    }//ButtonPressedAction

}//touch_control
