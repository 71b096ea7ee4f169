/*
 * Drives the player end to end through Session, one fresh Session per test: each test types
 * clicks, keys, drags, scrolls and holds, then checks what `show` prints, which scene was loaded,
 * or the files written under the root and OUT folders. As these tests use them, scene 0 is the
 * menu, 1 the marking setup, 2 marking, 3 the checker setup and 4 the checker. Each Session resets
 * the scripts' static fields, so no test sees another's marks, but they must run one after
 * another.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job, run through the player's scenes and commands.</summary>
public class JobTests
{
    /// <summary>
    /// The export line expected for V1 from MarkVehicleAndLight, centred at 200,400 and 200x200:
    /// its corners are x minus half width minus 47 (100-47=53, 300-47=253) and 1041 minus y plus or
    /// minus half height (1041-500=541, 1041-300=741), the same mapping the light lines follow.
    /// </summary>
    private const string VehicleLine = "1,RggbLogarithmicMasterWindowA,1,parentObject,0,,,,yam,53,541,253,541,253,741,53,741,other,";

    [Fact]
    public void MenuOpensSetupAndCheckSetupAndQuits()
    {
        // Each menu button is tried on a new Session, so the menu is the starting scene every
        // time.
        Assert.Equal(1, new Session().Scene("click Mark"));
        Assert.Equal(3, new Session().Scene("click Check"));
        new Session().Do("click Quit");
        Assert.True(PlayerLoop.quit);
        new Session().Do("key Escape");
        Assert.True(PlayerLoop.quit);
    }

    [Fact]
    public void SetupSavesInfoAndOpensMarkingWithItsKeys()
    {
        var s = new Session();
        s.Do("click Mark");
        // Slot eleven starts bound to D before anything is typed.
        Assert.Contains("text \"D\"", s.Shown("SlotEleven"));
        s.Do("type Input " + s.In, "type Output " + s.Out, "type Name run1", "type SlotEleven K", "type SlotSix j", "type SlotNine RightShift");
        Assert.Equal(2, s.Scene("key Return"));
        // info.txt holds the two folders and then the eleven slot keys in slot order; the run name
        // is not written, and slots six and eleven carry the typed j and K while the others keep
        // their defaults.
        Assert.Equal(new[] { s.In, s.Out, "F", "R", "G", "T", "H", "j", "V", "B", "RightShift", "M", "K" }, File.ReadAllLines(Path.Combine(s.Root, "info.txt")));
        Assert.Contains("text \"K\"", s.Shown("CountTitle"));
        // Pressing J changes the colour, so the lowercase j bound to slot six answers to the J
        // key.
        s.Do("key J");
        Assert.Contains("value 1", s.Shown("Color"));
        s.Do("key Escape", "click Mark");
        // Reopening the setup refills the fields from the saved info.txt.
        Assert.Contains("text \"" + s.In + "\"", s.Shown("Input"));
        Assert.Contains("text \"K\"", s.Shown("SlotEleven"));
    }

    [Fact]
    public void SetupStaysAndSavesNothingOnAMissingFolderAnEmptyFieldOrARepeatedKey()
    {
        var s = new Session();
        s.Do("click Mark", "type Input " + s.In, "type Output " + s.Out);
        // run2 has no folder under IN, so Apply stays in the setup.
        Assert.Equal(-1, s.Scene("type Name run2", "click Apply"));
        Assert.Equal(-1, s.Scene("type Name run1", "type SlotFive", "click Apply"));
        // F is already bound to slot one, so a repeated key is refused.
        Assert.Equal(-1, s.Scene("type SlotFive F", "key Return"));
        // Lowercase f is refused as well, so repeats are compared without regard to case.
        Assert.Equal(-1, s.Scene("type SlotFive f", "key Return"));
        Assert.False(File.Exists(Path.Combine(s.Root, "info.txt")));
        Assert.Equal(0, s.Scene("click Exit"));
    }

    [Fact]
    public void ASecondSetupInTheSameRunTakesItsOwnKeys()
    {
        var s = new Session();
        s.Setup();
        // The first Escape has written run1(0); the second marking, with K now on slot eleven,
        // hides its boxes only while K is held.
        s.Do("key J", "key H", "key Escape", "click Mark", "type Name run1", "type SlotEleven K", "click Apply", "hold K");
        Assert.Null(s.Shown("Boxes"));
        s.Do("release K");
        Assert.NotNull(s.Shown("Boxes"));
        s.MarkVehicleAndLight();
        s.Do("key Escape");
        // This Escape goes to run1(1), the first free export name.
        Assert.Contains(",activeON,other,", s.Export(1)[18]);
    }

    [Fact]
    public void MarkingOpensOnTheLowestFrameWithTheBoundKeysAndNumberOne()
    {
        var s = new Session();
        s.Setup();
        // Marking opens on frame 1, the lowest number in the folder.
        Assert.Contains("texture run1_frame1_RGB_Master_A_L1.png", s.Shown("Frame"));
        Assert.Contains("text \"F\"", s.Shown("VehicleOneTitle"));
        Assert.Contains("text \"M\"", s.Shown("DeleteTitle"));
        Assert.Contains("text \"1\"", s.Shown("LightNumber"));
        Assert.Contains("text \"1\"", s.Shown("VehicleNumber"));
    }

    [Fact]
    public void DrawingMakesANumberedVehicleAndATaggedLightOnIt()
    {
        var s = new Session();
        s.Setup();
        // The first drag draws no vehicle; only the second one makes V1.
        s.Do("click Vehicle", "drag 20 300 200 400");
        Assert.Null(s.Shown("V1"));
        s.Do("drag 100 300 300 500");
        // The box is centred between the drag corners, (100+300)/2 and (300+500)/2, with the
        // drag's size, and the next vehicle number moves to 2.
        Assert.Equal("V1 at 200,400 size 200x200 sprite box5", s.Shown("V1"));
        Assert.Equal("VN1 at 305,400 size 40x20 text \"1\"", s.Shown("VN1"));
        Assert.Contains("text \"2\"", s.Shown("VehicleNumber"));
        s.Do("key R", "key G", "key H", "drag 150 450 170 470");
        // The light drawn after R, G and H is centred at 160,460 and 20x20, with its number label
        // 20 below at 160,480.
        Assert.Equal("L1 at 160,460 size 20x20 sprite boxA0", s.Shown("L1"));
        Assert.Equal("LN1 at 160,480 size 40x20 text \"1\"", s.Shown("LN1"));
        Assert.Contains("text \"2\"", s.Shown("LightNumber"));
        s.Do("key Escape");
        Assert.Equal("1,RggbLogarithmicMasterWindowA,1,other,1,policeCar,activeOFF,other,yam,103,571,123,571,123,591,103,591,other,unknown", s.Export(0)[18]);
    }

    [Fact]
    public void TagChangesGoIntoTheSelectedLightAndComeBackWhenItIsSelected()
    {
        var s = new Session();
        s.Setup();
        s.MarkVehicleAndLight();
        s.Do("key T", "key H", "key J", "pick Line 2", "key V", "key B", "key G", "key J");
        // The picked and toggled tags now show colour 2 on the selected light.
        Assert.Contains("value 2", s.Shown("Color"));
        s.Do("click Light");
        Assert.Contains("text \"1\"", s.Shown("LightNumber"));
        // Selecting L1 again brings back its own colour 1 and number rather than the values just
        // set.
        Assert.Contains("value 1", s.Shown("Color"));
        Assert.NotNull(s.Shown("LN1"));
        s.Do("key Escape");
        Assert.Equal("1,RggbLogarithmicMasterWindowA,1,singleLamps,1,policeVan,activeOFF,red,yam,104,572,122,572,122,590,104,590,other,-1", s.Export(0)[18]);
    }

    [Fact]
    public void DeleteClearsTheSelectedLightAndLeavesItsSlotOutOfTheExport()
    {
        var s = new Session();
        s.Setup();
        s.MarkVehicleAndLight();
        s.Do("drag 250 450 270 470");
        // Pressing the delete key while L2 is selected must not throw.
        Assert.DoesNotContain("Exception", s.Do("key M"));
        // After two T presses the delete key clears L1 and its label; L2 remains.
        s.Do("key T", "key T", "key M");
        Assert.Null(s.Shown("L1"));
        Assert.Null(s.Shown("LN1"));
        Assert.NotNull(s.Shown("L2"));
        // Keys that edit the selected light must not throw once that light is gone.
        Assert.DoesNotContain("Exception", s.Do("key G", "key H"));
        s.Do("key Escape");
        string[] export = s.Export(0);
        // Seventeen header lines, the vehicle line and one light line: the cleared slot writes
        // nothing, and the remaining light keeps number 2.
        Assert.Equal(19, export.Length);
        Assert.StartsWith("1,RggbLogarithmicMasterWindowA,2,", export[18]);
    }

    [Fact]
    public void HideKeyHidesTheMarksWhileHeld()
    {
        var s = new Session();
        s.Setup();
        s.MarkVehicleAndLight();
        // While D is held, neither the boxes nor their number labels are shown.
        s.Do("hold D");
        Assert.Null(s.Shown("V1"));
        Assert.Null(s.Shown("LN1"));
        s.Do("release D");
        Assert.NotNull(s.Shown("V1"));
        Assert.NotNull(s.Shown("LN1"));
    }

    [Fact]
    public void ShiftWheelResizesTheSelectedBoxInsideTheFrameAndTheWheelCyclesActive()
    {
        var s = new Session();
        s.Setup();
        s.Do("click Vehicle", "drag 100 300 300 500", "key R", "hold LeftShift", "scroll 1");
        // With left shift held each wheel step grows or shrinks the selected box by one pixel on
        // each side about its centre: 200 to 201 and, after two steps back, 199.
        Assert.StartsWith("V1 at 200,400 size 201x201", s.Shown("V1"));
        s.Do("scroll -1", "scroll -1");
        Assert.StartsWith("V1 at 200,400 size 199x199", s.Shown("V1"));
        s.Do("key R", "drag 47 300 147 400", "key R", "scroll 1");
        // V2 is drawn against the frame's left edge, so growing it moves it right and narrows it
        // to stay inside, giving 102,350 at 96x101.
        Assert.StartsWith("V2 at 102,350 size 96x101", s.Shown("V2"));
        s.Do("release LeftShift", "scroll 1");
        // Without shift the wheel steps the Active value, up with 1 and down with -1.
        Assert.Contains("value 1", s.Shown("Active"));
        s.Do("scroll -1");
        Assert.Contains("value 0", s.Shown("Active"));
    }

    [Fact]
    public void EachFrameKeepsItsOwnMarks()
    {
        var s = new Session();
        s.Setup();
        s.Do("click Vehicle", "drag 100 300 300 500", "key RightArrow");
        // Moving to frame 2 shows its image and none of frame 1's marks.
        Assert.Contains("texture run1_frame2_RGB_Master_A_L1.png", s.Shown("Frame"));
        Assert.Null(s.Shown("V1"));
        s.Do("drag 400 300 500 400", "key LeftArrow");
        Assert.StartsWith("V1 at 200,400 size 200x200", s.Shown("V1"));
        s.Do("key RightArrow");
        Assert.StartsWith("V1 at 450,350 size 100x100", s.Shown("V1"));
        // Stepping frames while D is held still brings frame 1's marks back once D is released.
        s.Do("hold D", "key LeftArrow", "release D");
        Assert.StartsWith("V1 at 200,400 size 200x200", s.Shown("V1"));
    }

    [Fact]
    public void RightClicksCarryAVehicleAndItsLightsOverByTheAnchorsDifference()
    {
        var s = new Session();
        s.Setup();
        s.MarkVehicleAndLight();
        // Right clicks on frame 1 set anchors at V1's centre and at two new vehicles, so the later
        // right clicks can carry marks to the next frame.
        s.Do("rightclick 200 400", "key F", "rightclick 700 400", "drag 600 300 800 500", "rightclick 1200 400", "drag 1100 300 1300 500");
        s.Do("key RightArrow", "key F", "rightclick 750 400");
        // On frame 2 the right click after F makes V2 at the clicked spot, and no third vehicle
        // appears.
        Assert.StartsWith("V2 at 750,400", s.Shown("V2"));
        Assert.Null(s.Shown("V3"));
        s.Do("key R", "key R", "rightclick 230 380");
        // Right clicking at 230,380 moves V1 by the difference from its anchor 200,400, that is by
        // 30,-20; its light moves the same, from 160,460 to 190,440, and its label to 190,460.
        Assert.StartsWith("V1 at 230,380 size 200x200", s.Shown("V1"));
        Assert.StartsWith("L1 at 190,440 size 20x20", s.Shown("L1"));
        Assert.StartsWith("LN1 at 190,460", s.Shown("LN1"));
        Assert.StartsWith("V2 at 750,400", s.Shown("V2"));
    }

    [Fact]
    public void EscapeExportsToTheFirstFreeFileAndGoesToTheMenu()
    {
        var s = new Session();
        s.Setup();
        s.MarkVehicleAndLight();
        // Holding Escape exports, returns to the menu and does not quit.
        Assert.Equal(0, s.Scene("hold Escape", "show", "release Escape"));
        Assert.False(PlayerLoop.quit);
        string[] export = s.Export(0);
        Assert.Equal(19, export.Length);
        // The header names the run's data file and gives 2 as the count of data lines.
        Assert.Equal("4,run1.dat", export[1]);
        Assert.Equal("EmergencyLights,17,2,EmergencyLights", export[5]);
        Assert.StartsWith("horizontalDrivenCurvatureMaxLeft,", export[6]);
        Assert.EndsWith(",vehiclePlatform", export[6]);
        Assert.StartsWith("signedClass,", export[8]);
        Assert.EndsWith("RggbLogarithmicMasterWindowA,1,1", export[15]);
        Assert.StartsWith("frameNumber,streamName,refId", export[16]);
        Assert.Equal(VehicleLine, export[17]);
        Assert.Equal("1,RggbLogarithmicMasterWindowA,1,other,1,policeCar,activeON,other,yam,103,571,123,571,123,591,103,591,other,unknown", export[18]);
        s.Do("click Mark", "type Name run1", "click Apply", "key Escape");
        // A second marking of the same run writes run1(1) with the same first line and leaves
        // run1(0) untouched.
        Assert.Equal(export[0], s.Export(1)[0]);
        Assert.Equal(export, s.Export(0));
    }

    [Fact]
    public void CheckSetupSavesTheFoldersAndOpensTheChecker()
    {
        var s = new Session();
        s.Setup();
        s.MarkVehicleAndLight();
        s.Do("key Escape", "click Check", "type Input " + s.In, "type Output " + s.Out, "type Name run1");
        // Return with no export name stays in the checker setup and writes no infoCheck.txt.
        Assert.Equal(-1, s.Scene("key Return"));
        Assert.False(File.Exists(Path.Combine(s.Root, "infoCheck.txt")));
        Assert.Equal(4, s.Scene("type Name1 run1(0)", "key Return"));
        // infoCheck.txt keeps only the two folders, not the run or export names.
        Assert.Equal(new[] { s.In, s.Out }, File.ReadAllLines(Path.Combine(s.Root, "infoCheck.txt")));
        Assert.Equal(3, s.Scene("key Escape"));
        // Leaving the checker returns to its setup with the saved output folder filled in.
        Assert.Contains("text \"" + s.Out + "\"", s.Shown("Output"));
        Assert.Equal(0, s.Scene("key Escape"));
    }

    [Fact]
    public void CheckerShowsTheExportedMarksWhereTheyWereDrawn()
    {
        var s = new Session();
        s.Setup();
        s.MarkVehicleAndLight();
        s.Do("key Escape");
        s.Check("run1(0)");
        Assert.Equal("V1 at 200,400 size 200x200 sprite box5", s.Shown("V1"));
        Assert.Equal("VN1 at 305,400 size 40x20 text \"1\"", s.Shown("VN1"));
        // The checker draws the light's box from its exported corners; its sprite is box0, plain
        // colour 0 for "other", unlike the marking scene's boxA0.
        Assert.Equal("L1 at 160,460 size 20x20 sprite box0", s.Shown("L1"));
        Assert.Equal("LN1 at 160,480 size 40x20 text \"1\"", s.Shown("LN1"));
        // The text bar lists the vehicle and then the light with its tags as read from the export.
        Assert.EndsWith("text \" 1, Vehicle, 1\\n 1, Light, 1, policeCar, 1, other, activeON, other, unknown\\n\"", s.Shown("TextBar"));
        s.Do("key RightArrow");
        Assert.Contains("texture run1_frame2_RGB_Master_A_L1.png", s.Shown("Frame"));
        Assert.Null(s.Shown("V1"));
        s.Do("key LeftArrow", "hold D");
        Assert.Null(s.Shown("V1"));
        s.Do("release D");
        Assert.NotNull(s.Shown("V1"));
        s.Do("hold D", "key RightArrow", "release D");
        Assert.Null(s.Shown("V1"));
        Assert.Equal(3, s.Scene("hold Escape", "show", "release Escape"));
    }
}
