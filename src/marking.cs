using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Escape is polled every frame, so holding it in a scene with this component quits the
/// application.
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
    if(Input.GetKey(KeyCode.Escape)){
        QuitGame();
    }
}
}
