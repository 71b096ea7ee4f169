/*
 * Checks single rules under the jobs: frame order, clamping boxes to the frame, filling skipped
 * slots, export pixel corners and header counts, and the checker's reading of a line back into a
 * box and a colour. Some tests call the brain, vehicle, light, checking and LightAnnotation code
 * directly instead of going through typed commands, after Setup has loaded the marking scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void MarkingAndTheCheckerStepFromTheLowestToTheHighestFrameNumber()
    {
        // Twelve frames make frame12 the last stop, so frames must be ordered by number and not by
        // name, where frame12 would sort before frame2.
        var s = new Session(12);
        s.Setup();
        s.MarkVehicleAndLight();
        // LeftArrow on the first frame stays on frame 1.
        s.Do("key LeftArrow");
        Assert.Contains("texture run1_frame1_RGB", s.Shown("Frame"));
        // Twelve presses from frame 1 would overshoot; the view stops at frame 12.
        s.Do(Enumerable.Repeat("key RightArrow", 12).ToArray());
        Assert.Contains("texture run1_frame12_RGB", s.Shown("Frame"));
        s.Do("key Escape");
        s.Check("run1(0)");
        s.Do(Enumerable.Repeat("key RightArrow", 12).ToArray());
        Assert.Contains("texture run1_frame12_RGB", s.Shown("Frame"));
    }

    [Fact]
    public void MoveInFrameClampsABoxAtEachEdgeAndDropsOneOfThreePixelsOrLess()
    {
        var s = new Session();
        s.Setup();
        brain marks = GameObject.Find("brain").GetComponent<brain>();
        var size = new Vector2(40, 40);
        // The frame spans x 47 to 1871 and y 177 to 1041; a box past an edge is cut at that edge
        // and recentred: 57±20 spans 37 to 77, cut to 47 to 77, so 30 wide centred on 62; the
        // other three lines do the same at each edge.
        Assert.Equal(System.Tuple.Create(new Vector2(62, 600), new Vector2(30, 40)), marks.moveInFrame(new Vector2(57, 600), size));
        Assert.Equal(System.Tuple.Create(new Vector2(1856, 600), new Vector2(30, 40)), marks.moveInFrame(new Vector2(1861, 600), size));
        Assert.Equal(System.Tuple.Create(new Vector2(960, 1026), new Vector2(40, 30)), marks.moveInFrame(new Vector2(960, 1031), size));
        Assert.Equal(System.Tuple.Create(new Vector2(960, 192), new Vector2(40, 30)), marks.moveInFrame(new Vector2(960, 187), size));
        // A 4 pixel wide box from 47 to 51 lies inside and is kept.
        Assert.Equal(System.Tuple.Create(new Vector2(49, 600), new Vector2(4, 40)), marks.moveInFrame(new Vector2(49, 600), new Vector2(4, 40)));
        // A box 3 pixels wide or less comes back as the empty position and size.
        Assert.Equal(System.Tuple.Create(brain.emptyposL, brain.emptyposV), marks.moveInFrame(new Vector2(49, 600), new Vector2(3, 40)));
    }

    [Fact]
    public void ANumberPastTheEndLeavesEmptySlotsBeforeIt()
    {
        var s = new Session();
        s.Setup();
        brain marks = GameObject.Find("brain").GetComponent<brain>();
        var v = new vehicle(3, 1, new Vector2(500, 500), new Vector2(50, 50));
        brain.vehicleIndex = 3;
        marks.putVehicle(v, v.pos);
        // Putting vehicle 3 into empty lists fills slots 1 and 2 with empty vehicles and
        // positions, and both the index and its maximum become 4.
        Assert.Equal(new[] { marks.emptyV, marks.emptyV, v }, brain.currentCounter.vehicles);
        Assert.Equal(new[] { brain.emptyposV, brain.emptyposV, v.pos }, brain.currentCounter.posVehicles);
        Assert.Equal(4, brain.vehicleIndex_Max);
        Assert.Equal(4, brain.vehicleIndex);
        var l = new light(2, 1, "other", "activeON", "red", "policeCar", "0", new Vector2(500, 500), 3, new Vector2(10, 10), 1);
        brain.lightIndex = 2;
        marks.putLight(l, l.pos);
        // Light 2 leaves one empty slot before it; both its index and its maximum become 3.
        Assert.Equal(new[] { marks.emptyL, l }, brain.currentCounter.lights);
        Assert.Equal(new[] { brain.emptyposL, l.pos }, brain.currentCounter.posLights);
        Assert.Equal(3, brain.lightIndex_Max);
        Assert.Equal(3, brain.lightIndex);
    }

    [Fact]
    public void ExportLinesTurnCornersIntoImagePixelsClampedAtAndPastTheEdges()
    {
        var l = new light(2, 7, "singleLamps", "activeON", "red", "fireTruck", "-1", new Vector2(57, 1036), 1, new Vector2(30, 20), 1);
        // Corners are x - w/2 - 47 and 1041 - (y ± h/2), with negatives clamped to 0: 57-15-47 =
        // -5 becomes 0 and 57+15-47 = 25; 1041-1046 = -5 becomes 0 and 1041-1026 = 15.
        Assert.Equal("7,RggbLogarithmicMasterWindowA,2,singleLamps,1,fireTruck,activeON,red,yam,0,0,25,0,25,15,0,15,other,-1", l.toString());
        var v = new vehicle(4, 3, new Vector2(1861, 187), new Vector2(20, 20));
        // The same mapping past the right and bottom edges gives 1861-10-47 = 1804 and 1041-197 =
        // 844, so no upper clamp applies to these numbers.
        Assert.Equal("3,RggbLogarithmicMasterWindowA,4,parentObject,0,,,,yam,1804,844,1824,844,1824,864,1804,864,other,", v.toString());
    }

    [Fact]
    public void ExportHeaderCountsLinesAndFramesAndLeavesOutTheVehiclesOfAFrameWithNoLightLeft()
    {
        var s = new Session();
        s.Setup();
        s.MarkVehicleAndLight();
        s.Do("key RightArrow", "drag 400 300 500 400", "key R", "click Light", "drag 440 340 460 360", "key T", "key M", "key RightArrow");
        // Frame 2 keeps a vehicle but has its only light deleted; frame 3 gets two vehicles and a
        // light, and a delete is pressed again after R.
        s.Do("drag 100 300 300 500", "drag 600 300 800 500", "key R", "click Light", "drag 650 450 670 470", "key R", "key M", "key Escape");
        string[] export = s.Export(0);
        // Four data lines are counted, and the seven lines from index 9 end with 1,3, the first
        // and last frames that have lines.
        Assert.Equal("EmergencyLights,17,4,EmergencyLights", export[5]);
        Assert.All(export.Skip(9).Take(7), line => Assert.EndsWith("RggbLogarithmicMasterWindowA,1,3", line));
        // The data lines are one vehicle each from frames 1 and 3 and then their lights; frame 2's
        // vehicle is left out.
        Assert.Equal(new[] { "1,", "3,", "1,", "3," }, export.Skip(17).Select(line => line.Substring(0, 2)));
        Assert.Contains(",parentObject,", export[18]);
        Assert.DoesNotContain(",parentObject,", export[19]);
    }

    [Fact]
    public void CheckerBringsABoxBackFromItsCornersAndColoursLightsByName()
    {
        var l = new light(1, 1, "other", "activeON", "red", "policeCar", "0", new Vector2(300, 500), 1, new Vector2(40, 60), 1);
        // getSize turns the exported corners back into size first and centre second, here the
        // 40x60 box at 300,500 it was written from.
        System.Tuple<Vector2, Vector2> box = new checking().getSize(l.toString().Split(',').ToList());
        Assert.Equal(new Vector2(40, 60), box.Item1);
        Assert.Equal(new Vector2(300, 500), box.Item2);
        string[] colours = { "other", "red", "blue", "amber", "green", "white", "pink" };
        // Colours map red 1, blue 2, amber 3, green 4 and white 5; "other" and any unlisted name
        // such as pink give 0.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 0 }, colours.Select(c => new LightAnnotation(1, 1, "", "", c, "", "", Vector2.zero, 1, Vector2.zero).colorID));
    }
}
