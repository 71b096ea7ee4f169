/*
 * Drives a Unity screen for drawing labelled rectangles over a frame image: the user drags boxes
 * for vehicles and for lights that belong to a vehicle, and each box is stored in the counter of
 * the current frame and drawn as a cloned sprite with a numbered label. Update reads the mouse,
 * the scroll wheel and the configured keys every frame and routes them to the put, move, resize,
 * delete and dropdown handlers. All of these share static selection state: lightTrue, workTrue,
 * the current light and vehicle numbers and the dropdown indices. Start must run first, because it
 * fills the dropdowns, seeds those indices and creates the first counter. A right click records a
 * per-vehicle anchor, and moveBoxs uses it to copy that vehicle and its lights from an earlier
 * counter, shifted by the change in anchor, while Escape writes write.TextReturn() to a new
 * numbered text file and loads scene 0.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Box numbers are one-based: light n and vehicle n sit at list position n - 1 in currentCounter.
/// Their drawn objects are found by the names "L"+n, "LN"+n, "V"+n and "VN"+n, so those names must
/// stay unique under selection_boxs and number_boxs, or Find and Destroy hit the wrong object.
/// </summary>
public class brain : MonoBehaviour
{
    //File output folder location
    public string outputFolder;
    //output frame
    public static int frame;
    //Type of active window (light or vehicle)
    public static bool lightTrue;
    //"Work true" processes.As long as the active window is not changed, the combo box changes all the elements IN the active window.
    //As soon as the active window changes, all combobox changes are applied outside the current window.
    public static bool workTrue;
    public static bool vehTrue;

    #region Size
    //selection window color index
    public int boxcolor;
    /// <summary>
    /// Template rectangle that is resized while dragging and then cloned for every stored box. Its
    /// sizeDelta at the moment of Instantiate decides the clone's size, which is why every redraw
    /// sets sizeDelta first.
    /// </summary>
    [SerializeField]
    public RectTransform selectSquareImage;
    //sprite coloring
    [SerializeField]
    public Image image;
    //initializes new light
    public light light;
    //initializes new vehicle
    public vehicle vehicle;
    // after selection save all to file functions


    public write write;
    
    #endregion
    /// <summary>
    /// Counter of the frame being edited. Start sets it to counters[0], and every put, move, delete
    /// and resize reads or writes its parallel lists directly.
    /// </summary>
    public static counter currentCounter;
    /// <summary>
    /// Empty light created in Start. Slots equal to it count as unused, so deletion, padding and
    /// the Equals checks in resize, moveBoxs and the dropdown handlers all rely on it.
    /// </summary>
    public light emptyL;
    /// <summary>
    /// Empty vehicle, used the same way as emptyL for the vehicle lists.
    /// </summary>
    public vehicle emptyV;
    /// <summary>
    /// Press position. The mouse-down code may pull it onto the frame edge so the drag rectangle
    /// starts inside the frame.
    /// </summary>
    private Vector2 startPos;
    private Vector2 endPos;
    /// <summary>
    /// Centre of the rectangle being dragged. Mouse release places the new box and its number here,
    /// so it holds the value computed by the last drag frame.
    /// </summary>
    private Vector2 dragCenter;
    //the initial coordinate of the frame, it is temporarily saved for the case that the coordinate is outside the allowed coordinates.
    private Vector2 originalStart;
    //Variables for validation
    private Vector2 emptyShiftPos;
    //Variables for validation
    public static Vector2 emptyposL;
    //Variables for validation
    public static Vector2 emptyposV;
    //Variables for validation
    public static Vector2 positionFirst;
    //Variables for validation
    public static Vector2 positionSec;

    #region DropdownController
    //Input field from the left that controls the settings for an individual objects
    public Dropdown lineD;
    //Input field from the left that controls the settings for an individual objects
    public Dropdown vehicleTypeD;
    //Input field from the left that controls the settings for an individual objects
    public Dropdown lightTypeD;
    //Input field from the left that controls the settings for an individual objects
    public Dropdown activeD;
    //Input field from the left that controls the settings for an individual objects
    public Dropdown colorD;

    //Box id (light / vehicle)
    public Text lightD;
    // Box id (light / vehicle)
    public Text vehicleD;

    //button select light
    public Button lightDbutton;
    //button select vehicle
    public Button vehicleDbutton;

    //icons of the color dropdown
    public UnityEngine.Sprite[] flags;
    //box sprites by color ID
    public UnityEngine.Sprite[] boxs;
    //alternative box sprites by color ID
    public UnityEngine.Sprite[] boxs_a;
    #endregion

    //visible selection window
    public Image selection_boxs;
    //visible numbers in window
    public Text number_boxs;
    //text component clone, to visible all numbers in run time
    public Text textClone;

    //user controls
    public Text VehicleOneTitle;
    public Text VehicleTwoTitle;
    public Text LightOneTitle;
    public Text LightTwoTitle;
    public Text ActiveTitle;
    public Text ColorTitle;
    public Text VehicleTypeTitle;
    public Text LightTypeTitle;
    public Text LineTitle;
    public Text CountTitle;
    public Text DeleteTitle;

    #region DropdownsChanger
    //drop down changer
    List<string> line;
    //drop down changer
    List<string> vehicleType;
    //drop down changer
    List<string> lightType;
    //drop down changer
    List<string> active;
    //drop down changer
    List<string> color;
    //drop down changer
    List<Color> numbers;
    #endregion
    //Variables for "Work true" for Drop down
    public List<counter> counters;

    #region SelectedValue
    //settings selection value according to vehicleIndex
    public static int vehicleIndex;
    //settings selection value according to lightIndex
    public static int lightIndex;
    //we will remember the highest value to go through all the vehicleIndex parties around
    public static int vehicleIndex_Max;
    //we will remember the highest value to go through all the lightIndex parties around
    public static int lightIndex_Max;
    //settings selection value according to line
    public static int lineDIndex;
    //settings selection value according to vehicleType
    public static int vehicleTypeDIndex;
    //settings selection value according to lightType
    public static int lightTypeDIndex;
    //settings selection value according to active
    public static int activeDIndex;
    //settings selection value according to color
    public static int colorDIndex;

    #endregion

    //Start
    private void Start()
    {
        // Replaces any inspector value; SaveAndExit writes its text file into this folder.
        outputFolder = buton.output;

        // Must run before the dropdown values are read below, since it adds the options those
        // values index.
        DropdownLists();
        // The tag indices are static, so they start from what the new dropdowns show.
        lineDIndex = lineD.value;
        vehicleTypeDIndex = vehicleTypeD.value;
        lightTypeDIndex = lightTypeD.value;
        activeDIndex = activeD.value;
        colorDIndex = colorD.value;
        // Stamped into every light and vehicle built in this class and into the counter created by
        // newCounter.
        frame = loader.frame;
        // (2000, 2000) is the empty anchor value: Update pads shiftPos with it, and moveBoxs
        // refuses to shift from it.
        emptyShiftPos = new Vector2(2000f, 2000f);
        emptyL = new light(0, 0, "", "", "", "", "", new Vector2(0f, 0f), 0, new Vector2(2000f, 2000f), 10);
        emptyV = new vehicle(0, 0, new Vector2(0f, 0f), new Vector2(2000f, 2000f));
        // emptyposL and emptyposV are the positions stored beside emptied entries, and moveInFrame
        // also returns them as a pair to report a box clipped too small.
        emptyposL = new Vector2(2000f, 0f);
        emptyposV = new Vector2(2000f, 2000f);
        //Selection available after choosing all dropdown menu
        selectSquareImage.gameObject.SetActive(false);

        // Editing starts in light mode with storing enabled. newCounter has to come before
        // counters[0] is read, because counters is empty until then.
        lightTrue = true;
        workTrue = true;
        newCounter();
        currentCounter = counters[0];
        // Both numbers and both maxima begin at 1, so the first box of each kind is appended at
        // list position 0.
        lightD.text = "1";
        vehicleD.text = "1";
        lightIndex = 1;
        vehicleIndex = 1;
        vehicleIndex_Max = 1;
        lightIndex_Max = 1;
        putControls();
    }

    /// <summary>
    /// Copies the key names held by buton into the on-screen legend, one title per control.
    /// </summary>
    public void putControls()
    {
        VehicleOneTitle.GetComponent<Text>().text = buton.SlotOneKey;
        VehicleTwoTitle.GetComponent<Text>().text = buton.SlotTwoKey;
        LightOneTitle.GetComponent<Text>().text = buton.SlotThreeKey;
        LightTwoTitle.GetComponent<Text>().text = buton.SlotFourKey;
        ActiveTitle.GetComponent<Text>().text = buton.SlotFiveKey;
        ColorTitle.GetComponent<Text>().text = buton.SlotSixKey;
        VehicleTypeTitle.GetComponent<Text>().text = buton.SlotSevenKey;
        LightTypeTitle.GetComponent<Text>().text = buton.SlotEightKey;
        LineTitle.GetComponent<Text>().text = buton.SlotNineKey;
        CountTitle.GetComponent<Text>().text = buton.SlotElevenKey;
        DeleteTitle.GetComponent<Text>().text = buton.SlotTenKey;
    }

    /// <summary>
    /// Tests the live mouse position against the frame rectangle, x 47 to 1871 and y 177 to 1041,
    /// both inclusive. The same bounds recur in the mouse-down clamp, the resize border checks and
    /// moveInFrame, so changing the frame means changing all of them.
    /// </summary>
    public Boolean FramePos() 
    {
        if(Input.mousePosition.x >= 47 && Input.mousePosition.x <= 1871 && Input.mousePosition.y >= 177 && Input.mousePosition.y <= 1041) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same bounds, applied to the unclamped press position. A box is therefore stored on release
    /// only if the drag began inside the frame, even when the release lands outside it.
    /// </summary>
    public Boolean startPosCheck()
    {
        if (originalStart.x >= 47f && originalStart.x <= 1871f && originalStart.y >= 177f && originalStart.y <= 1041f)
        {
            return true;
        }
        return false;
    }


    /*
     * PUT light to list for current Lights
     * light l = object of light
     * Vector2 center = position of light in window
     * */
    public void putLight(light l, Vector2 center)
    {
        // Stores l at position lightIndex - 1 in one of three ways. It appends when lightIndex is
        // the next free number, overwrites when that slot exists, or pads with emptyL and
        // emptyposL up to it. lightIndex_Max grows by one per appended entry. For example, with no
        // lights and lightIndex 3, slots 0 and 1 get emptyL, slot 2 gets l, and lightIndex_Max
        // rises by 3.
        if (lightIndex == currentCounter.lights.Count + 1)
        {
            currentCounter.lights.Add(l);
            currentCounter.posLights.Add(center);
            lightIndex_Max++;
        }
        else if (currentCounter.lights.Count >= lightIndex)
        {
            // The loop writes only at i = lightIndex - 1, so this is a direct overwrite of that
            // slot, and lights and posLights stay parallel.
            for (int i = 0; i < lightIndex; i++)
            {
                if (i + 1 == lightIndex)
                {
                    currentCounter.lights[i] = l;
                    currentCounter.posLights[i] = center;
                }
            }
        }
        else if (lightIndex > currentCounter.lights.Count + 1)
        {
            for (int i = currentCounter.lights.Count; i < lightIndex; i++)
            {
                if (i + 1 == lightIndex)
                {
                    currentCounter.lights.Add(l);
                    currentCounter.posLights.Add(center);
                    lightIndex_Max++;
                }
                else
                {
                    currentCounter.lights.Add(emptyL);
                    currentCounter.posLights.Add(emptyposL);
                    lightIndex_Max++;
                }
            }
        }
        // Moves on to the next number while one remains below the maximum, so consecutive drags
        // number lights 1, 2, 3 and so on. On_LightChange then reloads the dropdowns if that slot
        // already holds a light.
        if (lightIndex < lightIndex_Max)
        {
            lightIndex++;
            lightD.text = lightIndex.ToString();
            On_LightChange();
        }
    }

    /// <summary>
    /// Uses the same placement as putLight, but keyed on l.index instead of lightIndex, because
    /// moveBoxs copies lights under their earlier numbers. Afterwards lightIndex_Max is reset to
    /// one past the list length, so the free number follows the actual list. lightIndex then steps
    /// forward by one when l.index is below that maximum.
    /// </summary>
    public void moveLight(light l, Vector2 center)
    {
        if (l.index == currentCounter.lights.Count + 1)
        {
            currentCounter.lights.Add(l);
            currentCounter.posLights.Add(center);
        }
        else if (currentCounter.lights.Count >= l.index)
        {
            for (int i = 0; i < l.index; i++)
            {
                if (i + 1 == l.index)
                {
                    currentCounter.lights[i] = l;
                    currentCounter.posLights[i] = center;
                }
            }
        }
        else if (l.index > currentCounter.lights.Count + 1)
        {
            for (int i = currentCounter.lights.Count; i < l.index; i++)
            {
                if (i + 1 == l.index)
                {
                    currentCounter.lights.Add(l);
                    currentCounter.posLights.Add(center);
                }
                else
                {
                    currentCounter.lights.Add(emptyL);
                    currentCounter.posLights.Add(emptyposL);
                }
            }
        }
        lightIndex_Max = currentCounter.lights.Count + 1;
        if (l.index < lightIndex_Max)
        {
            lightIndex++;
            lightD.text = lightIndex.ToString();
            On_LightChange();
        }
    }

    /*
     * PUT vehicle to list for current Vehicles
     * vehicle l = object of vehicle
     * Vector2 center = position of vehicle in window
     * */
    public void putVehicle(vehicle v, Vector2 center)
    {
        // Vehicle counterpart of putLight over vehicles and posVehicles. It pads with emptyV and
        // emptyposV, so both lists always grow together.
        if (vehicleIndex == currentCounter.vehicles.Count + 1)
        {
            currentCounter.vehicles.Add(v);
            currentCounter.posVehicles.Add(center);
            vehicleIndex_Max++;
        }
        else if (currentCounter.vehicles.Count >= vehicleIndex)
        {
            for (int i = 0; i < vehicleIndex; i++)
            {
                if (i + 1 == vehicleIndex)
                {
                    currentCounter.vehicles[i] = v;
                    currentCounter.posVehicles[i] = center;
                }
            }
        }
        else if (vehicleIndex > currentCounter.vehicles.Count + 1)
        {
            for (int i = currentCounter.vehicles.Count; i < vehicleIndex; i++)
            {
                if (i + 1 == vehicleIndex)
                {
                    currentCounter.vehicles.Add(v);
                    currentCounter.posVehicles.Add(center);
                    vehicleIndex_Max++;
                }
                else
                {
                    currentCounter.vehicles.Add(emptyV);
                    currentCounter.posVehicles.Add(emptyposV);
                    vehicleIndex_Max++;
                }
            }
        }
        // Stepping forward ends with On_VehicleChange, which keeps vehicle mode and only recolours
        // the two buttons.
        if (vehicleIndex < vehicleIndex_Max)
        {
            vehicleIndex++;
            vehicleD.text = vehicleIndex.ToString();
            On_VehicleChange();
        }
    }
    /// <summary>
    /// Vehicle counterpart of moveLight, keyed on v.index. moveBoxs calls it with v.index equal to
    /// vehicleIndex, and vehicleIndex_Max becomes the list length plus one.
    /// </summary>
    public void moveVehicle(vehicle v, Vector2 center)
    {
        if (v.index == currentCounter.vehicles.Count + 1)
        {
            currentCounter.vehicles.Add(v);
            currentCounter.posVehicles.Add(center);
        }
        else if (currentCounter.vehicles.Count >= v.index)
        {
            for (int i = 0; i < v.index; i++)
            {
                if (i + 1 == v.index)
                {
                    currentCounter.vehicles[i] = v;
                    currentCounter.posVehicles[i] = center;
                }
            }
        }
        else if (v.index > currentCounter.vehicles.Count + 1)
        {
            for (int i = currentCounter.vehicles.Count; i < v.index; i++)
            {
                if (i + 1 == v.index)
                {
                    currentCounter.vehicles.Add(v);
                    currentCounter.posVehicles.Add(center);
                }
                else
                {
                    currentCounter.vehicles.Add(emptyV);
                    currentCounter.posVehicles.Add(emptyposV);
                }
            }
        }
        vehicleIndex_Max = currentCounter.vehicles.Count + 1;
        if (v.index < vehicleIndex_Max)
        {
            vehicleIndex++;
            vehicleD.text = vehicleIndex.ToString();
            On_VehicleChange();
        }
    }
    /// <summary>
    /// Places the label according to the current mode. In vehicle mode the number sits 5 pixels
    /// outside the left edge when the box centre is at x ≥ 432, otherwise 5 pixels outside the
    /// right edge, level with the centre. In light mode it sits centred, 10 pixels above the top
    /// edge. For a box at (500, 300) sized (100, 40), a vehicle label goes to (445, 300) and a
    /// light label to (500, 330).
    /// </summary>
    public Vector2 putNumber(Vector2 boxPos, Vector2 boxSize)
    {
        Vector2 number = new Vector2();
        if (!lightTrue)
        {
            if(boxPos.x >= 432f)
            {
                number.x = boxPos.x - boxSize.x / 2f - 5f;
            }
            else
            {
                number.x = boxPos.x + boxSize.x / 2f + 5f;
            }
            number.y = boxPos.y;
        }
        else
        {
            number.x = boxPos.x;
            number.y = boxPos.y + boxSize.y / 2f + 10f;
        }
        return number;
    }
    /// <summary>
    /// Same placement as putNumber, but the caller states the kind through vehTrue. Redraws of a
    /// box whose kind differs from the current mode therefore still get the right label position.
    /// </summary>
    public Vector2 moveNumber(Vector2 boxPos, Vector2 boxSize, Boolean vehTrue)
    {
        Vector2 number = new Vector2();
        if (vehTrue)
        {
            if (boxPos.x >= 432f)
            {
                number.x = boxPos.x - boxSize.x / 2f - 5f;
            }
            else
            {
                number.x = boxPos.x + boxSize.x / 2f + 5f;
            }
            number.y = boxPos.y;
        }
        else
        {
            number.x = boxPos.x;
            number.y = boxPos.y + boxSize.y / 2f + 10f;
        }
        return number;
    }
    /// <summary>
    /// Handles input in a fixed order each frame: right-click anchor, Escape, left press, left
    /// release, left drag, key controls, scroll resize, then the workTrue reset. On the release
    /// frame GetMouseButton(0) is already false, so the stored box uses the dragCenter from the
    /// previous frame's drag.
    /// </summary>
    void Update()
    {
        // A right click inside the frame sets this vehicle's anchor for the current frame.
        // shiftPos is padded with the off-screen emptyShiftPos value up to vehicleIndex, like the box
        // lists, and the vehicle is then carried over from the previous frame.
        if (Input.GetMouseButtonUp(1))
        {
            if(FramePos() == true)
            {
                // The anchor is the raw mouse position; right clicks outside the frame are ignored
                // entirely.
                Vector2 mousePos = Input.mousePosition;
                if(vehicleIndex == currentCounter.shiftPos.Count + 1)
                {
                    currentCounter.shiftPos.Add(mousePos);

                    moveBoxs();
                }
                else if (vehicleIndex <= currentCounter.shiftPos.Count)
                {
                    // Writes only at i = vehicleIndex - 1, so this replaces an existing anchor and
                    // reruns moveBoxs with it.
                    for (int i = 0; i < vehicleIndex; i++)
                    {
                        if (i + 1 == vehicleIndex)
                        {
                            currentCounter.shiftPos[i] = mousePos;
                            moveBoxs();
                            break;
                        }
                    }
                }
                else if(vehicleIndex > currentCounter.shiftPos.Count + 1)
                {
                    // For example, with one anchor stored and vehicleIndex 4, slots 1 and 2 get
                    // emptyShiftPos and slot 3 gets the click before moveBoxs runs. moveBoxs needs
                    // shiftPos[vehicleIndex - 1] to exist, which is why it is called only after
                    // the store.
                    for (int i = currentCounter.shiftPos.Count; i <= vehicleIndex - 1; i++) {
                        if (i == vehicleIndex - 1)
                        {
                            currentCounter.shiftPos.Add(mousePos);
                            moveBoxs();
                            break;
                        }
                        else
                        {
                            currentCounter.shiftPos.Add(emptyShiftPos);
                        }
                    }
                }
            }
        }
        //EXIT - Save program
        if (Input.GetKey(KeyCode.Escape)) {
            // Read with GetKey, so this fires on every frame the key is held. SaveAndExit loads
            // scene 0 right after writing.
            SaveAndExit();
        }

        #region Left Mouse Click Down
        if (Input.GetMouseButtonDown(0))
        {
            // originalStart keeps the raw press for startPosCheck, while startPos may be moved
            // onto the frame edge below.
            startPos = Input.mousePosition;
            originalStart = startPos;
            //reset combobox
            if (lineD.transform.childCount == 3 && vehicleTypeD.transform.childCount == 3 && colorD.transform.childCount == 4 && lightTypeD.transform.childCount == 3)
            {
                workTrue = true;
            }
            if (FramePos() == false)
            {
                // Only one axis is clamped. When x is within 47 to 1871, y is pulled to 177 or
                // 1041; otherwise x is pulled to the nearer edge and y keeps its value. For
                // example, a press at (20, 100) becomes (47, 100).
                if (startPos.x <= 1871 && startPos.x >= 47)
                {
                    if (startPos.y < 177)
                    {
                        startPos.y = 177;
                    }
                    else if (startPos.y > 1041)
                    {
                        startPos.y = 1041;
                    }
                }
                else if (startPos.x < 47)
                {
                    startPos.x = 47;
                }
                else if (startPos.x > 1871)
                {
                    startPos.x = 1871;
                }
            }

                // Sets the sprite the drag template shows: boxs[5] for vehicles, or
                // boxs[colorDIndex] for lights. boxcolor is refreshed only here, so a light stored
                // on release uses the colour chosen at press time.
                if (!lightTrue)
                {
                    image.GetComponent<Image>().sprite = boxs[5];
                }
                else
                {
                    boxcolor = colorDIndex;
                    image.GetComponent<Image>().sprite = boxs[boxcolor];
                }
        
        }
        #endregion

        #region Left Mouse Click Up
        //Normal mode selection save (left mouse)
        if (Input.GetMouseButtonUp(0))
        {
            // The template is hidden on every release; any stored box is a separate clone.
            selectSquareImage.gameObject.SetActive(false);
            // Nothing is stored if the press began outside the frame, or if a dropdown change has
            // set workTrue to false.
            if (startPosCheck() == true && workTrue == true)
            {
                //LIGHT 
                if (lightTrue && !selection_boxs.transform.Find("L" + lightIndex) && selection_boxs.transform.Find("V" + vehicleIndex))
                {
                    // A light is drawn only when its number has no box and the box of the current
                    // vehicle exists, so each light needs a drawn owner vehicle. activeD.value 0
                    // selects the plain sprite, and any other value selects the alternative one.
                    if (activeD.value == 0)
                    {
                        image.GetComponent<Image>().sprite = boxs[boxcolor];
                    }
                    else
                    {
                        image.GetComponent<Image>().sprite = boxs_a[boxcolor];
                    }
                    RectTransform tempBoxs = Instantiate(selectSquareImage);
                    tempBoxs.SetParent(selection_boxs.transform);
                    tempBoxs.position = dragCenter;
                    tempBoxs.gameObject.SetActive(true);
                    tempBoxs.name = "L" + lightIndex.ToString();
                    #region NUMBERS
                    // The colour is set on textClone itself before cloning, so the template keeps
                    // the last colour used and the clone inherits it.
                    textClone.GetComponent<Text>().color = numbers[boxcolor];
                    Text tempText = Instantiate(textClone);
                    tempText.transform.SetParent(number_boxs.transform);
                    tempText.rectTransform.position = putNumber(dragCenter, selectSquareImage.sizeDelta);
                    tempText.text = (lightIndex).ToString();
                    tempText.gameObject.SetActive(true);
                    tempText.name = "LN" + lightIndex.ToString();
                    #endregion
                    // The dropdown indices become the stored strings, and the light records
                    // vehicleIndex as its owner. Resize, moveBoxs and the vehicle clear-out match
                    // lights to vehicles through that field.
                    light l = new light(lightIndex, frame, lightType[lightTypeDIndex], active[activeDIndex], color[colorDIndex], vehicleType[vehicleTypeDIndex], line[lineDIndex], dragCenter, vehicleIndex, selectSquareImage.sizeDelta, boxcolor);
                    putLight(l, dragCenter);
                }
                // VEHICLE
                else if (!lightTrue && !selection_boxs.transform.Find("V" + vehicleIndex)) {
                    // A vehicle is drawn only when no box with its number exists, so redrawing one
                    // requires deleting or moving it first.
                    image.GetComponent<Image>().sprite = boxs[5];
                    RectTransform tempBoxs = Instantiate(selectSquareImage);
                    tempBoxs.SetParent(selection_boxs.transform);
                    tempBoxs.position = dragCenter;
                    tempBoxs.gameObject.SetActive(true);
                    tempBoxs.name = "V" + vehicleIndex.ToString();

                    #region NUMBERS
                    textClone.GetComponent<Text>().color = numbers[5];
                    Text tempText = Instantiate(textClone);
                    tempText.transform.SetParent(number_boxs.transform);
                    tempText.rectTransform.position = putNumber(dragCenter, selectSquareImage.sizeDelta);
                    tempText.text = (vehicleIndex).ToString();
                    tempText.gameObject.SetActive(true);
                    tempText.name = "VN" + vehicleIndex.ToString();
                    #endregion
                    vehicle v = new vehicle(vehicleIndex, frame, dragCenter, selectSquareImage.sizeDelta);
                    putVehicle(v, dragCenter);
                    
                }
            }
        }
        #endregion

        #region GetMouseButton
        //De-selected mode movement along X and Y axisz
        if (Input.GetMouseButton(0) && FramePos() == true)
        {
            // The rectangle follows the mouse only inside the frame, and only while the box for
            // the current number does not exist yet. The centre is the midpoint of startPos and
            // the mouse, and the size is their absolute difference. Dragging from (100, 200) to
            // (300, 150) gives centre (200, 175) and size (200, 50).
            if (!lightTrue && !selection_boxs.transform.Find("V" + vehicleIndex)) { 

                //Frame for selection
                if (!selectSquareImage.gameObject.activeInHierarchy)
                {
                    selectSquareImage.gameObject.SetActive(true);
                }
                endPos = Input.mousePosition;
                if(startPos.x < endPos.x) {
                    dragCenter.x = startPos.x + (endPos.x - startPos.x)/2;
                } else {
                    dragCenter.x = endPos.x + (startPos.x - endPos.x) / 2;
                }                
                if (startPos.y < endPos.y) {
                    dragCenter.y = startPos.y + (endPos.y - startPos.y) / 2;
                } else {
                    dragCenter.y = endPos.y + (startPos.y - endPos.y) / 2;
                }
                float absX = Mathf.Abs(startPos.x - endPos.x);
                float absY = Mathf.Abs(startPos.y - endPos.y);
                selectSquareImage.position = dragCenter;
                selectSquareImage.sizeDelta = new Vector2(absX, absY);
            }
            else if (lightTrue == true && !selection_boxs.transform.Find("L" + lightIndex) && selection_boxs.transform.Find("V" + vehicleIndex))
            {

                //Frame for selection
                if (!selectSquareImage.gameObject.activeInHierarchy)
                {
                    selectSquareImage.gameObject.SetActive(true);
                }
                // Same geometry for lights, gated like the release code on a free light number and
                // an existing box for the current vehicle.
                endPos = Input.mousePosition;
                if (startPos.x < endPos.x)
                {
                    dragCenter.x = startPos.x + (endPos.x - startPos.x) / 2;
                }
                else
                {
                    dragCenter.x = endPos.x + (startPos.x - endPos.x) / 2;
                }
                if (startPos.y < endPos.y)
                {
                    dragCenter.y = startPos.y + (endPos.y - startPos.y) / 2;
                }
                else
                {
                    dragCenter.y = endPos.y + (startPos.y - endPos.y) / 2;
                }
                float absX = Mathf.Abs(startPos.x - endPos.x);
                float absY = Mathf.Abs(startPos.y - endPos.y);
                selectSquareImage.position = dragCenter;
                selectSquareImage.sizeDelta = new Vector2(absX, absY);
            }
        }
        #endregion

        #region Control
        // buton.keys is read by position. Keys 0 and 1 step the vehicle number forward and back, 2
        // and 3 do the same for the light number, and 4 to 8 cycle the active, colour, vehicle
        // type, light type and line dropdowns. Key 9 deletes and key 10 hides the boxes while
        // held. Each step also switches the mode, greys the button of the chosen kind (200) and
        // whitens the other.
        if (Input.GetKeyDown(buton.keys[1]))
        {
            lightTrue = false;
            lightDbutton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            vehicleDbutton.GetComponent<Image>().color = new Color32(200, 200, 200, 255);
            vehicleIndexD_Back();
        }
        if (Input.GetKeyDown(buton.keys[3]))
        {
            lightTrue = true;
            vehicleDbutton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            lightDbutton.GetComponent<Image>().color = new Color32(200, 200, 200, 255);
            lightIndexD_Back();
        }
        if (Input.GetKeyDown(buton.keys[0]))
        {
            lightTrue = false;
            lightDbutton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            vehicleDbutton.GetComponent<Image>().color = new Color32(200, 200, 200, 255);
            vehicleIndexD_Next();
        }
        if (Input.GetKeyDown(buton.keys[2]))
        {
            lightTrue = true;
            vehicleDbutton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            lightDbutton.GetComponent<Image>().color = new Color32(200, 200, 200, 255);
            lightIndexD_Next();
        }
        if (Input.GetKeyDown(buton.keys[4]))
        {
            activeDIndex_Next();
        }
        if (Input.GetKeyDown(buton.keys[5]))
        {
            colorDIndex_Next();
        }
        if (Input.GetKeyDown(buton.keys[6]))
        {
            vehicleTypeDIndex_Next();
        }
        if (Input.GetKeyDown(buton.keys[7]))
        {
            lightTypeDIndex_Next();
        }
        if (Input.GetKeyDown(buton.keys[8]))
        {
            lineDIndex_Next();
        }

        //chang to delete (set empty)
        if (Input.GetKeyDown(buton.keys[9]))
        {
            // The clear only runs when a box with the number of the current kind exists, so
            // lightIndex - 1 or vehicleIndex - 1 is inside the list. The entry is replaced with a
            // placeholder rather than removed, which keeps later numbers in place.
            if (selection_boxs.transform.Find("L" + lightIndex) || selection_boxs.transform.Find("V" + vehicleIndex))
            {
                // Only the kind in the current mode is cleared. lightIndexD_Back or
                // vehicleIndexD_Back then steps to the number below, wrapping to the maximum from
                // 1. Lights owned by a cleared vehicle keep their entries and boxes.
                if(lightTrue == true && selection_boxs.transform.Find("L" + lightIndex)) {
                    currentCounter.lights[lightIndex - 1] = emptyL;
                    currentCounter.posLights[lightIndex - 1] = emptyposL;
                    Destroy(GameObject.Find("L" + lightIndex.ToString()));
                    Destroy(GameObject.Find("LN" + lightIndex.ToString()));
                    lightIndexD_Back();
                }
                else if(lightTrue == false && selection_boxs.transform.Find("V" + vehicleIndex)) {
                    currentCounter.vehicles[vehicleIndex - 1] = emptyV;
                    currentCounter.posVehicles[vehicleIndex - 1] = emptyposV;             
                    Destroy(GameObject.Find("V" + vehicleIndex.ToString()));
                    Destroy(GameObject.Find("VN" + vehicleIndex.ToString()));
                    vehicleIndexD_Back();
                }
            }

        }
        // GetKey hides both containers on every frame the key is down, and GetKeyUp shows them
        // again, so the boxes are hidden only while the key is held.
        if (Input.GetKey(buton.keys[10]))
        {
            selection_boxs.gameObject.SetActive(false);
            number_boxs.gameObject.SetActive(false);
        }
        if (Input.GetKeyUp(buton.keys[10]))
        {
            selection_boxs.gameObject.SetActive(true);
            number_boxs.gameObject.SetActive(true);
        }
        #endregion

        #region Resize
        //Active objects resize bigger if SHIFT pressed
        if (Input.mouseScrollDelta.y > 0)
        {
            // Scrolling up with Shift grows the selected box by 1 in each direction; without Shift
            // it steps the active dropdown once. Each resize rebuilds the box and its label from
            // scratch: the old objects are destroyed by name, and new clones are made from the
            // resized template.
            if (Input.mouseScrollDelta.y > 0)
            {
                if (Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift))
                {
                    // SIZE + vehicle
                    if (!lightTrue)
                    {
                        // vehicleIndex_Max is the free number, which has no entry to grow, so it
                        // is skipped; empty entries are skipped as well.
                        if (vehicleIndex != vehicleIndex_Max)
                        {
                            vehicle v = currentCounter.vehicles[vehicleIndex - 1];
                            if (!v.Equals(emptyV))
                            {
                                Destroy(GameObject.Find("V" + vehicleIndex.ToString()));
                                Destroy(GameObject.Find("VN" + vehicleIndex.ToString()));

                                // If growing by 1 would push an edge past the frame, the box moves
                                // 5 pixels inward and shrinks by 5 on that axis before the +1, so
                                // a box at the edge loses 4 pixels net per scroll. With centre x
                                // 60 and width 30, 60 - 15.5 = 44.5 is below 47, so the centre
                                // becomes 65 and the width 26.
                                if (v.pos.x - ((v.sizeXY.x + 1) / 2) < 47)
                                {
                                    v.pos.x = v.pos.x + 5;
                                    v.sizeXY.x = v.sizeXY.x - 5;
                                }
                                else if (v.pos.x + ((v.sizeXY.x + 1) / 2) > 1871)
                                {
                                    v.pos.x = v.pos.x - 5;
                                    v.sizeXY.x = v.sizeXY.x - 5;
                                }
                                if (v.pos.y - ((v.sizeXY.y + 1) / 2) < 177)
                                {
                                    v.pos.y = v.pos.y + 5;
                                    v.sizeXY.y = v.sizeXY.y - 5;
                                }
                                else if (v.pos.y + ((v.sizeXY.y + 1) / 2) > 1041)
                                {
                                    v.pos.y = v.pos.y - 5;
                                    v.sizeXY.y = v.sizeXY.y - 5;
                                }
                                currentCounter.posVehicles[vehicleIndex - 1] = v.pos;
                                v.sizeXY = new Vector2(v.sizeXY.x + 1, v.sizeXY.y + 1);
                                // The template size is set before Instantiate so the clone is
                                // created at the new size.
                                selectSquareImage.sizeDelta = v.sizeXY;
                                RectTransform tempBoxs = Instantiate(selectSquareImage);

                                tempBoxs.GetComponent<Image>().sprite = boxs[5];

                                tempBoxs.SetParent(selection_boxs.transform);
                                tempBoxs.position = v.pos;
                                tempBoxs.gameObject.SetActive(true);
                                tempBoxs.name = "V" + vehicleIndex.ToString();
                                #region NUMBERS
                                textClone.GetComponent<Text>().color = numbers[5];
                                Text tempText = Instantiate(textClone);
                                tempText.transform.SetParent(number_boxs.transform);
                                tempText.rectTransform.position = moveNumber(v.pos, selectSquareImage.sizeDelta, true);
                                tempText.text = (vehicleIndex).ToString();
                                tempText.gameObject.SetActive(true);
                                tempText.name = "VN" + vehicleIndex.ToString();
                                #endregion
                            }
                        }
                    }
                    // SIZE + light
                    if (lightTrue)
                    {
                        // A light grows only when its owner field matches the current
                        // vehicleIndex, so the matching vehicle must be selected too. The same
                        // border rule applies, and the sprite is boxs[l.colorID] whatever the
                        // stored active value.
                        if (lightIndex != lightIndex_Max)
                        {
                            light l = currentCounter.lights[(lightIndex - 1)];
                            if (!l.Equals(emptyL))
                            {
                                if (l.vehicleIndex == vehicleIndex)
                                {
                                    Destroy(GameObject.Find("L" + l.index.ToString()));
                                    Destroy(GameObject.Find("LN" + l.index.ToString()));

                                    if (l.pos.x - ((l.sizeXY.x + 1) / 2) < 47)
                                    {
                                        l.pos.x = l.pos.x + 5;
                                        l.sizeXY.x = l.sizeXY.x - 5;
                                    }
                                    else if (l.pos.x + ((l.sizeXY.x + 1) / 2) > 1871)
                                    {
                                        l.pos.x = l.pos.x - 5;
                                        l.sizeXY.x = l.sizeXY.x - 5;
                                    }
                                    if (l.pos.y - ((l.sizeXY.y + 1) / 2) < 177)
                                    {
                                        l.pos.y = l.pos.y + 5;
                                        l.sizeXY.y = l.sizeXY.y - 5;
                                    }
                                    else if (l.pos.y + ((l.sizeXY.y + 1) / 2) > 1041)
                                    {
                                        l.pos.y = l.pos.y - 5;
                                        l.sizeXY.y = l.sizeXY.y - 5;
                                    }


                                    currentCounter.posLights[lightIndex - 1] = l.pos;
                                    l.sizeXY = new Vector2(l.sizeXY.x + 1, l.sizeXY.y + 1);
                                    selectSquareImage.sizeDelta = l.sizeXY;
                                    RectTransform tempBoxs = Instantiate(selectSquareImage);
                                    tempBoxs.GetComponent<Image>().sprite = boxs[l.colorID];
                                    tempBoxs.SetParent(selection_boxs.transform);
                                    tempBoxs.position = l.pos;
                                    tempBoxs.gameObject.SetActive(true);
                                    tempBoxs.name = "L" + l.index.ToString();
                                    #region NUMBERS
                                    textClone.GetComponent<Text>().color = numbers[l.colorID];
                                    Text tempText = Instantiate(textClone);
                                    tempText.transform.SetParent(number_boxs.transform);
                                    tempText.rectTransform.position = moveNumber(l.pos, selectSquareImage.sizeDelta, false);
                                    tempText.text = l.index.ToString();
                                    tempText.gameObject.SetActive(true);
                                    tempText.name = "LN" + l.index.ToString();
                                    #endregion
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A plain scroll up moves activeD one step forward, wrapping from the last
                    // entry to 0.
                    activeDIndex_Next();
                }
            }
        }

        //Active objects resize smaller if SHIFT pressed
        if (Input.mouseScrollDelta.y < 0)
        {
            if (Input.mouseScrollDelta.y < 0)
            {
                // Shrinking stops once either side would drop below 5. It needs no border check
                // because the box only gets smaller around an unchanged position. Here the guard
                // is the list length, where growing used the _Max test.
                if (Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift))
                {
                    // SIZE - vehicle
                    if (!lightTrue && currentCounter.vehicles.Count >= vehicleIndex)
                    {
                        vehicle v = currentCounter.vehicles[(vehicleIndex - 1)];
                        if (!v.Equals(emptyV))
                        {
                            // v.index must equal vehicleIndex, so an entry stored under a
                            // different number is left alone.
                            if(v.index == vehicleIndex)
                            {
                                if(v.sizeXY.x - 1 >= 5)
                                {
                                    if (v.sizeXY.y - 1 >= 5)
                                    {
                                        Destroy(GameObject.Find("V" + v.index.ToString()));
                                        Destroy(GameObject.Find("VN" + v.index.ToString()));

                                        v.sizeXY = new Vector2(v.sizeXY.x - 1, v.sizeXY.y - 1);
                                        selectSquareImage.sizeDelta = v.sizeXY;
                                        RectTransform tempBoxs = Instantiate(selectSquareImage);

                                        tempBoxs.GetComponent<Image>().sprite = boxs[5];

                                        tempBoxs.SetParent(selection_boxs.transform);
                                        tempBoxs.position = v.pos;
                                        tempBoxs.gameObject.SetActive(true);
                                        tempBoxs.name = "V" + v.index.ToString();
                                        #region NUMBERS
                                        textClone.GetComponent<Text>().color = numbers[5];
                                        Text tempText = Instantiate(textClone);
                                        tempText.transform.SetParent(number_boxs.transform);
                                        tempText.rectTransform.position = moveNumber(v.pos, selectSquareImage.sizeDelta, true);
                                        tempText.text = (v.index).ToString();
                                        tempText.gameObject.SetActive(true);
                                        tempText.name = "VN" + v.index.ToString();
                                        #endregion
                                    }
                                }
                            }
                        }
                    }
                    // SIZE - light
                    if (lightTrue && currentCounter.lights.Count >= lightIndex)
                    {
                        // Lights shrink under the same owner match and minimum size as growing,
                        // keeping their colour sprite and position.
                        light l = currentCounter.lights[(lightIndex - 1)];
                        if (!l.Equals(emptyL)) {
                            if (l.vehicleIndex == vehicleIndex) {
                                if (l.sizeXY.x - 1 >= 5) {
                                    if (l.sizeXY.y - 1 >= 5) {
                                        Destroy(GameObject.Find("L" + l.index.ToString()));
                                        Destroy(GameObject.Find("LN" + l.index.ToString()));
                                        l.sizeXY = new Vector2(l.sizeXY.x - 1, l.sizeXY.y - 1);
                                        selectSquareImage.sizeDelta = l.sizeXY;
                                        RectTransform tempBoxs = Instantiate(selectSquareImage);
                                        tempBoxs.GetComponent<Image>().sprite = boxs[l.colorID];
                                        tempBoxs.SetParent(selection_boxs.transform);
                                        tempBoxs.position = l.pos;
                                        tempBoxs.gameObject.SetActive(true);
                                        tempBoxs.name = "L" + l.index.ToString();
                                        #region NUMBERS
                                        textClone.GetComponent<Text>().color = numbers[l.colorID];
                                        Text tempText = Instantiate(textClone);
                                        tempText.transform.SetParent(number_boxs.transform);
                                        tempText.rectTransform.position = moveNumber(l.pos, selectSquareImage.sizeDelta, false);
                                        tempText.text = l.index.ToString();
                                        tempText.gameObject.SetActive(true);
                                        tempText.name = "LN" + l.index.ToString();
                                        #endregion
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Two forward steps through the three active entries equal one step back. From
                    // activeOFF (1) the index goes to 2 and then wraps to 0, landing on activeON.
                    activeDIndex_Next();
                    activeDIndex_Next();
                }
            }
        }
        #endregion

        #region resetCombo
        // Runs again at the end of the frame, so storing is re-enabled as soon as every dropdown
        // has exactly the listed number of children. Unity adds a list object under a Dropdown
        // while it is open, so the test holds only when all of them are closed.
        if (lineD.transform.childCount == 3 && vehicleTypeD.transform.childCount == 3 && colorD.transform.childCount == 4 && lightTypeD.transform.childCount == 3)
        {
            workTrue = true;
        }
        #endregion


    }

    #region Frame sets
    //New frame add to list
    public void newCounter() 
    {
        // Creates an empty counter stamped with the current frame and appends it; callers such as
        // Start take the new entry from counters themselves.
        counter c = new counter(frame);
        counters.Add(c);
    }
    /// <summary>
    /// Clips a box, given by centre and size, to the frame rectangle in integer pixels. Each edge
    /// past the border is cut back to it, and the centre moves to the middle of what remains. For
    /// centre (60, 500) and size (40, 100), the left edge is 40 and the right edge 80, so the width
    /// becomes 33 and the centre x becomes (80 - 47) / 2 + 47 = 63 by integer division. If either
    /// side ends at 3 or less, it returns the pair (emptyposL, emptyposV), and callers test for
    /// that pair to skip the box.
    /// </summary>
    public System.Tuple<Vector2, Vector2> moveInFrame(Vector2 nowXY, Vector2 size) 
    {
        Vector2 newSize = size;
        int lX = (int)(nowXY.x - size.x / 2);
        int rX = (int)(nowXY.x + size.x / 2);
        int tY = (int)(nowXY.y + size.y / 2);
        int bY = (int)(nowXY.y - size.y / 2);
        //check left border(X)
        if (lX < 47)
        {
            nowXY.x = ((rX - 47) / 2) + 47;
            newSize.x = (rX - 47);
        }
        //check right border(X)
        if (rX > 1871)
        {
            nowXY.x = ((1871 - lX) / 2) + lX;
            newSize.x = (1871 - lX);
        }
        //check bottom border(Y)
        if (tY > 1041)
        {
            nowXY.y = ((1041 - bY) / 2) + bY;
            newSize.y = (1041 - bY);
        }
        //check top border(Y)
        if (bY < 177)
        {
            nowXY.y = ((tY - 177) / 2) + 177;
            newSize.y = (tY - 177);
        }
        if (newSize.x > 3 && newSize.y > 3)
        {
            return Tuple.Create(nowXY, newSize);
        }
        else
        {
            return Tuple.Create(emptyposL, emptyposV);
        }
    }
    #endregion

    #region ShiftBoxes

    /// <summary>
    /// Copies the current vehicle and its lights from the counter at loader.currentFrameCount - 2
    /// into the current counter, shifted by the difference between their two anchors in shiftPos.
    /// It does nothing on loader.firstFrame, or when that counter lacks an anchor or vehicle for
    /// this number, or when either one is empty. Boxes of this vehicle and its lights already in
    /// the current counter are cleared first. Each copied box is then clipped by moveInFrame and
    /// stored through moveVehicle or moveLight.
    /// </summary>
    public void moveBoxs()
    {
        int i = vehicleIndex - 1;
        int shiftX = 0;
        int shiftY = 0;
        if (loader.frame != loader.firstFrame) 
        {
            // The earlier counter must hold at least vehicleIndex vehicles and anchors, so index i
            // is valid in both lists.
            if(counters[(loader.currentFrameCount - 2)].vehicles.Count >= (vehicleIndex) && counters[(loader.currentFrameCount - 2)].shiftPos.Count >= vehicleIndex)
            {
                if (!counters[(loader.currentFrameCount - 2)].shiftPos[i].Equals(emptyShiftPos) && !counters[(loader.currentFrameCount - 2)].vehicles[i].Equals(emptyV))
                {
                    // Shift is the current anchor minus the previous anchor for the same vehicle.
                    // For example, a previous anchor of (500, 600) and a current one of (520, 590)
                    // give shiftX = 20 and shiftY = -10, and every box of that vehicle moves by that amount.
                    shiftX = (int)(currentCounter.shiftPos[i].x - counters[(loader.currentFrameCount - 2)].shiftPos[i].x);
                    shiftY = (int)(currentCounter.shiftPos[i].y - counters[(loader.currentFrameCount - 2)].shiftPos[i].y);
                    
                    // The earlier box centre is shifted by the same amount and then clipped using
                    // the earlier size.
                    Vector2 position = counters[(loader.currentFrameCount - 2)].posVehicles[i];
                    position.x = position.x + shiftX;
                    position.y = position.y + shiftY;

                    System.Tuple<Vector2, Vector2> moved = moveInFrame(position, new Vector2(counters[(loader.currentFrameCount - 2)].vehicles[(vehicleIndex - 1)].sizeXY.x, counters[(loader.currentFrameCount - 2)].vehicles[(vehicleIndex - 1)].sizeXY.y));
                    // The clipped size goes straight into the template, so the vehicle clone below
                    // takes it. A result equal to the (emptyposL, emptyposV) pair skips the whole
                    // copy.
                    selectSquareImage.sizeDelta = moved.Item2;
                    position = moved.Item1;

                    if (selectSquareImage.sizeDelta != emptyposV && position != emptyposL)
                    {

                        // Before redrawing, a vehicle already stored under this number is replaced
                        // by emptyV. Every light it owns is emptied and its objects destroyed, so
                        // repeated right clicks do not leave two objects with the same name.
                        if (currentCounter.vehicles.Count >= (i + 1) && !currentCounter.vehicles[i].Equals(emptyV))
                        {
                            currentCounter.vehicles[i] = emptyV;
                            currentCounter.posVehicles[i] = emptyposV;
                            Destroy(GameObject.Find("V" + (i + 1).ToString()));
                            Destroy(GameObject.Find("VN" + (i + 1).ToString()));
                            for (int a = currentCounter.lights.Count; a > 0; a--)
                            {
                                if (currentCounter.lights[(a - 1)].vehicleIndex == (i + 1))
                                {
                                    currentCounter.lights[(a - 1)] = emptyL;
                                    currentCounter.posLights[(a - 1)] = emptyposL;
                                    Destroy(GameObject.Find("L" + a.ToString()));
                                    Destroy(GameObject.Find("LN" + a.ToString()));
                                }
                            }
                        }
                        RectTransform tempBoxs = Instantiate(selectSquareImage);
                        //vehciles
                        tempBoxs.GetComponent<Image>().sprite = boxs[5];

                        tempBoxs.SetParent(selection_boxs.transform);
                        tempBoxs.position = position;
                        tempBoxs.gameObject.SetActive(true);
                        tempBoxs.name = "V" + vehicleIndex.ToString();
                        #region NUMBERS
                        textClone.GetComponent<Text>().color = numbers[5];
                        Text tempText = Instantiate(textClone);
                        tempText.transform.SetParent(number_boxs.transform);
                        tempText.rectTransform.position = moveNumber(position, selectSquareImage.sizeDelta, true);
                        tempText.text = (vehicleIndex).ToString();
                        tempText.gameObject.SetActive(true);
                        tempText.name = "VN" + vehicleIndex.ToString();
                        #endregion
                        vehicle v = new vehicle(vehicleIndex, frame, position, selectSquareImage.sizeDelta);
                        moveVehicle(v, position);
                        // Earlier lights are walked from last to first, and only those owned by
                        // this vehicle are copied. lightIndex is overwritten with each matching
                        // number a before storing, so its value after the loop comes from the
                        // lowest matching light plus any step forward made by moveLight.
                        for (int a = counters[(loader.currentFrameCount - 2)].lights.Count; a > 0; a--)
                        {
                            if (counters[(loader.currentFrameCount - 2)].lights[(a - 1)].vehicleIndex == (i + 1))
                            {
                                Vector2 lPos = counters[(loader.currentFrameCount - 2)].posLights[(a - 1)];
                                lPos.x = lPos.x + shiftX;
                                lPos.y = lPos.y + shiftY;

                                moved = moveInFrame(lPos, new Vector2(counters[(loader.currentFrameCount - 2)].lights[(a - 1)].sizeXY.x, counters[(loader.currentFrameCount - 2)].lights[(a - 1)].sizeXY.y));
                                selectSquareImage.sizeDelta = moved.Item2;
                                lPos = moved.Item1;

                                lightIndex = a;
                                if (selectSquareImage.sizeDelta != emptyposV && lPos != emptyposL)
                                {

                                    RectTransform lBox = Instantiate(selectSquareImage);
                                    // The sprite is chosen from the stored active string: exactly
                                    // "activeON" gives boxs, and anything else gives boxs_a. This
                                    // matches activeD.value 0 at the time the light was stored,
                                    // since "activeON" is the first active entry.
                                    if (counters[(loader.currentFrameCount - 2)].lights[(a - 1)].active.Equals("activeON"))
                                    {
                                        lBox.GetComponent<Image>().sprite = boxs[counters[(loader.currentFrameCount - 2)].lights[(a - 1)].colorID];
                                    }
                                    else
                                    {
                                        lBox.GetComponent<Image>().sprite = boxs_a[counters[(loader.currentFrameCount - 2)].lights[(a - 1)].colorID];
                                    }
                                    lBox.SetParent(selection_boxs.transform);
                                    lBox.position = lPos;
                                    lBox.gameObject.SetActive(true);
                                    lBox.name = "L" + a.ToString();
                                    #region NUMBERS
                                    textClone.GetComponent<Text>().color = numbers[counters[(loader.currentFrameCount - 2)].lights[(a - 1)].colorID];
                                    Text ltempText = Instantiate(textClone);
                                    ltempText.transform.SetParent(number_boxs.transform);
                                    ltempText.rectTransform.position = moveNumber(lPos, selectSquareImage.sizeDelta, false);
                                    ltempText.text = a.ToString();
                                    ltempText.gameObject.SetActive(true);
                                    ltempText.name = "LN" + a.ToString();
                                    #endregion
                                    // The copy keeps the earlier light's type, active, colour,
                                    // vehicle type, line and colorID. It takes the current frame,
                                    // the shifted and clipped position, and the clipped size.
                                    light movedLight = new light(a, frame, counters[(loader.currentFrameCount - 2)].lights[(a - 1)].type, counters[(loader.currentFrameCount - 2)].lights[(a - 1)].active, counters[(loader.currentFrameCount - 2)].lights[(a - 1)].color, counters[(loader.currentFrameCount - 2)].lights[(a - 1)].vehicleType, counters[(loader.currentFrameCount - 2)].lights[(a - 1)].line, lPos, (i + 1), selectSquareImage.sizeDelta, counters[(loader.currentFrameCount - 2)].lights[(a - 1)].colorID);
                                    moveLight(movedLight, lPos);
                                }
                                else
                                {
                                    moveLight(emptyL, emptyposL);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region Quit
    /// <summary>
    /// Finds the first name of the form nameS(n).txt in outputFolder, counting n up from 0, so
    /// existing exports are skipped rather than overwritten. It writes write.TextReturn() there and
    /// returns to scene 0. The loop ends only by writing, so a missing folder makes WriteAllText
    /// throw.
    /// </summary>
    public void SaveAndExit() 
    {
        int txtCount = 0;
        string fullPath;
        while (true) {
            fullPath = outputFolder + "/" + buton.nameS + "(" + txtCount + ")" + ".txt";
            if (!File.Exists(fullPath)) {
                System.IO.File.WriteAllText(fullPath, write.TextReturn());
                break;
            }
            txtCount++;
        }
        SceneManager.LoadScene(0);
    }
    #endregion

    #region DropdownsFuncs
    /// <summary>
    /// AddOptions appends to whatever options the first four dropdowns already hold, while colorD
    /// is cleared and rebuilt with one option per flags sprite, named by the color entry at the
    /// same position. flags must not have more entries than color (six), or color[i] throws; with
    /// fewer flags, the later colours are missing from the dropdown.
    /// </summary>
    public void DropdownLists() 
    {
        lineD.AddOptions(line);
        vehicleTypeD.AddOptions(vehicleType);
        lightTypeD.AddOptions(lightType);
        activeD.AddOptions(active);
        colorD.ClearOptions();

        List<Dropdown.OptionData> colorOptions = new List<Dropdown.OptionData>();
        int i = 0;
        foreach (UnityEngine.Sprite flag in flags) {
            Dropdown.OptionData option = new Dropdown.OptionData(color[i], flag);
            colorOptions.Add(option);
            i++;
        }
        colorD.AddOptions(colorOptions);

    }
    #endregion

    #region DropdownButtonChanger
    /// <summary>
    /// A click while already in light mode advances the light number; from vehicle mode the click
    /// only switches mode and keeps the current number.
    /// </summary>
    public void On_lightDButtonClick()
    {
        if (lightTrue)
        {
            lightIndexD_Next();
        }
        lightTrue = true;
        vehicleDbutton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        lightDbutton.GetComponent<Image>().color = new Color32(200, 200, 200, 255);
    }
    /// <summary>
    /// Vehicle counterpart: a click in vehicle mode advances the vehicle number, and a click from
    /// light mode only switches to vehicle mode.
    /// </summary>
    public void On_vehicleButtonClick()
    {
        if (!lightTrue)
        {
            vehicleIndexD_Next();
        }
        lightTrue = false;
        lightDbutton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        vehicleDbutton.GetComponent<Image>().color = new Color32(200, 200, 200, 255);
    }

    /// <summary>
    /// Only sets vehicle mode and recolours the buttons. Unlike On_LightChange it loads nothing
    /// into the dropdowns, since vehicles store no dropdown values.
    /// </summary>
    public void On_VehicleChange()
    {
        lightTrue = false;
        lightDbutton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        vehicleDbutton.GetComponent<Image>().color = new Color32(200, 200, 200, 255);

    }
    /// <summary>
    /// Switches to light mode. When the selected number holds a non-empty light, it moves all five
    /// dropdowns and their indices to that light's stored strings. The Count check comes first so
    /// that lightIndex - 1 is a valid position, and IndexOf returns -1 for a string not in the
    /// list.
    /// </summary>
    public void On_LightChange()
    {
        lightTrue = true;
        vehicleDbutton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        lightDbutton.GetComponent<Image>().color = new Color32(200, 200, 200, 255);
        if (currentCounter.lights.Count >= lightIndex && !currentCounter.lights[lightIndex - 1].Equals(emptyL))
        {
            light l = currentCounter.lights[lightIndex - 1];
            lineDIndex = line.IndexOf(l.line);
            lineD.value = lineDIndex;
            vehicleTypeDIndex = vehicleType.IndexOf(l.vehicleType);
            vehicleTypeD.value = vehicleTypeDIndex;
            lightTypeDIndex = lightType.IndexOf(l.type);
            lightTypeD.value = lightTypeDIndex;
            activeDIndex = active.IndexOf(l.active);
            activeD.value = activeDIndex;
            colorDIndex = color.IndexOf(l.color);
            colorD.value = colorDIndex;
        }
    }

    /// <summary>
    /// Writes the new colour string into the selected light, only in light mode and only for a
    /// non-empty entry; colorID and the drawn sprite keep their old values. Setting workTrue to
    /// false blocks storing on the next release until Update's reset check sets it back.
    /// </summary>
    public void On_ColorChange()
    {
        colorDIndex = colorD.value;
        if (currentCounter.lights.Count >= lightIndex && lightTrue && !currentCounter.lights[lightIndex - 1].Equals(emptyL))
        {
            currentCounter.lights[lightIndex - 1].color = color[colorDIndex];
        }
        workTrue = false;
    }
    /// <summary>
    /// Same pattern for the line string: update the selected light if there is one, then block
    /// storing until the reset.
    /// </summary>
    public void On_LineChange()
    {
        lineDIndex = lineD.value;
        if (currentCounter.lights.Count >= lightIndex && lightTrue && !currentCounter.lights[lightIndex - 1].Equals(emptyL))
        {
            currentCounter.lights[lightIndex - 1].line = line[lineDIndex];
        }
        workTrue = false;
    }
    /// <summary>
    /// Unlike the other handlers it leaves workTrue alone and redraws the box instead. The light's
    /// width and height each shrink by 1 on every call. The new clone takes boxs or boxs_a
    /// according to activeD.value, and moveNumber places the label for the reduced size.
    /// </summary>
    public void On_ActiveChange()
    {
        activeDIndex = activeD.value;
        if (currentCounter.lights.Count >= lightIndex && lightTrue && !currentCounter.lights[lightIndex - 1].Equals(emptyL))
        {
            currentCounter.lights[lightIndex - 1].active = active[activeDIndex];
            Vector2 size;
            size.x = currentCounter.lights[lightIndex - 1].sizeXY.x - 1;
            size.y = currentCounter.lights[lightIndex - 1].sizeXY.y - 1;
            //after shrink for active
            Destroy(GameObject.Find("L" + currentCounter.lights[lightIndex - 1].index.ToString()));
            Destroy(GameObject.Find("LN" + currentCounter.lights[lightIndex - 1].index.ToString()));

            currentCounter.lights[lightIndex - 1].sizeXY = size;
            selectSquareImage.sizeDelta = size;
            RectTransform tempBoxs = Instantiate(selectSquareImage);
            if (activeD.value == 0)
            {
                tempBoxs.GetComponent<Image>().sprite = boxs[currentCounter.lights[lightIndex - 1].colorID];
            }
            else
            {
                tempBoxs.GetComponent<Image>().sprite = boxs_a[currentCounter.lights[lightIndex - 1].colorID];
            }
            tempBoxs.SetParent(selection_boxs.transform);
            tempBoxs.position = currentCounter.lights[lightIndex - 1].pos;
            tempBoxs.gameObject.SetActive(true);
            tempBoxs.name = "L" + currentCounter.lights[lightIndex - 1].index.ToString();
            textClone.GetComponent<Text>().color = numbers[currentCounter.lights[lightIndex - 1].colorID];
            Text tempText = Instantiate(textClone);
            tempText.transform.SetParent(number_boxs.transform);
            tempText.rectTransform.position = moveNumber(currentCounter.lights[lightIndex - 1].pos, size, false);
            tempText.text = currentCounter.lights[lightIndex - 1].index.ToString();
            tempText.gameObject.SetActive(true);
            tempText.name = "LN" + currentCounter.lights[lightIndex - 1].index.ToString();
        }
    }
    /// <summary>
    /// Same pattern for the vehicle type string of the selected light.
    /// </summary>
    public void On_VehicleTypeChange()
    {
        vehicleTypeDIndex = vehicleTypeD.value;
        if (currentCounter.lights.Count >= lightIndex && lightTrue && !currentCounter.lights[lightIndex - 1].Equals(emptyL))
        {
            currentCounter.lights[lightIndex - 1].vehicleType = vehicleType[vehicleTypeDIndex];
        }
        workTrue = false;
    }
    /// <summary>
    /// Same pattern for the light type string of the selected light.
    /// </summary>
    public void On_LightTypeChange()
    {
        lightTypeDIndex = lightTypeD.value;
        if (currentCounter.lights.Count >= lightIndex && lightTrue && !currentCounter.lights[lightIndex - 1].Equals(emptyL))
        {
            currentCounter.lights[lightIndex - 1].type = lightType[lightTypeDIndex];
        }
        workTrue = false;
    }
    #endregion

    #region Controller
    /// <summary>
    /// Steps the vehicle number down, wrapping from 1 to vehicleIndex_Max, which may be the free
    /// number that has no box yet.
    /// </summary>
    public void vehicleIndexD_Back()
    {
        lightTrue = false;
        if (vehicleIndex > 1)
        {
            vehicleIndex--;
        }
        else
        {
            vehicleIndex = vehicleIndex_Max;
        }
        vehicleD.text = vehicleIndex.ToString();
        On_VehicleChange();
    }
    public void lightIndexD_Back()
    {
        lightTrue = true;
        if (lightIndex > 1)
        {
            lightIndex--;
        }
        else
        {
            lightIndex = lightIndex_Max;
        }
        lightD.text = lightIndex.ToString();
        On_LightChange();
    }
    /// <summary>
    /// Steps the vehicle number up, wrapping from vehicleIndex_Max back to 1; with a maximum of 3
    /// the sequence is 1, 2, 3, 1.
    /// </summary>
    public void vehicleIndexD_Next()
    {
        lightTrue = false;
        if (vehicleIndex < vehicleIndex_Max)
        {
            vehicleIndex++;
        }
        else
        {
            vehicleIndex = 1;
        }
        vehicleD.text = vehicleIndex.ToString();
        On_VehicleChange();
    }
    /// <summary>
    /// Light counterpart of vehicleIndexD_Next. On_LightChange afterwards reloads the dropdowns
    /// when the new number holds a light.
    /// </summary>
    public void lightIndexD_Next()
    {
        lightTrue = true;
        if (lightIndex < lightIndex_Max)
        {
            lightIndex++;
        }
        else
        {
            lightIndex = 1;
        }
        lightD.text = lightIndex.ToString();
        On_LightChange();
    }

    /// <summary>
    /// Cycles through line: the index rises while it is at most Count - 2 and otherwise wraps to 0,
    /// so with six entries 4 goes to 5 and 5 goes to 0. The other _Next methods below apply the
    /// same rule to their own lists.
    /// </summary>
    public void lineDIndex_Next()
    {
        if (lineDIndex <= line.Count - 2)
        {
            lineDIndex++;
        }
        else
        {
            lineDIndex =0;
        }
        lineD.value = lineDIndex;
    }
    public void vehicleTypeDIndex_Next()
    {
        if (vehicleTypeDIndex <= vehicleType.Count - 2)
        {
            vehicleTypeDIndex++;
        }
        else
        {
            vehicleTypeDIndex = 0;
        }
        vehicleTypeD.value = vehicleTypeDIndex;
    }
    public void lightTypeDIndex_Next()
    {
        if (lightTypeDIndex <= lightType.Count - 2)
        {
            lightTypeDIndex++;
        }
        else
        {
            lightTypeDIndex = 0;
        }
        lightTypeD.value = lightTypeDIndex;
    }
    /// <summary>
    /// Also driven by plain mouse scrolling: once per scroll up and twice per scroll down.
    /// </summary>
    public void activeDIndex_Next()
    {
        if (activeDIndex <= active.Count - 2)
        {
            activeDIndex++;
        }
        else
        {
            activeDIndex = 0;
        }
        activeD.value = activeDIndex;

    }
    public void colorDIndex_Next()
    {
        if (colorDIndex <= color.Count - 2)
        {
            
            colorDIndex++;
        }
        else
        {
            colorDIndex = 0;
        }
        colorD.value = colorDIndex;
    }
    #endregion

    #region DropDownLists
    //Drop down lists materials
    public brain() {
        // The lists are filled in the constructor, which runs before Start. Dropdown indices are
        // positions in these lists and stored lights keep the strings, so reordering entries
        // changes which index IndexOf finds when a light is reloaded.
        line = new List<string>();
        line.Add("unknown");
        line.Add("-2");
        line.Add("-1");
        line.Add("0");
        line.Add("1");
        line.Add("2");
        vehicleType = new List<string>();
        vehicleType.Add("policeCar");
        vehicleType.Add("policeVan");
        vehicleType.Add("fireTruck");
        vehicleType.Add("ambulanceVan");
        vehicleType.Add("ambulanceTruck");
        vehicleType.Add("motorcycle");
        vehicleType.Add("constructionWorkVehicle");
        vehicleType.Add("otherVehicle");
        vehicleType.Add("generalObject");
        lightType = new List<string>();
        lightType.Add("other");
        lightType.Add("singleLamps");
        lightType.Add("pairwiseLamps");
        lightType.Add("complexLamps");
        lightType.Add("signalDisks");
        lightType.Add("signalBoards");
        lightType.Add("nondescript");
        active = new List<string>();
        active.Add("activeON");
        active.Add("activeOFF");
        active.Add("inactive");
        // color and numbers share positions: numbers[k] colours the label of a light whose colorID
        // is k. Position 5 is also used for every vehicle label, matching boxs[5] for vehicle
        // boxes.
        color = new List<string>();
        color.Add("other");
        color.Add("red");
        color.Add("blue");
        color.Add("amber");
        color.Add("green");
        color.Add("white");
        numbers = new List<Color>();
        numbers.Add(new Color32(0, 0, 0, 255));
        numbers.Add(new Color32(255, 0, 0, 255));
        numbers.Add(new Color32(0, 27, 255, 255));
        numbers.Add(new Color32(242, 255, 0, 255));
        numbers.Add(new Color32(0, 255, 54, 255));
        numbers.Add(new Color32(255, 255, 255, 255));
        // counters starts empty; Start adds the first counter through newCounter.
        counters = new List<counter>();
    }
    #endregion

}
