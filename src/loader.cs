using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class loader : MonoBehaviour
{
	/// <summary>
	/// Frame numbers come from file names of the form name_frameN_RGB_Master_A_L1.png; any other
	/// file in the folder makes int.Parse throw.
	/// </summary>
	private void Start()
	{
		this.myDir = buton.input + "/" + buton.nameS;
		this.name = buton.nameS ;
        string[] files = Directory.GetFiles(this.myDir);
        loader.count = new DirectoryInfo(this.myDir).GetFiles().Length;
        this.firstFrameName = Directory.GetFiles(this.myDir)[0];
        // The listing has no set order, so the first and last listed files only seed the range
        // that the scan below widens to the lowest and highest frame.
        this.lastFrameName = Directory.GetFiles(this.myDir)[files.Length - 1];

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

            this.firstFrameName = Directory.GetFiles(this.myDir)[i];
            this.firstFrameName = this.firstFrameName.Replace(this.myDir, "");
            this.firstFrameName = this.firstFrameName.Replace(this.name, "");
            this.firstFrameName = this.firstFrameName.Replace(Path.DirectorySeparatorChar.ToString(), "");
            this.firstFrameName = this.firstFrameName.Replace("_frame", "");
            this.firstFrameName = this.firstFrameName.Replace("_RGB_Master_A_L1.png", "");
            if (int.Parse(this.firstFrameName) < loader.firstFrame)
            {
                loader.firstFrame = int.Parse(this.firstFrameName);
                loader.frame = loader.firstFrame;
            }
            if (int.Parse(this.firstFrameName) > loader.lastFrame)
            {
                loader.lastFrame = int.Parse(this.firstFrameName);
            }
        }


        // currentFrameCount is one-based and counts steps from the first frame;
        // counters[currentFrameCount - 1] is this frame's data.
        loader.currentFrameCount = 1;
        base.StartCoroutine(this.changeFrame(loader.frame));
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

    /// <summary>
    /// Number colours by colorID; index 5 is used for vehicles, so light colorID must stay within
    /// 0..4.
    /// </summary>
    public loader()
	{
		List<Color> list = new List<Color>();
        list.Add(new Color32(155, 155, 155, 255));
        list.Add(new Color32(255, 0, 0, 255));
        list.Add(new Color32(0, 27, 255, 255));
        list.Add(new Color32(242, 255, 0, 255));
        list.Add(new Color32(0, 255, 54, 255));
        list.Add(new Color32(255, 255, 255, 255));
        this.numbers = list;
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
		WWW www = new WWW(string.Concat(new object[]
		{
			"file:///",
            this.myDir,
            "/",
            this.name,
            "_frame",
			f,
			"_RGB_Master_A_L1.png"
		}));
		yield return www;
        UnityEngine.Object.Destroy(image.GetComponent<RawImage>().texture);
        image.GetComponent<RawImage>().texture = www.texture;
        www.Dispose();
		yield break;
	}

	/// <summary>
	/// Stops at lastFrame. The marks removed belong to the frame just left, which is index
	/// currentFrameCount - 2 after the increment.
	/// </summary>
	public void NextF()
	{
		if (loader.frame < loader.lastFrame)
		{
            loader.currentFrameCount += 1;
			loader.frame++;
			this.destroyObjects(loader.currentFrameCount - 2);
            base.StartCoroutine(this.changeFrame(loader.frame));
			this.checkC();
            brain.frame++;
        }
	}


	/// <summary>
	/// After the decrement currentFrameCount - 1 is the new frame, so currentFrameCount is the
	/// index of the frame just left.
	/// </summary>
	public void BackF()
	{
		if (loader.frame > loader.firstFrame)
        {
            loader.currentFrameCount -= 1;
            loader.frame--;
            this.destroyObjects(loader.currentFrameCount);
            base.StartCoroutine(this.changeFrame(loader.frame));
            this.loadPos();
            brain.frame--;
        }
    }


    /// <summary>
    /// Rebuilds the box and number objects for the current frame from its counter. Names L1..,
    /// LN1.., V1.., VN1.. are what destroyObjects finds later.
    /// </summary>
    public void loadPos()
    {
        global::brain.currentCounter = this.brain.counters[loader.currentFrameCount - 1];
        this.get_lightIndexMax();
        this.get_vehicleIndexMax();
        global::brain.vehicleIndex = 1;
        global::brain.lightIndex = 1;
        this.brain.vehicleD.text = "1";
        this.brain.lightD.text = "1";
        this.brain.On_VehicleChange();
        int i = this.brain.counters[loader.currentFrameCount - 1].lights.Count;
        while (i > 0)
        {
            // Slots equal to emptyposL are placeholders and get no box.
            if (!global::brain.currentCounter.posLights[i - 1].Equals(global::brain.emptyposL))
            {
                this.brain.selectSquareImage.sizeDelta = new Vector2(global::brain.currentCounter.lights[i - 1].sizeXY.x, global::brain.currentCounter.lights[i - 1].sizeXY.y);
                var obj = UnityEngine.Object.Instantiate<RectTransform>(this.brain.selectSquareImage);
                // The sprite set follows the light's own saved active value.
                if (global::brain.currentCounter.lights[i - 1].active.Equals("activeON"))
                { 
                    obj.GetComponent<Image>().sprite = this.boxs[global::brain.currentCounter.lights[i - 1].colorID];
                } else
                {
                    obj.GetComponent<Image>().sprite = this.boxs_a[global::brain.currentCounter.lights[i - 1].colorID];

                }
                obj.SetParent(selection_boxs.transform);
                obj.position = global::brain.currentCounter.posLights[i - 1];
                obj.gameObject.SetActive(true);
                obj.name = "L" + i.ToString();
                var obj2 = Text.Instantiate<Text>(this.textClone);
                obj2.GetComponent<Text>().color = this.numbers[global::brain.currentCounter.lights[i - 1].colorID];

                obj2.transform.SetParent(this.number_boxs.transform);
                obj2.rectTransform.position = this.moveNumber(global::brain.currentCounter.posLights[i - 1], this.brain.selectSquareImage.sizeDelta, false);
                obj2.text = i.ToString();
                obj2.gameObject.SetActive(true);
                obj2.name = "LN" + i.ToString();

            }
            i--;
        }
        int j = this.brain.counters[loader.currentFrameCount - 1].vehicles.Count;
        while (j > 0)
        {
            if (!global::brain.currentCounter.posVehicles[j - 1].Equals(global::brain.emptyposV))
            {
                this.brain.selectSquareImage.sizeDelta = new Vector2(global::brain.currentCounter.vehicles[j - 1].sizeXY.x, global::brain.currentCounter.vehicles[j - 1].sizeXY.y);
                var obj = UnityEngine.Object.Instantiate<RectTransform>(this.brain.selectSquareImage);
                obj.GetComponent<Image>().sprite = this.boxs[5];
                obj.SetParent(selection_boxs.transform);
                obj.position = global::brain.currentCounter.posVehicles[j - 1];
                obj.gameObject.SetActive(true);
                obj.name = "V" + j.ToString();
                var obj3 = Text.Instantiate<Text>(this.textClone);
                obj3.GetComponent<Text>().color = this.numbers[5];
                    
                   
                obj3.transform.SetParent(this.number_boxs.transform);
                obj3.rectTransform.position = this.moveNumber(global::brain.currentCounter.posVehicles[j - 1], this.brain.selectSquareImage.sizeDelta, true);
                obj3.text = j.ToString();

                obj3.gameObject.SetActive(true);
                obj3.name = "VN" + j.ToString();
            }
            j--;
        }
    }


    /// <summary>
    /// Moving forward onto a frame with no counter yet creates one; otherwise the saved marks are
    /// redrawn.
    /// </summary>
    public void checkC()
    {
        if (this.brain.counters.Count < loader.currentFrameCount)
        {
            this.brain.newC();
            global::brain.currentCounter=this.brain.counters[loader.currentFrameCount - 1];
            this.get_lightIndexMax();
            this.get_vehicleIndexMax();
            global::brain.vehicleIndex = 1;
            global::brain.lightIndex = 1;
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
        int lc = this.brain.counters[i].lights.Count;
        while (lc > 0)
        {
            UnityEngine.Object.Destroy(this.selection_boxs.transform.Find("L"+(lc))?.gameObject);
            UnityEngine.Object.Destroy(this.number_boxs.transform.Find("LN" + (lc))?.gameObject);
            lc--;
        }
        int vc = this.brain.counters[i].vehicles.Count;
        while (vc > 0)
        {
            UnityEngine.Object.Destroy(this.selection_boxs.transform.Find("V" + (vc))?.gameObject);
            UnityEngine.Object.Destroy(this.number_boxs.transform.Find("VN" + (vc))?.gameObject);
            vc--;
        }
    }
    /// <summary>
    /// Vehicle numbers go 5 pixels left or right of the box, switching side at x 432; light numbers
    /// go 10 pixels above the box top.
    /// </summary>
    public Vector2 moveNumber( Vector2 id, Vector2 idSize, bool vehTrue)
    {
        Vector2 pos = new Vector2();
        if (vehTrue)
        {
            if (id.x >= 432)
            {
                 pos.x = id.x - (idSize.x / 2) - 5;
             
            }
            else
            {
                pos.x = id.x + (idSize.x / 2) + 5;
            }
            pos.y = id.y;
        }
        else
        {
            pos.x = id.x;
            pos.y = id.y + (idSize.y / 2) + 10;
        }
        return pos;
        }

    /// <summary>
    /// The last non-empty slot at position i gives a max of i + 1; if all slots are empty the max
    /// is the list count, and an empty list leaves the old value.
    /// </summary>
    public void get_vehicleIndexMax()
    {
        List<vehicle> vehicles = new List<vehicle>(this.brain.counters[loader.currentFrameCount - 1].vehicles);
        int i = this.brain.counters[loader.currentFrameCount - 1].vehicles.Count;
        while (i > 0)
        {
            if (!vehicles[i - 1].Equals(this.brain.emptyV))
            {
                global::brain.vehicleIndex_Max = i+1;
                return;
            }
            else
            {
                global::brain.vehicleIndex_Max = this.brain.counters[loader.currentFrameCount - 1].vehicles.Count;
            }
            i--;
        }
    }
    /// <summary>
    /// Same rule as get_vehicleIndexMax for lights.
    /// </summary>
    public void get_lightIndexMax()
    {
        List<light> lights = new List<light>(this.brain.counters[loader.currentFrameCount - 1].lights);
        int i = this.brain.counters[loader.currentFrameCount - 1].lights.Count;
        while (i > 0)
        {
            if (!lights[i - 1].Equals(this.brain.emptyL))
            {
                global::brain.lightIndex_Max = i + 1;
                return;
               
            }
            else
            {
                global::brain.lightIndex_Max = this.brain.counters[loader.currentFrameCount - 1].lights.Count;
            }
            i--;
        }
    }

}
