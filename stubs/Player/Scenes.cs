// Stands in for the Unity player's scene files: builds the objects of scenes 0 to 4 in code, with
// the names, field values and button and dropdown handlers that the Inspector holds. Engine
// scenes are not written.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Build(int n)
    {
        // A build index other than 0 to 4 builds nothing, so once PlayerLoop.LoadScene has removed
        // the old objects the scene is left empty; Unity reports an invalid index and keeps the
        // current scene.
        switch (n)
        {
            case 0: Menu(); break;
            case 1: Setup(); break;
            case 2: Marking(); break;
            case 3: CheckSetup(); break;
            case 4: Checking(); break;
        }
    }

    private static void Menu()
    {
        var menu = Make<marking>("marking", 0, 0, 0, 0);
        Button("Mark", 960, 640, menu.LoadSceneOne);
        Button("Check", 960, 540, menu.check);
        Button("Quit", 960, 440, menu.QuitGame);
    }

    private static void Setup()
    {
        var setup = Make<buton>("buton", 0, 0, 0, 0);
        var main = Make<main>("main", 0, 0, 0, 0);
        var exit = Button("Exit", 1160, 100, null);
        exit.onClick.AddListener(exit.gameObject.AddComponent<Exit>().Quit);
        setup.INPUT = Field("Input", 960, 1000);
        setup.OUTPUT = Field("Output", 960, 950);
        setup.Input = setup.INPUT.textComponent.gameObject;
        setup.Output = setup.OUTPUT.textComponent.gameObject;
        setup.Name = Field("Name", 960, 900).textComponent.gameObject;
        string[] slots = { "SlotOne", "SlotTwo", "SlotThree", "SlotFour", "SlotFive", "SlotSix", "SlotSeven", "SlotEight", "SlotNine", "SlotTen", "SlotEleven" };
        for (int i = 0; i < slots.Length; i++)
        {
            InputField slot = Field(slots[i], 960, 840 - i * 50);
            typeof(buton).GetField(slots[i]).SetValue(setup, slot.textComponent.gameObject);
            typeof(buton).GetField(slots[i] + "Field").SetValue(setup, slot);
        }
        main.Apply = Button("Apply", 760, 100, setup.SaveAndContinue).gameObject;
    }

    private static void Marking()
    {
        var load = Make<loader>("loader", 0, 0, 0, 0);
        var marks = Make<brain>("brain", 0, 0, 0, 0);
        var output = Make<write>("write", 0, 0, 0, 0);
        var frame = FrameObjects();
        load.image = frame.image;
        marks.image = frame.selection;
        load.selection_boxs = marks.selection_boxs = frame.boxes;
        load.number_boxs = marks.number_boxs = frame.numbers;
        load.textClone = marks.textClone = frame.clone;
        load.boxs = marks.boxs = Sprites("box");
        load.boxs_a = marks.boxs_a = Sprites("boxA");
        load.brain = output.brain = marks;
        marks.write = output;
        marks.selectSquareImage = frame.selection.rectTransform;
        marks.flags = Sprites("flag");
        marks.lineD = Dropdown("Line", 150, 110, marks.On_LineChange, false);
        marks.vehicleTypeD = Dropdown("VehicleType", 330, 110, marks.On_VehicleTypeChange, false);
        marks.lightTypeD = Dropdown("LightType", 510, 110, marks.On_LightTypeChange, false);
        marks.activeD = Dropdown("Active", 690, 110, marks.On_ActiveChange, false);
        marks.colorD = Dropdown("Color", 870, 110, marks.On_ColorChange, true);
        marks.lightD = Make<Text>("LightNumber", 1100, 50, 60, 30);
        marks.vehicleD = Make<Text>("VehicleNumber", 1300, 50, 60, 30);
        marks.lightDbutton = Button("Light", 1100, 110, marks.On_lightDButtonClick);
        marks.vehicleDbutton = Button("Vehicle", 1300, 110, marks.On_vehicleButtonClick);
        string[] titles = { "VehicleOneTitle", "VehicleTwoTitle", "LightOneTitle", "LightTwoTitle", "ActiveTitle", "ColorTitle", "VehicleTypeTitle", "LightTypeTitle", "LineTitle", "CountTitle", "DeleteTitle" };
        for (int i = 0; i < titles.Length; i++)
        {
            typeof(brain).GetField(titles[i]).SetValue(marks, Make<Text>(titles[i], 100 + i * 160, 155, 150, 30));
        }
    }

    private static void CheckSetup()
    {
        var setup = Make<main3>("main3", 0, 0, 0, 0);
        setup.INPUTT = Field("Input", 960, 1000);
        setup.OUTPUTT = Field("Output", 960, 950);
        setup.Inputt = setup.INPUTT.textComponent.gameObject;
        setup.Outputt = setup.OUTPUTT.textComponent.gameObject;
        setup.Name = Field("Name", 960, 900).textComponent.gameObject;
        setup.Name1 = Field("Name1", 960, 850).textComponent.gameObject;
        Button("Apply", 760, 100, setup.next);
        Button("Exit", 1160, 100, setup.exit);
    }

    private static void Checking()
    {
        var check = Make<checking>("checking", 0, 0, 0, 0);
        var frame = FrameObjects();
        check.image = frame.image;
        check.selection_boxs = frame.boxes;
        check.number_boxs = frame.numbers;
        check.textClone = frame.clone;
        check.selectSquareImage = frame.selection.rectTransform;
        check.boxs = Sprites("box");
        check.boxs_a = Sprites("boxA");
        check.TextBar = Make<Text>("TextBar", 1600, 90, 500, 150);
        check.scrollB = Make<Scrollbar>("Scrollbar", 1860, 90, 20, 150);
    }

    /// <summary>
    /// The frame image over the scripts' bounds (x 47..1871, y 177..1041), the parents of the
    /// boxes and their numbers, the hidden number to clone and the selection box.
    /// </summary>
    private static (RawImage image, Image boxes, Text numbers, Text clone, Image selection) FrameObjects()
    {
        var image = Make<RawImage>("Frame", 959, 609, 1824, 864);
        var boxes = Make<Image>("Boxes", 959, 609, 1824, 864);
        var numbers = Make<Text>("Numbers", 959, 609, 1824, 864);
        var clone = Make<Text>("NumberClone", 0, 0, 40, 20);
        clone.gameObject.SetActive(false);
        return (image, boxes, numbers, clone, Make<Image>("Selection", 0, 0, 0, 0));
    }

    private static GameObject Make(string name, float x, float y, float width, float height, Transform parent = null)
    {
        var made = new GameObject(name);
        var rect = (RectTransform)made.transform;
        rect.position = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        rect.SetParent(parent);
        return made;
    }

    private static T Make<T>(string name, float x, float y, float width, float height) where T : Component, new()
    {
        return Make(name, x, y, width, height).AddComponent<T>();
    }

    private static Button Button(string name, float x, float y, Action onClick)
    {
        var button = Make<Button>(name, x, y, 160, 30);
        // The button gets an Image but no Text child, unlike Unity's default button, which has a
        // Text label.
        button.gameObject.AddComponent<Image>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    private static InputField Field(string name, float x, float y)
    {
        var field = Make<InputField>(name, x, y, 300, 30);
        // Only a Text child is made; Unity's default input field also has a Placeholder child.
        field.textComponent = Make("Text", x, y, 280, 30, field.transform).AddComponent<Text>();
        return field;
    }

    /// <summary>
    /// The children of Unity's default dropdown (Label, Arrow, Template), and a caption image
    /// where the options have icons: brain counts them to know that no list is open.
    /// </summary>
    private static Dropdown Dropdown(string name, float x, float y, Action changed, bool caption)
    {
        var dropdown = Make<Dropdown>(name, x, y, 160, 30);
        Make("Label", x, y, 120, 30, dropdown.transform).AddComponent<Text>();
        Make("Arrow", x + 65, y, 20, 20, dropdown.transform).AddComponent<Image>();
        // The Template is an empty, hidden object, unlike Unity's default, which holds a viewport,
        // content and item, so no list ever opens here; the Label is not linked as a caption, so
        // choosing an option leaves its text as it was.
        Make("Template", x, y - 90, 160, 150, dropdown.transform).SetActive(false);
        if (caption)
        {
            Make("Image", x - 65, y, 20, 20, dropdown.transform).AddComponent<Image>();
        }
        dropdown.onValueChanged.AddListener(value => changed());
        return dropdown;
    }

    /// <summary>Six blank placeholder sprites, one for each colour ID.</summary>
    private static Sprite[] Sprites(string prefix)
    {
        return Enumerable.Range(0, 6).Select(i => new Sprite { name = prefix + i }).ToArray();
    }
}
