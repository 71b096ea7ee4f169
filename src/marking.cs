using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A press of Escape in a scene with this component quits the application; an Escape still held
/// from the scene before does not.
/// </summary>
public class marking : MonoBehaviour {

public void LoadSceneOne(){
    SceneManager.LoadScene(1);
}
public void check(){
    SceneManager.LoadScene(3);
}

public void QuitGame(){
    Application.Quit();
}

void Update(){
    if(Input.GetKeyDown(KeyCode.Escape)){
        QuitGame();
    }
}
}
