/*
 * Holds the marking state of one frame: the lists of vehicles and lights with matching position
 * lists that are read by index alongside them, plus spare fields. The constructor sets only the
 * frame number.
 */
using System.Collections.Generic;
using UnityEngine;

public class counter
{
	public vehicle vehicle;
	public List<vehicle> vehicles = new List<vehicle>();

	public light light;
	public List<light> lights = new List<light>();

	public int frame;

	public int count;
    public List<Vector2> posLights = new List<Vector2>();
    public List<Vector2> posVehicles = new List<Vector2>();

    public List<Vector2> shiftPos = new List<Vector2>();
    public int vehicleIndex;
    public int lightIndex;
    public string myDir;

    public counter(int frame)
	{
		this.frame = frame;
	}


}
