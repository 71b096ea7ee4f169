/*
 * One marked vehicle in one frame: its index, frame, screen centre and size. The coordinate
 * mapping and corner output match light's, and toString makes the vehicle's export row.
 */
using UnityEngine;


public class vehicle
{
	public vehicle(int index, int frame, Vector2 pos, Vector2 sizeXY)
	{
		this.index = index;
		this.frame = frame;
		this.pos = pos;
		this.sizeXY = sizeXY;
	}

	/// <summary>
	/// Uses the same mapping as light.ToCorrectX and light.ToCorrectY, so vehicle and light corners
	/// share one image frame.
	/// </summary>
	public int ToCorrectX(int x)
	{
		if (x <= 47)
		{
			return 0;
		}
		else if (x >= 1871)
		{
			return 1824;
		}
		else
		{
			return x - 47;
		}
	}

	public int ToCorrectY(int y)
	{
		if (y <= 177)
		{
			return 864;
		}
		else if (y >= 1041)
		{
			return 0;
		}
		else
		{
			return 864 - (y - 177);
		}
	}

	public string posGenerator()
	{
		int screenLeft = (int)this.pos.x - (int)this.sizeXY.x / 2;
		int screenRight = (int)this.pos.x + (int)this.sizeXY.x / 2;
		int screenTop = (int)this.pos.y + (int)this.sizeXY.y / 2;
		int screenBottom = (int)this.pos.y - (int)this.sizeXY.y / 2;
		int left = this.ToCorrectX(screenLeft);
		int right = this.ToCorrectX(screenRight);
		int top = this.ToCorrectY(screenTop);
		int bottom = this.ToCorrectY(screenBottom);
		return left + "," + top + "," + right + "," + top + "," + right + "," + bottom + "," + left + "," + bottom;
	}

	public string toString()
	{
		// The row has objectType parentObject and parentObject 0, and leaves parentObjectType,
		// status, lightColor and laneAssignment empty.
		return this.frame + ",RggbLogarithmicMasterWindowA," + this.index + ",parentObject,0,,,,yam," + this.posGenerator() + ",other,";
	}

    public int index;

	public int frame;

	public Vector2 pos;

	public Vector2 sizeXY;
}
