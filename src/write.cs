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

    private void Start()
    {
        this.myDir = buton.input + "/" + buton.nameS;
        this.name = buton.nameS;
        string[] files = Directory.GetFiles(this.myDir);
        DirectoryInfo directoryInfo = new DirectoryInfo(this.myDir);
        this.count = directoryInfo.GetFiles().Length;
        this.firstFrameName = Directory.GetFiles(this.myDir)[0];
        this.lastFrameName = Directory.GetFiles(this.myDir)[files.Length - 1];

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
    /// Resets the frame range and line count before each build; otherwise a second export would
    /// keep the previous values.
    /// </summary>
    public string TextReturn()
    {
        this.firstFrame = 0;
        write.lastFrame = 0;
        this.lines = 0;
        this.WriteText();
        return this.ALL;
    }


    /// <summary>
    /// Builds all vehicle lines first, then all light lines, and puts the header in front last
    /// because the header needs the final line count and frame range.
    /// </summary>
    public void WriteText()
    {
        string text = "";
        string text2 = "";
        for (int i = 0; i < this.brain.counters.Count; i++)
        {
            int count = this.brain.counters[i].vehicles.Count;
            int count2 = this.brain.counters[i].lights.Count;
            for (int j = 0; j < count; j++)
            {
                // A vehicle is written only when its frame has at least one non-empty light.
                if (!this.brain.counters[i].vehicles[j].Equals(this.brain.emptyV) && this.brain.counters[i].lights.Count > 0)
                {
                    bool flag = false;
                    for (int k = 0; k < count2; k++)
                    {
                        if (!this.brain.counters[i].lights[k].Equals(this.brain.emptyL))
                        {
                            flag = true;
                        }
                    }
                    if (flag)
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

                        text = text + this.brain.counters[i].vehicles[j].toString() + "\n";
                        this.lines++;
                    }
                }
            }
            for (int l = 0; l < count2; l++)
            {
                if (!this.brain.counters[i].lights[l].Equals(this.brain.emptyL))
                {
                    text2 = text2 + this.brain.counters[i].lights[l].toString() + "\n";
                    this.lines++;
                }
            }
        }
        // The header goes last in code order because it reads lines, firstFrame and lastFrame,
        // which the loops fill in.
        string text3 = this.Uvod();

        this.ALL = text3 + text + text2;
    }

    /// <summary>
    /// Fixed header. The values 17, 9, 7 and 2 are start rows in the file, so adding or removing
    /// header lines changes them. num is the row count of the marking section.
    /// </summary>
    private string Uvod()
    {
        int num = this.lines;
        int num2 = this.firstFrame;
        int num3 = write.lastFrame;
        return string.Concat(new object[]
        {
            "v_mrf,4.74\n4,",
            this.name,
            ".dat\ncategory,startRow,nRows,type\nstreamMarkingSignature,9,7,sms\nvehicleInformationMetaData,7,2,vimd\nEmergencyLights,17,",
            num,
            ",EmergencyLights\nhorizontalDrivenCurvatureMaxLeft,horizontalDrivenCurvatureMaxRight,horizontalDrivenCurvatureRadius,verticalDrivenCurvatureMin,sCurvature,verticalDrivenCurvatureMax,wipers,windshieldWasher,minVelocity,maxVelocity,meanVelocity,minYawRate,maxYawRate,meanYawRate,minAcceleration,maxAcceleration,meanAcceleration,vehicle,drivenDistance,highBeamOn,longitudinalAccelerationAverage,longitudinalAccelerationMin,longitudinalAccelerationMax,lateralAccelerationAverage,lateralAccelerationMin,lateralAccelerationMax,egoVehicleBeamType,egoVehicleWindshieldType,meanPitchRate,meanRollRate,vin,vehicleHeadlightID,vehicleHeadlinghtsType,vehicleWindshieldType,windshieldExtras,vehiclePlatform\n,,,,,,,false,0,26.1,6.7624584717608,,,,,,,XX-XXX000,0.0563490868770764,false,,,,,,,84PxlLED,green,,,XXXXXXXXXXXXXXXXX,,,,,\nsignedClass,signedField,signatureLevel,user,time,markingInstruction,markingInstructionSet,markingToolVersion,streamName,startFrame,endFrame\nEmergencyLights,refId,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            num2,
            ",",
            num3,
            "\nEmergencyLights,objectType,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            num2,
            ",",
            num3,
            "\nEmergencyLights,status,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            num2,
            ",",
            num3,
            "\nEmergencyLights,parentObject,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            num2,
            ",",
            num3,
            "\nEmergencyLights,parentObjectType,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            num2,
            ",",
            num3,
            "\nEmergencyLights,lightColor,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            num2,
            ",",
            num3,
            "\nEmergencyLights,laneAssignment,marked,marker.user,2019-05-24T04:26:56.975Z,VD_SMPC5_1.7,none,1.58.1,RggbLogarithmicMasterWindowA,",
            num2,
            ",",
            num3,
            "\nframeNumber,streamName,refId,objectType,parentObject,parentObjectType,status,lightColor,markingSource,topLeftX,topLeftY,topRightX,topRightY,bottomRightX,bottomRightY,bottomLeftX,bottomLeftY,lightTechnology,laneAssignment\n"
        });
    }
}
