using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class main3 : MonoBehaviour {

    public static string nameS = "";
    public static string name1 = "";
    public GameObject Inputt, Outputt, Name, Name1;

    public static string input = "", output= "", txtPath = "";
    public InputField INPUTT, OUTPUTT;


    public void apply()
    {

        SceneManager.LoadScene(4);
    }
    public void exit()
    {
        SceneManager.LoadScene(0);
    }
     
    


    // Use this for initialization
    void Start()
    {
        // The file stores the last input folder on line one and the output folder on line two; a
        // file with fewer than two lines makes the indexing throw.
        string path = Application.dataPath + "/infoCheck.txt";
        if (System.IO.File.Exists(path))
        {
            string[] lines = System.IO.File.ReadAllLines(path);
            input = lines[0];
            output = lines[1];
            INPUTT.text = input;
            OUTPUTT.text = output;
        }
    }




    public void next()
    {
        string path = Application.dataPath + "/infoCheck.txt";
        nameS = Name.GetComponent<Text>().text;
        input = Inputt.GetComponent<Text>().text;
        name1 = Name1.GetComponent<Text>().text;
        output = Outputt.GetComponent<Text>().text;
        txtPath = output + "/" + name1;
        // Only moves on when the frame folder exists and all four fields are filled; the folder
        // paths are saved for the next run.
        if (Directory.Exists(input + "/" + nameS) && output != "" && input != "" && nameS != "" && name1 != "")
        {

            System.IO.File.WriteAllText(path, input + "\n" + output + "\n");
            SceneManager.LoadScene(4);
        }
    }


    // Update is called once per frame
    void Update()
    {

        // GetKeyDown is true only on the frame the key goes down, so next or exit runs once for
        // each press, and an Escape still held from the checker does not go on to the menu.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            next();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exit();
        }

    }
}
