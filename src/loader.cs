/*
 * Steps through the frame images of one folder and redraws the saved boxes of each frame. Start
 * finds the lowest and highest frame number among the files and loads the lowest frame's image.
 * The arrow keys call NextF and BackF, which move loader.frame and loader.currentFrameCount
 * together, clear the boxes of the frame being left and load the new image. They then either start
 * a new brain counter or redraw the stored one through loadPos.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class loader : MonoBehaviour
{
	private void Start()
	{
		this.myDir = buton.input + "/" + buton.nameS;
		this.name = buton.nameS ;
        // The folder must hold at least one file, and every file name must reduce to a number.
        // files[0] throws on an empty listing, and int.Parse throws on any name that does not
        // reduce to one.
        string[] files = Directory.GetFiles(this.myDir);
        loader.count = files.Length;
        this.firstFrameName = files[0];
        // The listing has no set order, so the first and last listed files only seed the range
        // that the scan below widens to the lowest and highest frame.
        this.lastFrameName = files[files.Length - 1];

        // Example: name_frame120_RGB_Master_A_L1.png inside the folder reduces to 120 once the
        // folder, the prefix, the separator, _frame and the suffix are removed. The folder goes
        // first because its path ends with the prefix.
        this.firstFrameName = this.firstFrameName.Replace(this.myDir, "");
        this.firstFrameName = this.firstFrameName.Replace(this.name, "");
        this.firstFrameName = this.firstFrameName.Replace(Path.DirectorySeparatorChar.ToString(), "");
        this.firstFrameName = this.firstFrameName.Replace("_frame", "");
        this.firstFrameName = this.firstFrameName.Replace("_RGB_Master_A_L1.png", "");

        this.lastFrameName = this.lastFrameName.Replace(this.myDir, "");
        this.lastFrameName = this.lastFrameName.Replace(this.name, "");
        this.lastFrameName = this.lastFrameName.Replace(Path.DirectorySeparatorChar.ToString(), "");
        this.lastFrameName = this.lastFrameName.Replace("_frame", "");
        this.lastFrameName = this.lastFrameName.Replace("_RGB_Master_A_L1.png", "");

        loader.firstFrame = int.Parse(this.firstFrameName);
        loader.lastFrame = int.Parse(this.lastFrameName);
        loader.frame = loader.firstFrame;
    

        // The first listed file may not be the lowest frame, nor the last the highest, so every
        // file is scanned for the minimum and the maximum.
        for (int i = 0; loader.count > i; i++)
        {

            this.firstFrameName = files[i];
            this.firstFrameName = this.firstFrameName.Replace(this.myDir, "");
            this.firstFrameName = this.firstFrameName.Replace(this.name, "");
            this.firstFrameName = this.firstFrameName.Replace(Path.DirectorySeparatorChar.ToString(), "");
            this.firstFrameName = this.firstFrameName.Replace("_frame", "");
            this.firstFrameName = this.firstFrameName.Replace("_RGB_Master_A_L1.png", "");
            if (int.Parse(this.firstFrameName) < loader.firstFrame)
            {
                loader.firstFrame = int.Parse(this.firstFrameName);
                // frame follows firstFrame, so viewing starts at the lowest frame found.
                loader.frame = loader.firstFrame;
            }
            if (int.Parse(this.firstFrameName) > loader.lastFrame)
            {
                loader.lastFrame = int.Parse(this.firstFrameName);
            }
        }


        // currentFrameCount is the one-based position of loader.frame counted from firstFrame, so
        // counters[currentFrameCount - 1] is the current frame's counter. NextF and BackF keep
        // currentFrameCount = frame - firstFrame + 1; for example, frame 125 with a first frame of
        // 120 is position 6.
        loader.currentFrameCount = 1;
        StartCoroutine(this.changeFrame(loader.frame));
    }

    public UnityEngine.UI.RawImage image;
    public string myDir;
    public static int count;
    public string firstFrameName;
    public string lastFrameName;
    public static int firstFrame;

    public string name;
    public static int frame;
    public static int lastFrame;

    public brain brain;
    public static int currentFrameCount;


    public Image selection_boxs;
    public Sprite[] boxs; 
    public Sprite[] boxs_a; 
    public Text number_boxs;
    public Text textClone;
    private List<Color> numbers;

    public static bool vehTrue;

    public loader()
	{
		// These are label colours indexed by colorID. The sixth entry, index 5, is used for
		// vehicle labels, as boxs[5] is for vehicle boxes.
		numbers = new List<Color>();
        numbers.Add(new Color32(155, 155, 155, 255));
        numbers.Add(new Color32(255, 0, 0, 255));
        numbers.Add(new Color32(0, 27, 255, 255));
        numbers.Add(new Color32(242, 255, 0, 255));
        numbers.Add(new Color32(0, 255, 54, 255));
        numbers.Add(new Color32(255, 255, 255, 255));
	}


	private void Update()
	{
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            this.BackF();
        }
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
            this.NextF();
        }
	}


	/// <summary>
	/// Loads the frame image from disk and shows it once the load ends; a missing file leaves an
	/// empty texture. The texture shown before is destroyed and the load disposed.
	/// </summary>
	private IEnumerator changeFrame(int f)
	{
		WWW www = new WWW("file:///" + this.myDir + "/" + this.name + "_frame" + f + "_RGB_Master_A_L1.png");
		// Yielding the WWW suspends the coroutine until the load finishes, so the texture swap
		// happens later than the call.
		yield return www;
        UnityEngine.Object.Destroy(image.GetComponent<RawImage>().texture);
        image.GetComponent<RawImage>().texture = www.texture;
        www.Dispose();
	}

	/// <summary>
	/// Does nothing at lastFrame. The boxes of the frame being left are removed before checkCounter
	/// draws those of the new one.
	/// </summary>
	public void NextF()
	{
		if (loader.frame < loader.lastFrame)
		{
            loader.currentFrameCount += 1;
			loader.frame++;
			// After the increment, currentFrameCount - 2 is the zero-based index of the frame just
			// left; moving from position 3 to 4 clears the boxes of counters[2].
			this.destroyObjects(loader.currentFrameCount - 2);
            StartCoroutine(this.changeFrame(loader.frame));
			this.checkCounter();
            brain.frame++;
        }
	}


	/// <summary>
	/// Does nothing at firstFrame. It calls loadPos directly, so a counter must already exist at
	/// the new position.
	/// </summary>
	public void BackF()
	{
		if (loader.frame > loader.firstFrame)
        {
            loader.currentFrameCount -= 1;
            loader.frame--;
            // After the decrement, currentFrameCount itself is the zero-based index of the frame
            // just left; moving from position 4 to 3 clears counters[3].
            this.destroyObjects(loader.currentFrameCount);
            StartCoroutine(this.changeFrame(loader.frame));
            this.loadPos();
            brain.frame--;
        }
    }


    /// <summary>
    /// Makes the counter at the current position current and resets the selected vehicle and light
    /// to 1. It then draws a box and a number label for every stored light and vehicle whose saved
    /// position is not the empty marker.
    /// </summary>
    public void loadPos()
    {
        brain.currentCounter = this.brain.counters[loader.currentFrameCount - 1];
        this.get_lightIndexMax();
        this.get_vehicleIndexMax();
        brain.vehicleIndex = 1;
        brain.lightIndex = 1;
        this.brain.vehicleD.text = "1";
        this.brain.lightD.text = "1";
        this.brain.On_VehicleChange();
        // Walks the lights from last to first; posLights is read at the same index, so it must
        // hold at least lights.Count entries.
        int i = this.brain.counters[loader.currentFrameCount - 1].lights.Count;
        while (i > 0)
        {
            // Vector2.Equals compares by value, so a slot counts as empty only when its position
            // equals brain.emptyposL exactly.
            if (!brain.currentCounter.posLights[i - 1].Equals(brain.emptyposL))
            {
                // The template is resized before cloning, so the clone and the later moveNumber
                // call both use this light's size; the template keeps the last size drawn.
                this.brain.selectSquareImage.sizeDelta = new Vector2(brain.currentCounter.lights[i - 1].sizeXY.x, brain.currentCounter.lights[i - 1].sizeXY.y);
                var box = UnityEngine.Object.Instantiate<RectTransform>(this.brain.selectSquareImage);
                // The sprite set follows the light's own saved active value.
                if (brain.currentCounter.lights[i - 1].active.Equals("activeON"))
                { 
                    // colorID indexes boxs, boxs_a and numbers alike; numbers has six entries, so
                    // colorID must be 0 to 5 and within both sprite arrays.
                    box.GetComponent<Image>().sprite = this.boxs[brain.currentCounter.lights[i - 1].colorID];
                } else
                {
                    box.GetComponent<Image>().sprite = this.boxs_a[brain.currentCounter.lights[i - 1].colorID];

                }
                box.SetParent(selection_boxs.transform);
                box.position = brain.currentCounter.posLights[i - 1];
                box.gameObject.SetActive(true);
                // The one-based names L, LN, V and VN plus a number are what destroyObjects looks
                // up.
                box.name = "L" + i.ToString();
                var number = Text.Instantiate<Text>(this.textClone);
                number.GetComponent<Text>().color = this.numbers[brain.currentCounter.lights[i - 1].colorID];

                number.transform.SetParent(this.number_boxs.transform);
                number.rectTransform.position = this.moveNumber(brain.currentCounter.posLights[i - 1], this.brain.selectSquareImage.sizeDelta, false);
                number.text = i.ToString();
                number.gameObject.SetActive(true);
                number.name = "LN" + i.ToString();

            }
            i--;
        }
        int j = this.brain.counters[loader.currentFrameCount - 1].vehicles.Count;
        while (j > 0)
        {
            if (!brain.currentCounter.posVehicles[j - 1].Equals(brain.emptyposV))
            {
                this.brain.selectSquareImage.sizeDelta = new Vector2(brain.currentCounter.vehicles[j - 1].sizeXY.x, brain.currentCounter.vehicles[j - 1].sizeXY.y);
                var box = UnityEngine.Object.Instantiate<RectTransform>(this.brain.selectSquareImage);
                box.GetComponent<Image>().sprite = this.boxs[5];
                box.SetParent(selection_boxs.transform);
                box.position = brain.currentCounter.posVehicles[j - 1];
                box.gameObject.SetActive(true);
                box.name = "V" + j.ToString();
                var number = Text.Instantiate<Text>(this.textClone);
                number.GetComponent<Text>().color = this.numbers[5];
                    
                   
                number.transform.SetParent(this.number_boxs.transform);
                number.rectTransform.position = this.moveNumber(brain.currentCounter.posVehicles[j - 1], this.brain.selectSquareImage.sizeDelta, true);
                number.text = j.ToString();

                number.gameObject.SetActive(true);
                number.name = "VN" + j.ToString();
            }
            j--;
        }
    }


    /// <summary>
    /// When there are fewer counters than currentFrameCount, this position has no counter yet and
    /// one is made; otherwise the stored boxes are redrawn through loadPos.
    /// </summary>
    public void checkCounter()
    {
        if (this.brain.counters.Count < loader.currentFrameCount)
        {
            this.brain.newCounter();
            // The new counter must sit at currentFrameCount - 1 once newCounter returns. The
            // resets match loadPos, but no boxes are drawn on this path.
            brain.currentCounter=this.brain.counters[loader.currentFrameCount - 1];
            this.get_lightIndexMax();
            this.get_vehicleIndexMax();
            brain.vehicleIndex = 1;
            brain.lightIndex = 1;
            this.brain.vehicleD.text = "1";
            this.brain.lightD.text = "1";
            this.brain.On_VehicleChange();
        }
        else
        {
            this.loadPos();
        }
    }
    /// <summary>
    /// Finds objects by name under their parents, shown or hidden, so only the first object with
    /// each name is removed; i is a zero-based counter index.
    /// </summary>
    public void destroyObjects(int i)
    {
        // The counts come from counters[i], so only names up to that counter's list sizes are
        // looked up.
        int lightCount = this.brain.counters[i].lights.Count;
        while (lightCount > 0)
        {
            UnityEngine.Object.Destroy(this.selection_boxs.transform.Find("L"+(lightCount))?.gameObject);
            UnityEngine.Object.Destroy(this.number_boxs.transform.Find("LN" + (lightCount))?.gameObject);
            lightCount--;
        }
        int vehicleCount = this.brain.counters[i].vehicles.Count;
        while (vehicleCount > 0)
        {
            UnityEngine.Object.Destroy(this.selection_boxs.transform.Find("V" + (vehicleCount))?.gameObject);
            UnityEngine.Object.Destroy(this.number_boxs.transform.Find("VN" + (vehicleCount))?.gameObject);
            vehicleCount--;
        }
    }
    /// <summary>
    /// The vehTrue parameter, not the static field, picks the layout. A vehicle centred at x 432 or
    /// more gets its label 5 left of its left edge, otherwise 5 right of its right edge: x 600 with
    /// width 100 gives 545, and x 200 gives 255. A light at y 300 with height 20 gets y 320.
    /// </summary>
    public Vector2 moveNumber( Vector2 boxPos, Vector2 boxSize, bool vehTrue)
    {
        Vector2 pos = new Vector2();
        if (vehTrue)
        {
            if (boxPos.x >= 432)
            {
                 pos.x = boxPos.x - (boxSize.x / 2) - 5;
             
            }
            else
            {
                pos.x = boxPos.x + (boxSize.x / 2) + 5;
            }
            pos.y = boxPos.y;
        }
        else
        {
            pos.x = boxPos.x;
            pos.y = boxPos.y + (boxSize.y / 2) + 10;
        }
        return pos;
        }

    /// <summary>
    /// Scans from the end for the last vehicle that is not the brain.emptyV object. It is compared
    /// by reference, since vehicle has no Equals override. vehicleIndex_Max is set one past that
    /// vehicle's one-based position. Example: [A, empty, empty] sets 3, then 3, then 2 on reaching
    /// A. All empty leaves Count, and an empty list leaves the value unchanged.
    /// </summary>
    public void get_vehicleIndexMax()
    {
        List<vehicle> vehicles = new List<vehicle>(this.brain.counters[loader.currentFrameCount - 1].vehicles);
        int i = this.brain.counters[loader.currentFrameCount - 1].vehicles.Count;
        while (i > 0)
        {
            if (!vehicles[i - 1].Equals(this.brain.emptyV))
            {
                brain.vehicleIndex_Max = i+1;
                return;
            }
            else
            {
                brain.vehicleIndex_Max = this.brain.counters[loader.currentFrameCount - 1].vehicles.Count;
            }
            i--;
        }
    }
    /// <summary>
    /// Does the same scan for lights against brain.emptyL and sets lightIndex_Max.
    /// </summary>
    public void get_lightIndexMax()
    {
        List<light> lights = new List<light>(this.brain.counters[loader.currentFrameCount - 1].lights);
        int i = this.brain.counters[loader.currentFrameCount - 1].lights.Count;
        while (i > 0)
        {
            if (!lights[i - 1].Equals(this.brain.emptyL))
            {
                brain.lightIndex_Max = i + 1;
                return;
               
            }
            else
            {
                brain.lightIndex_Max = this.brain.counters[loader.currentFrameCount - 1].lights.Count;
            }
            i--;
        }
    }

}
