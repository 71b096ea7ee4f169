/*
 * Shows one image at a time from a folder of frames and draws that frame's annotated vehicle and
 * light boxes, read from a comma-separated text file whose path comes from main3. Start finds the
 * first frame from the annotation file and the last from the image file names, then loads the
 * first frame. NextF and BackF, bound to the arrow keys, move the static frame counter, clear the
 * old marks and start changeFrame, which loads the image and then calls getLV. getLV turns each
 * matching row into a VehicleAnnotation or LightAnnotation, clones a box and a number label for it
 * and adds a line to the text bar. It also records the highest index seen, which destroyObjects
 * later uses to find the marks by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System; 
using System.Linq;
using System.IO;
using UnityEngine.SceneManagement;

public class checking : MonoBehaviour{
	public RawImage image;
    public string myDir;
    public string lastFrameName;  
    /// <summary>
    /// These counters are static, so they are shared by every instance of this class and can be
    /// read by other scripts; frame always stays between firstFrame and lastFrame.
    /// </summary>
    public static int firstFrame;
    public static int lastFrame;
    public string name;
    public static int frame;
    public static int currentFrameCount;
    public Image selection_boxs;
    public Sprite[] boxs;
    public Sprite[] boxs_a;
    public Text number_boxs;
    public Text textClone;
    public static bool vehTrue;
    public RectTransform selectSquareImage;
    public string outputt;
    public int lin;
    public bool rightA = false;
    public bool leftA = false;
    public Text TextBar;
    /// <summary>
    /// Label colours indexed by colorID, 0 to 5, in the same order as the sprites in boxs and
    /// boxs_a; vehicles always use entry 5.
    /// </summary>
    private List<Color> numbers = new List<Color>{
        new Color32(155, 155, 155, 255),
        new Color32(255, 0, 0, 255),
        new Color32(0, 27, 255, 255),
        new Color32(242, 255, 0, 255),
        new Color32(0, 255, 54, 255),
        new Color32(255, 255, 255, 255)
    };
    /// <summary>
    /// The text bar's starting position and size, kept so restartText can put the bar back after
    /// getLV has enlarged it.
    /// </summary>
    private Vector2 textBarPosition;
    private Vector2 textBarSize;
    /// <summary>
    /// The highest vehicle and light index drawn on the current frame, not the number of rows;
    /// destroyObjects loops down from these.
    /// </summary>
    public int vehCount;
    public int ligCount;
    public List<LightAnnotation> lights;
    public List<VehicleAnnotation> vehicles; 
    public Scrollbar scrollB;


	void Start(){
        myDir = main3.input + "/" + main3.nameS;
        name = main3.nameS;
        outputt = main3.txtPath;
        // The last entry is only a starting guess, because the loop below still scans every file
        // for the highest frame number.
        var images = Directory.GetFiles(myDir);
        lastFrameName = images[images.Length-1];
        // The annotation file starts with 17 header lines, so the 18th line is the first data row,
        // and its first field is taken as the first frame number. This assumes the data rows are
        // sorted by frame.
        var firstRow = File.ReadLines(outputt + ".txt").Skip(17).Take(1).First().Split(',').Select(t => t.Trim()).ToList();
        // Each file's path is stripped down to its frame number, and the highest is the last
        // frame. int.Parse below throws if anything but digits remains.
        lastFrameName = lastFrameName.Replace(myDir, ""); 
        lastFrameName = lastFrameName.Replace(name, "");
        lastFrameName = lastFrameName.Replace(Path.DirectorySeparatorChar.ToString(), "");
        lastFrameName = lastFrameName.Replace("_frame", "");
        lastFrameName = lastFrameName.Replace("_RGB_Master_A_L1.png", "");
		firstFrame = int.Parse(firstRow[0]);
		lastFrame = int.Parse(lastFrameName);
        // For example, a path of myDir/name_frame120_RGB_Master_A_L1.png is reduced to "120". Any
        // file in the folder that does not reduce to digits makes int.Parse throw.
        foreach (var file in images){
            lastFrameName = file.Replace(myDir, "").Replace(name, "").Replace(Path.DirectorySeparatorChar.ToString(), "").Replace("_frame", "").Replace("_RGB_Master_A_L1.png", "");
            if (int.Parse(lastFrameName) > lastFrame){
                lastFrame = int.Parse(lastFrameName);
            }
        }
		frame = firstFrame;
        vehCount = 0;
        ligCount = 0;

        // Stored before the first getLV call, so these values hold the bar's layout before any
        // growth.
        textBarPosition = new Vector2(TextBar.GetComponent<RectTransform>().position.x, TextBar.GetComponent<RectTransform>().position.y);
        textBarSize = new Vector2(TextBar.GetComponent<RectTransform>().sizeDelta.x, TextBar.GetComponent<RectTransform>().sizeDelta.y);
        selectSquareImage.gameObject.SetActive(false);
        // currentFrameCount counts from 1 at firstFrame, and NextF and BackF keep it equal to
        // frame - firstFrame + 1.
        currentFrameCount = 1;
		StartCoroutine(changeFrame(frame));
        lin = 1; 
    }

    void Update(){
        if (Input.GetKeyDown(KeyCode.LeftArrow)){
            BackF();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow)){
            NextF();
        }
        if (Input.GetKeyDown(KeyCode.Escape)){
            exit();
        }
        // GetKey is true on every frame while D is held, so the marks stay hidden until GetKeyUp
        // shows them again on release.
        if (Input.GetKey(KeyCode.D))
        {
            selection_boxs.gameObject.SetActive(false);
            number_boxs.gameObject.SetActive(false);
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            selection_boxs.gameObject.SetActive(true);
            number_boxs.gameObject.SetActive(true);
        }
    }
    IEnumerator changeFrame(int f){
        // The URL is built from the same naming pattern that Start strips off, so f must be a
        // frame number that exists in the folder.
        WWW www = new WWW("file:///" + myDir + "/" + name + "_frame" + f + "_RGB_Master_A_L1.png");
        yield return www;
        // Marks and text are built only after the image request finishes, so they appear together
        // with the new frame. The texture shown before is destroyed and the request disposed.
        getLV(f);
        Destroy(image.GetComponent<RawImage>().texture);
        image.GetComponent<RawImage>().texture = www.texture;
        www.Dispose();
    }
    /// <summary>
    /// Does nothing at lastFrame. destroyObjects has to run before the counts are set to zero,
    /// because it reads them to find the previous frame's marks.
    /// </summary>
    public void NextF(){
        if(frame < lastFrame){
            restartText();
            currentFrameCount++;
            frame++; 
            destroyObjects();
            vehCount = 0;
            ligCount = 0;
            StartCoroutine(changeFrame(frame));
        }
    }  
    /// <summary>
    /// Does the same as NextF in the other direction and stops at firstFrame.
    /// </summary>
    public void BackF(){
        if(frame > firstFrame){
            restartText(); 
            currentFrameCount--;
            frame--;
            destroyObjects();
            vehCount = 0;
            ligCount = 0;
            StartCoroutine(changeFrame(frame));
        }
    }
    public void destroyObjects(){
        // Each mark is found by name under its parent, shown or hidden, from its count down to 1.
        // A mark whose index is above the count stays on screen.
        for (var i = ligCount; i > 0; i--){
            GameObject.Destroy(selection_boxs.transform.Find("L" + i)?.gameObject);
            GameObject.Destroy(number_boxs.transform.Find("LN" + i)?.gameObject);
        }
        for (var i = vehCount; i > 0; i--){
            GameObject.Destroy(selection_boxs.transform.Find("V" + i)?.gameObject);
            GameObject.Destroy(number_boxs.transform.Find("VN" + i)?.gameObject);
        }
       
    }
    /// <summary>
    /// A vehicle label goes 5 units outside the box's left edge when the box centre is at x 432 or
    /// more, and outside the right edge otherwise. For example, a centre of 500 and a width of 40
    /// gives 500 - 20 - 5 = 475. A light label goes 10 units above the top edge.
    /// </summary>
    public Vector2 moveNumber(Vector2 boxPos, Vector2 boxSize, bool vehTrue){
        Vector2 newVec = new Vector2();
        if (vehTrue){
            if (boxPos.x >= 432){
                newVec.x = boxPos.x - boxSize.x / 2 - 5;
            }
            else{
                newVec.x = boxPos.x + boxSize.x / 2 + 5;
            }
            newVec.y = boxPos.y;
        }
        else{
            newVec.x = boxPos.x;
            newVec.y = boxPos.y + boxSize.y / 2 + 10;
        }
        return newVec;
    }
    /// <summary>
    /// Clears the bar and sets lin back to 1 before getLV adds new lines; it is called before each
    /// frame change.
    /// </summary>
    public void restartText()
    { 
        lin = 1;
        TextBar.GetComponent<Text>().text = "";
        TextBar.GetComponent<RectTransform>().sizeDelta = textBarSize;
        TextBar.GetComponent<RectTransform>().position = textBarPosition;
    }
    /// <summary>
    /// The frame number is compared as text, so a row only matches if its first field is written
    /// exactly like frame.ToString(), with no leading zeros.
    /// </summary>
    public void getLV(int frame)
    {
        // This counter skips the same 17 header lines as in Start. Only rows reached once it has
        // fallen to zero or below are parsed. The whole file is read again on every frame change.
        int headerLines = 17;
        foreach (var line in File.ReadLines(outputt + ".txt"))
        {
            if (headerLines <= 0)
            {
                var wordInLine = line.Split(',').Select(t => t.Trim()).ToList();
                if (wordInLine[0].Equals(frame.ToString()))
                {
                    // A value of "0" in column 4 marks a vehicle row. In light rows the same
                    // column holds the index of the vehicle the light belongs to.
                    if (wordInLine[4] == "0")
                    {
                        Tuple<Vector2, Vector2> sizeAndPosition = getSize(wordInLine);
                        Vector2 size = sizeAndPosition.Item1; 
                        Vector2 position = sizeAndPosition.Item2; 
                        VehicleAnnotation vehicle = new VehicleAnnotation(int.Parse(wordInLine[2]), int.Parse(wordInLine[0]), position, size); 
                        // lin starts at 1, so the bar grows once the seventh row has been added.
                        // The grown size is always worked out from the stored original, so further
                        // rows do not make it grow again.
                        lin = lin + 1;
                        if (lin >= 8){
                            // For an original height of 200, the bar becomes 265 high and its
                            // centre moves up by 132.5.
                            TextBar.GetComponent<RectTransform>().sizeDelta = new Vector2(textBarSize.x, textBarSize.y + 65);
                            TextBar.GetComponent<RectTransform>().position = new Vector2(textBarPosition.x, textBarPosition.y + (textBarSize.y + 65)/2);
                        }
                        var text = TextBar.GetComponent<Text>(); 
                        text.text = text.text + " " + vehicle.frame + ", Vehicle, " + vehicle.index + "\n";
                        // selectSquareImage is an inactive template whose sprite and size are set
                        // first so the clone gets them; moveNumber below reads the template's
                        // sizeDelta, which at that point equals this box's size.
                        selectSquareImage.GetComponent<Image>().sprite = boxs[5];
                        selectSquareImage.sizeDelta = size;
                        RectTransform box = Instantiate(selectSquareImage);
                        box.GetComponent<Image>().sprite = boxs[5];
                        box.SetParent(selection_boxs.transform);
                        box.transform.position = vehicle.pos;
                        box.gameObject.SetActive(true);
                        // The name must follow the V plus index pattern, because destroyObjects
                        // finds the box through this name.
                        box.name = "V" + vehicle.index;
                        Text number = Instantiate(textClone); 
                        number.GetComponent<Text>().color = numbers[5];
                        number.transform.SetParent(number_boxs.transform); 
                        number.rectTransform.position = moveNumber(vehicle.pos, selectSquareImage.sizeDelta, true);
                        number.text = vehicle.index.ToString(); 
                        number.gameObject.SetActive(true);
                        number.name = "VN" + vehicle.index;
                        // Rows can come in any order, so only the largest index is kept.
                        if (vehCount < vehicle.index){
                            vehCount = vehicle.index;
                        }
                    }
                    else
                    {
                        Tuple<Vector2, Vector2> sizeAndPosition = getSize(wordInLine);
                        Vector2 size = sizeAndPosition.Item1;
                        Vector2 position = sizeAndPosition.Item2;
                        // The columns are read out of order: 2 is the light index, 3 the type, 5
                        // the vehicle type, 6 the active state, 7 the colour and 18 the line, so a
                        // light row needs at least 19 fields.
                        LightAnnotation light = new LightAnnotation(int.Parse(wordInLine[2]), int.Parse(wordInLine[0]), wordInLine[3], wordInLine[6], wordInLine[7], wordInLine[5], wordInLine[18], position, int.Parse(wordInLine[4]), size);
                        lin = lin + 1;
                        if (lin >= 8)
                        {
                            TextBar.GetComponent<RectTransform>().sizeDelta = new Vector2(textBarSize.x, textBarSize.y + 65);
                            TextBar.GetComponent<RectTransform>().position = new Vector2(textBarPosition.x, textBarPosition.y + (textBarSize.y + 65) / 2);
                        }
                        var text = TextBar.GetComponent<Text>();
                        text.text = text.text + " " + light.frame + ", Light, " + light.vehicleIndex + ", " + light.vehicleType + ", " + light.index + ", " + light.type + ", " + light.active + ", " + light.color + ", " + light.line + "\n";
                        // Only the text "activeON" picks the boxs sprite; any other value falls
                        // back to the boxs_a sprite with the same colorID.
                        if (light.active.Equals("activeON")){
                            selectSquareImage.GetComponent<Image>().sprite = boxs[light.colorID];
                            selectSquareImage.sizeDelta = size;
                            RectTransform box = Instantiate(selectSquareImage);
                            box.GetComponent<Image>().sprite = boxs[light.colorID];
                            box.SetParent(selection_boxs.transform);
                            box.transform.position = light.pos;
                            box.gameObject.SetActive(true);
                            box.name = "L" + light.index;
                        }
                        else{
                            selectSquareImage.GetComponent<Image>().sprite = boxs_a[light.colorID];
                            selectSquareImage.sizeDelta = size;
                            RectTransform box = Instantiate(selectSquareImage);
                            box.GetComponent<Image>().sprite = boxs_a[light.colorID];
                            box.SetParent(selection_boxs.transform);
                            box.transform.position = light.pos;
                            box.gameObject.SetActive(true);
                            box.name = "L" + light.index;
                        }
                        Text number = Instantiate(textClone);
                        // The label colour uses the same colorID as the box sprite, so numbers,
                        // boxs and boxs_a must all have at least six entries.
                        number.GetComponent<Text>().color = numbers[light.colorID]; 
                        number.transform.SetParent(number_boxs.transform);
                        number.rectTransform.position = moveNumber(light.pos, selectSquareImage.sizeDelta, false);
                        number.text = light.index.ToString(); 
                        number.gameObject.SetActive(true);
                        number.name = "LN" + light.index;
                        if (ligCount < light.index){
                            ligCount = light.index;
                        }
                    }
                }
            }
            // The counter is decremented after the check, so the 17 lines before it reaches zero
            // are skipped.
            headerLines--;
        } 
    }

    /// <summary>
    /// Reads x1 from field 9, y1 from field 10, x2 from field 11 and y2 from field 14, and returns
    /// the size first and the on-screen centre second. Integer division rounds the half-size down.
    /// </summary>
    public Tuple<Vector2,Vector2> getSize(List<string> fields){
        var x1 = int.Parse(fields[9]);
        var x2 = int.Parse(fields[11]);
        var y1 = int.Parse(fields[10]);
        var y2 = int.Parse(fields[14]);
        var width = x2 - x1;
        var height = y2 - y1;
        var centerX = x1 + width / 2;
        var centerY = y1 + height / 2;
        // For example, x1 100, y1 200, x2 140 and y2 260 give a size of 40 by 60 and a centre of
        // (120, 230), which becomes (167, 811) on screen.
        centerY = 1041 - centerY;
        centerX = 47 + centerX;
        return Tuple.Create(new Vector2(width, height), new Vector2(centerX, centerY));

    }
    /// <summary>
    /// Loads the scene at build index 3.
    /// </summary>
    public void exit(){
		SceneManager.LoadScene(3);
	}
}
/// <summary>
/// Holds one light row. colorID selects the box sprite and label colour used by checking.
/// </summary>
public class LightAnnotation { 
    public int index;
    public int frame;
    public string type;
    public string active;
    public string color;
    public string vehicleType;
    public string line;
    public Vector2 pos;
    public counter counter;
    public vehicle vehicle;
    public int vehicleIndex;
    public Vector2 sizeXY;
    public int colorID;

    public LightAnnotation(int index, int frame, string type, string active, string color, string vehicleType, string line, Vector2 pos, int vehicleIndex, Vector2 sizeXY ){
        this.index = index;
        this.frame = frame;
        this.type = type;
        this.active = active;
        this.vehicleType = vehicleType;
        this.line = line; 
        this.pos = pos;
        this.vehicleIndex = vehicleIndex;
        this.sizeXY = sizeXY;
        this.color = color;
        // A colour that matches none of these names keeps the default colorID of 0, the same as
        // "other".
        if(color.Equals("other")){
            colorID = 0;
        }
        if(color.Equals("red")){
            colorID = 1;
        }
        if(color.Equals("blue")){
            colorID = 2;
        }
        if(color.Equals("amber")){
            colorID = 3;
        }
        if(color.Equals("green")){
            colorID = 4;
        }
        if(color.Equals("white")){
            colorID = 5;
        }
    }
}
/// <summary>
/// Holds one vehicle row; index is the vehicle number shown on its label and in the mark names.
/// </summary>
public class VehicleAnnotation{
    public int index; 
    public int frame; 
    public Vector2 pos; 
    public Vector2 sizeXY; 

    public VehicleAnnotation(int index, int frame,  Vector2 pos, Vector2 sizeXY){
        this.index = index;
        this.frame = frame; 
        this.pos = pos; 
        this.sizeXY = sizeXY;
        
    }
}
