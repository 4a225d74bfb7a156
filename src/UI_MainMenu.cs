/*
 * Loads the "game" scene as soon as the component starts.
 */
using UnityEngine;

public class UI_MainMenu: MonoBehaviour {

    public Texture BackGround;
    void Start()
    {
        Application.LoadLevel ("game");
    }

    void Update()
    {
	}
}
