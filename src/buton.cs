/*
 * Keeps a settings form for an input folder, an output path, a name and eleven key slots. Start
 * fills the form's input fields from info.txt in the application data folder, or with default keys
 * when that file is absent. SaveAndContinue reads the typed texts into static fields. Only when
 * the folder input/name exists, no text is empty and check finds no repeated key does it parse the
 * keys into the static keys list, rewrite info.txt and load scene 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

public class buton : MonoBehaviour {

/// <summary>
/// SaveAndContinue reads these through their Text component; Start writes to the InputField members
/// below instead.
/// </summary>
public GameObject Input;
public GameObject Output;
public GameObject Name;

/// <summary>
/// Slot objects one to eleven give the key texts that SaveAndContinue reads, in the same order as
/// the Field and Key members.
/// </summary>
public GameObject SlotOne;
public GameObject SlotTwo;
public GameObject SlotThree;
public GameObject SlotFour;

public GameObject SlotFive;
public GameObject SlotSix;
public GameObject SlotSeven;
public GameObject SlotEight;
public GameObject SlotNine;
public GameObject SlotTen;
public GameObject SlotEleven;

/// <summary>
/// Written only by Start, to show saved or default values.
/// </summary>
public InputField INPUT;
public InputField OUTPUT;

public InputField SlotOneField;
public InputField SlotTwoField;
public InputField SlotThreeField;
public InputField SlotFourField;

public InputField SlotFiveField;
public InputField SlotSixField;
public InputField SlotSevenField;
public InputField SlotEightField;
public InputField SlotNineField;
public InputField SlotTenField;
public InputField SlotElevenField;

/// <summary>
/// Static, so the values are shared by every instance and keep their values after
/// SceneManager.LoadScene replaces the scene.
/// </summary>
public static string nameS="";
public static string input="";
public static string output="";

public static string SlotOneKey="";
public static string SlotTwoKey="";
public static string SlotThreeKey="";
public static string SlotFourKey="";

public static string SlotFiveKey="";
public static string SlotSixKey="";
public static string SlotSevenKey="";
public static string SlotEightKey="";
public static string SlotNineKey="";
public static string SlotTenKey="";
public static string SlotElevenKey="";

/// <summary>
/// Holds eleven KeyCodes in slot order after a successful SaveAndContinue; it is cleared just
/// before refilling.
/// </summary>
public static List<KeyCode> keys=new List<KeyCode>();


/// <summary>
/// Fills the form once when the component starts; the name field is never restored, since info.txt
/// does not hold it.
/// </summary>
void Start(){
  var path = Application.dataPath+"/info.txt";

  if(File.Exists(path)){
    var info = File.ReadAllLines(path);
    // info[0] is the input text, info[1] the output and info[2] to info[12] the eleven keys, the
    // order SaveAndContinue writes. A file with fewer than 13 lines throws at the first missing
    // index, leaving the later fields unchanged.
    input=info[0];
    output=info[1];
    INPUT.text=input;
    OUTPUT.text=output;

    SlotOneKey=info[2];
    SlotTwoKey=info[3];
    SlotThreeKey=info[4];
    SlotFourKey=info[5];
    SlotFiveKey=info[6];
    SlotSixKey=info[7];
    SlotSevenKey=info[8];
    SlotEightKey=info[9];
    SlotNineKey=info[10];
    SlotTenKey=info[11];
    SlotElevenKey=info[12];

    SlotOneField.text=SlotOneKey;
    SlotTwoField.text=SlotTwoKey;
    SlotThreeField.text=SlotThreeKey;
    SlotFourField.text=SlotFourKey;

    SlotFiveField.text=SlotFiveKey;
    SlotSixField.text=SlotSixKey;
    SlotSevenField.text=SlotSevenKey;
    SlotEightField.text=SlotEightKey;
    SlotNineField.text=SlotNineKey;
    SlotTenField.text=SlotTenKey;
    SlotElevenField.text=SlotElevenKey;

  }else{
    // With no saved file, the keys fall back to these letters, and the input and output fields are
    // left as they are.
    SlotOneKey="F";
    SlotTwoKey="R";
    SlotThreeKey="G";
    SlotFourKey="T";
    SlotFiveKey="H";
    SlotSixKey="J";
    SlotSevenKey="V";
    SlotEightKey="B";
    SlotNineKey="N";
    SlotTenKey="M";
    SlotElevenKey="D";
    SlotOneField.text=SlotOneKey;
    SlotTwoField.text=SlotTwoKey;
    SlotThreeField.text=SlotThreeKey;
    SlotFourField.text=SlotFourKey;

    SlotFiveField.text=SlotFiveKey;
    SlotSixField.text=SlotSixKey;
    SlotSevenField.text=SlotSevenKey;
    SlotEightField.text=SlotEightKey;
    SlotNineField.text=SlotNineKey;
    SlotTenField.text=SlotTenKey;
    SlotElevenField.text=SlotElevenKey;
  }
}

/// <summary>
/// When any test below fails it returns without parsing, saving or changing scene, though the
/// static fields already hold the new texts.
/// </summary>
public void SaveAndContinue(){
string path = Application.dataPath+"/info.txt";
nameS=Name.GetComponent<Text>().text;
input=Input.GetComponent<Text>().text;
output=Output.GetComponent<Text>().text;
// For input "/data" and name "run" this is "/data/run"; the folder must already exist for saving
// to go on.
string framesFolder=input+"/"+nameS;
SlotOneKey=SlotOne.GetComponent<Text>().text;
SlotTwoKey=SlotTwo.GetComponent<Text>().text;
SlotThreeKey=SlotThree.GetComponent<Text>().text;
SlotFourKey=SlotFour.GetComponent<Text>().text;
SlotFiveKey=SlotFive.GetComponent<Text>().text;
SlotSixKey=SlotSix.GetComponent<Text>().text;
SlotSevenKey=SlotSeven.GetComponent<Text>().text;
SlotEightKey=SlotEight.GetComponent<Text>().text;
SlotNineKey=SlotNine.GetComponent<Text>().text;
SlotTenKey=SlotTen.GetComponent<Text>().text;
SlotElevenKey=SlotEleven.GetComponent<Text>().text;


// The tests run left to right and stop at the first false, so check only runs when every key text
// is non-empty.
if(Directory.Exists(framesFolder) && 
output!="" && 
input!="" &&
nameS!="" &&
SlotOneKey!="" &&
SlotTwoKey!="" &&
SlotThreeKey!="" &&
SlotFourKey!="" &&
SlotFiveKey!="" &&
SlotSixKey!="" &&
SlotSevenKey!="" &&
SlotEightKey!="" &&
SlotNineKey!="" &&
SlotTenKey!="" &&
SlotElevenKey!="" && check()){
// Each key text must match a KeyCode member name in any letter case, e.g. "F", "f" or "Space";
// the list order matches slots one to eleven.
keys.Clear();
// A text that names no KeyCode makes Enum.Parse throw, after which keys holds only the entries
// added before it and info.txt is not written.
keys.Add((KeyCode)System.Enum.Parse( typeof(KeyCode), SlotOneKey, true ) );
keys.Add((KeyCode)System.Enum.Parse( typeof(KeyCode), SlotTwoKey, true ) );
keys.Add((KeyCode)System.Enum.Parse( typeof(KeyCode), SlotThreeKey, true ) );
keys.Add((KeyCode)System.Enum.Parse( typeof(KeyCode), SlotFourKey, true ) );
keys.Add((KeyCode)System.Enum.Parse( typeof(KeyCode), SlotFiveKey, true ) );
keys.Add((KeyCode)System.Enum.Parse( typeof(KeyCode), SlotSixKey, true ) );
keys.Add((KeyCode)System.Enum.Parse( typeof(KeyCode), SlotSevenKey, true ) );
keys.Add((KeyCode)System.Enum.Parse( typeof(KeyCode), SlotEightKey, true ) );
keys.Add((KeyCode)System.Enum.Parse( typeof(KeyCode), SlotNineKey, true ) );
keys.Add((KeyCode)System.Enum.Parse( typeof(KeyCode), SlotTenKey, true ) );
keys.Add((KeyCode)System.Enum.Parse( typeof(KeyCode), SlotElevenKey, true ) );
// Writes the thirteen values one per line with no trailing newline, in the order Start reads them
// back; the name is not stored.
File.WriteAllText(path, input+"\n"+output+"\n"+SlotOneKey+"\n"+SlotTwoKey+"\n"+SlotThreeKey+"\n"+SlotFourKey+"\n"+SlotFiveKey+"\n"+SlotSixKey+"\n"+SlotSevenKey+"\n"+SlotEightKey+"\n"+SlotNineKey+"\n"+SlotTenKey+"\n"+SlotElevenKey);
// Scene 2 loads only after the file is written and keys is filled.
SceneManager.LoadScene(2);
}
}

 /// <summary>
 /// Returns false when a slot's key text, in any letter case, is also the whole key text of
 /// another slot; true otherwise.
 /// </summary>
 public bool check(){

// Each exceptN joins the slot keys other than slot N between commas, so a key repeated in another slot
// is found with the commas round it, and a key inside a longer key name (F in F1) is not.
string exceptOne=","+SlotTwoKey+","+SlotThreeKey+","+SlotFourKey+","+SlotFiveKey+","+SlotSixKey+","+SlotSevenKey+","+SlotEightKey+","+SlotNineKey+","+SlotTenKey+","+SlotElevenKey+",";
string exceptTwo=","+SlotOneKey+","+SlotThreeKey+","+SlotFourKey+","+SlotFiveKey+","+SlotSixKey+","+SlotSevenKey+","+SlotEightKey+","+SlotNineKey+","+SlotTenKey+","+SlotElevenKey+",";
string exceptThree=","+SlotOneKey+","+SlotTwoKey+","+SlotFourKey+","+SlotFiveKey+","+SlotSixKey+","+SlotSevenKey+","+SlotEightKey+","+SlotNineKey+","+SlotTenKey+","+SlotElevenKey+",";
// Here and in exceptEight to exceptEleven the slots are listed in a different order; only which
// keys are present matters, since the test is a substring search.
string exceptFour=","+SlotTwoKey+","+SlotOneKey+","+SlotThreeKey+","+SlotFiveKey+","+SlotSixKey+","+SlotSevenKey+","+SlotEightKey+","+SlotNineKey+","+SlotTenKey+","+SlotElevenKey+",";
string exceptFive=","+SlotOneKey+","+SlotTwoKey+","+SlotThreeKey+","+SlotFourKey+","+SlotSixKey+","+SlotSevenKey+","+SlotEightKey+","+SlotNineKey+","+SlotTenKey+","+SlotElevenKey+",";
string exceptSix=","+SlotOneKey+","+SlotTwoKey+","+SlotThreeKey+","+SlotFourKey+","+SlotFiveKey+","+SlotSevenKey+","+SlotEightKey+","+SlotNineKey+","+SlotTenKey+","+SlotElevenKey+",";
string exceptSeven=","+SlotOneKey+","+SlotTwoKey+","+SlotThreeKey+","+SlotFourKey+","+SlotFiveKey+","+SlotSixKey+","+SlotEightKey+","+SlotNineKey+","+SlotTenKey+","+SlotElevenKey+",";
string exceptEight=","+SlotOneKey+","+SlotTwoKey+","+SlotThreeKey+","+SlotFourKey+","+SlotSixKey+","+SlotSevenKey+","+SlotFiveKey+","+SlotNineKey+","+SlotTenKey+","+SlotElevenKey+",";
string exceptNine=","+SlotOneKey+","+SlotTwoKey+","+SlotThreeKey+","+SlotFourKey+","+SlotSixKey+","+SlotSevenKey+","+SlotEightKey+","+SlotFiveKey+","+SlotTenKey+","+SlotElevenKey+",";
string exceptTen=","+SlotOneKey+","+SlotTwoKey+","+SlotThreeKey+","+SlotFourKey+","+SlotSixKey+","+SlotSevenKey+","+SlotEightKey+","+SlotNineKey+","+SlotFiveKey+","+SlotElevenKey+",";
string exceptEleven=","+SlotOneKey+","+SlotTwoKey+","+SlotThreeKey+","+SlotFourKey+","+SlotSixKey+","+SlotSevenKey+","+SlotEightKey+","+SlotNineKey+","+SlotTenKey+","+SlotFiveKey+",";

// For slot one "f" and slot five "F", exceptOne contains ",F," and the search for ",f," ignoring
// case finds it, so the method returns false.
if (exceptOne.IndexOf(","+SlotOneKey+",", System.StringComparison.OrdinalIgnoreCase) >= 0){
   return false;
}
if (exceptTwo.IndexOf(","+SlotTwoKey+",", System.StringComparison.OrdinalIgnoreCase) >= 0){
   return false;
}
if (exceptThree.IndexOf(","+SlotThreeKey+",", System.StringComparison.OrdinalIgnoreCase) >= 0){
   return false;
}
if (exceptFour.IndexOf(","+SlotFourKey+",", System.StringComparison.OrdinalIgnoreCase) >= 0){
   return false;
}
if (exceptFive.IndexOf(","+SlotFiveKey+",", System.StringComparison.OrdinalIgnoreCase) >= 0){
   return false;
}
if (exceptSix.IndexOf(","+SlotSixKey+",", System.StringComparison.OrdinalIgnoreCase) >= 0){
   return false;
}
if (exceptSeven.IndexOf(","+SlotSevenKey+",", System.StringComparison.OrdinalIgnoreCase) >= 0){
   return false;
}
if (exceptEight.IndexOf(","+SlotEightKey+",", System.StringComparison.OrdinalIgnoreCase) >= 0){
   return false;
}
if (exceptNine.IndexOf(","+SlotNineKey+",", System.StringComparison.OrdinalIgnoreCase) >= 0){
   return false;
}
if (exceptTen.IndexOf(","+SlotTenKey+",", System.StringComparison.OrdinalIgnoreCase) >= 0){
   return false;
}
if (exceptEleven.IndexOf(","+SlotElevenKey+",", System.StringComparison.OrdinalIgnoreCase) >= 0){
   return false;
}
// Reached only when none of the eleven keys appears in another slot.
return true;
}

}
