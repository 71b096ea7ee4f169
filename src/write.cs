/*
 * Builds the text of the marking export from brain.counters. TextReturn clears the frame range and
 * row count, then WriteText walks every counter. It keeps a vehicle only when its counter has a
 * non-empty light, keeps every non-empty light, and gathers vehicle rows and light rows
 * separately. Header is built last because it needs the row count and frame range that the walk
 * produced. Start only reads the image folder and the names of the first and last listed files.
 */
using System;
using System.IO;
using UnityEngine;

public class write : MonoBehaviour
{
    public counter counter;

    public int count;

    public string myDir;

    public int firstFrame;

    public static int lastFrame;

    public string firstFrameName;

    public string lastFrameName;

    public string name;

    public brain brain;

    public string ALL;

    public int lines;

    /// <summary>
    /// Parses names as loader.Start does but strips a backslash rather than the platform separator;
    /// files[0] throws on an empty folder.
    /// </summary>
    private void Start()
    {
        this.myDir = buton.input + "/" + buton.nameS;
        this.name = buton.nameS;
        string[] files = Directory.GetFiles(this.myDir);
        this.count = files.Length;
        this.firstFrameName = files[0];
        this.lastFrameName = files[files.Length - 1];

        this.firstFrameName = this.firstFrameName.Replace(this.myDir, "");
        this.firstFrameName = this.firstFrameName.Replace(this.name, "");
        this.firstFrameName = this.firstFrameName.Replace("\\", "");
        this.firstFrameName = this.firstFrameName.Replace("_frame", "");
        this.firstFrameName = this.firstFrameName.Replace("_RGB_Master_A_L1.png", "");

        this.lastFrameName = this.lastFrameName.Replace(this.myDir, "");
        this.lastFrameName = this.lastFrameName.Replace(this.name, "");
        this.lastFrameName = this.lastFrameName.Replace("\\", "");
        this.lastFrameName = this.lastFrameName.Replace("_frame", "");
        this.lastFrameName = this.lastFrameName.Replace("_RGB_Master_A_L1.png", "");
    }

    /// <summary>
    /// The three resets make each call a fresh export; without them, a second call would keep the
    /// previous frame range and add to the previous row count.
    /// </summary>
    public string TextReturn()
    {
        this.firstFrame = 0;
        write.lastFrame = 0;
        this.lines = 0;
        this.WriteText();
        return this.ALL;
    }


    public void WriteText()
    {
        string vehicleLines = "";
        string lightLines = "";
        // Counters are walked in list order, and all vehicle rows of all counters come before all
        // light rows.
        for (int i = 0; i < this.brain.counters.Count; i++)
        {
            int vehicleCount = this.brain.counters[i].vehicles.Count;
            int lightCount = this.brain.counters[i].lights.Count;
            for (int j = 0; j < vehicleCount; j++)
            {
                // vehicle has no Equals override, so this compares with the brain.emptyV object by
                // reference. A vehicle in a counter whose lights are all brain.emptyL, or that has
                // no lights, is left out. Example: vehicles [V, empty] and lights [empty, L] give
                // one vehicle row and one light row.
                if (!this.brain.counters[i].vehicles[j].Equals(this.brain.emptyV) && this.brain.counters[i].lights.Count > 0)
                {
                    bool hasLight = false;
                    for (int k = 0; k < lightCount; k++)
                    {
                        if (!this.brain.counters[i].lights[k].Equals(this.brain.emptyL))
                        {
                            hasLight = true;
                        }
                    }
                    if (hasLight)
                    {
                        // The frame range comes from the vehicles written. firstFrame is the first
                        // such frame in list order, and 0 means not yet set.
                        if (this.brain.counters[i].vehicles[j].frame > write.lastFrame)
                        {
                            write.lastFrame = this.brain.counters[i].vehicles[j].frame;
                        }
                        if (this.firstFrame == 0)
                        {
                            this.firstFrame = this.brain.counters[i].vehicles[j].frame;
                        }

                        vehicleLines = vehicleLines + this.brain.counters[i].vehicles[j].toString() + "\n";
                        // lines counts vehicle and light rows together, and Header writes it as
                        // the EmergencyLights row count.
                        this.lines++;
                    }
                }
            }
            for (int l = 0; l < lightCount; l++)
            {
                // Lights are written whether or not any vehicle of the counter is kept.
                if (!this.brain.counters[i].lights[l].Equals(this.brain.emptyL))
                {
                    lightLines = lightLines + this.brain.counters[i].lights[l].toString() + "\n";
                    this.lines++;
                }
            }
        }
        // Header runs after the walk because it embeds lines, firstFrame and write.lastFrame; when
        // no vehicle is kept, both frame values stay 0.
        this.ALL = this.Header() + vehicleLines + lightLines;
    }

    /// <summary>
    /// Fixed header. The values 17, 9, 7 and 2 are start rows in the file, so adding or removing
    /// header lines changes them. lines is the row count of the marking section.
    /// </summary>
    private string Header()
    {
        // Counting rows from 1: row 7 holds the vehicle metadata column names and row 9 the
        // signature column names. Rows 10 to 16 are the seven signature rows, each ending in
        // firstFrame,lastFrame. Row 17 holds the marking column names, followed by the lines data
        // rows.
        return string.Concat(
            "v_mrf,4.74\n4,",
            this.name,
            ".dat\ncategory,startRow,nRows,type\nstreamMarkingSignature,9,7,sms\nvehicleInformationMetaData,7,2,vimd\nEmergencyLights,17,",
            this.lines,
            ",EmergencyLights\nhorizontalDrivenCurvatureMaxLeft,horizontalDrivenCurvatureMaxRight,horizontalDrivenCurvatureRadius,verticalDrivenCurvatureMin,sCurvature,verticalDrivenCurvatureMax,wipers,windshieldWasher,minVelocity,maxVelocity,meanVelocity,minYawRate,maxYawRate,meanYawRate,minAcceleration,maxAcceleration,meanAcceleration,vehicle,drivenDistance,highBeamOn,longitudinalAccelerationAverage,longitudinalAccelerationMin,longitudinalAccelerationMax,lateralAccelerationAverage,lateralAccelerationMin,lateralAccelerationMax,egoVehicleBeamType,egoVehicleWindshieldType,meanPitchRate,meanRollRate,vin,vehicleHeadlightID,vehicleHeadlinghtsType,vehicleWindshieldType,windshieldExtras,vehiclePlatform\n,,,,,,,false,0,26.1,6.7624584717608,,,,,,,XX-XXX000,0.0563490868770764,false,,,,,,,84PxlLED,green,,,XXXXXXXXXXXXXXXXX,,,,,\nsignedClass,signedField,signatureLevel,user,time,markingInstruction,markingInstructionSet,markingToolVersion,streamName,startFrame,endFrame\nEmergencyLights,refId,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            this.firstFrame,
            ",",
            write.lastFrame,
            "\nEmergencyLights,objectType,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            this.firstFrame,
            ",",
            write.lastFrame,
            "\nEmergencyLights,status,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            this.firstFrame,
            ",",
            write.lastFrame,
            "\nEmergencyLights,parentObject,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            this.firstFrame,
            ",",
            write.lastFrame,
            "\nEmergencyLights,parentObjectType,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            this.firstFrame,
            ",",
            write.lastFrame,
            "\nEmergencyLights,lightColor,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            this.firstFrame,
            ",",
            write.lastFrame,
            "\nEmergencyLights,laneAssignment,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            this.firstFrame,
            ",",
            write.lastFrame,
            "\nframeNumber,streamName,refId,objectType,parentObject,parentObjectType,status,lightColor,markingSource,topLeftX,topLeftY,topRightX,topRightY,bottomRightX,bottomRightY,bottomLeftX,bottomLeftY,lightTechnology,laneAssignment\n");
    }
}
