/*
 * One marked light in one frame, holding its saved label strings, screen centre and size.
 * posGenerator turns the centre and size into four clamped image corners, and toString joins them
 * with the label fields into one export row.
 */
using UnityEngine;

public class light
{
	public light(int index, int frame, string type, string active, string color, string vehicleType, string line, Vector2 pos, int vehicleIndex, Vector2 sizeXY, int colorID)
	{
		this.index = index;
		this.frame = frame;
		this.type = type;
		this.active = active;
		this.color = color;
		this.vehicleType = vehicleType;
		this.line = line;
		this.pos = pos;
		this.vehicleIndex = vehicleIndex;
		this.sizeXY = sizeXY;
		this.colorID = colorID;
    }

	/// <summary>
	/// Shifts x left by 47 and clamps the result to 0..1824; for example, 500 gives 453 and 30
	/// gives 0.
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

	/// <summary>
	/// Flips y so that it grows downward and clamps the result to 0..864; for example, 500 gives
	/// 864 - 323 = 541, and anything at or below 177 gives 864.
	/// </summary>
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
		// Each cast binds before the halving, so a width of 31 becomes 15. Example: pos (500,600)
		// and size (40,20) give screen edges 480, 520, 610 and 590, hence x values 433 and 473,
		// top 431 and bottom 451; top comes out smaller because y is flipped.
		int screenLeft = (int)this.pos.x - (int)this.sizeXY.x / 2;
		int screenRight = (int)this.pos.x + (int)this.sizeXY.x / 2;
		int screenTop = (int)this.pos.y + (int)this.sizeXY.y / 2;
		int screenBottom = (int)this.pos.y - (int)this.sizeXY.y / 2;
		int left = this.ToCorrectX(screenLeft);
		int right = this.ToCorrectX(screenRight);
		int top = this.ToCorrectY(screenTop);
		int bottom = this.ToCorrectY(screenBottom);
		// The corners go clockwise from the top left, in the order of the topLeftX to bottomLeftY
		// header columns.
		return left + "," + top + "," + right + "," + top + "," + right + "," + bottom + "," + left + "," + bottom;
	}

	/// <summary>
	/// One export line per light; the field order must match the column header written by
	/// write.Header.
	/// </summary>
	public string toString()
	{
		// index, type, vehicleIndex, vehicleType, active, color and line fill refId, objectType,
		// parentObject, parentObjectType, status, lightColor and laneAssignment; the literals fill
		// streamName, markingSource and lightTechnology.
		return this.frame + ",RggbLogarithmicMasterWindowA," + this.index + "," + this.type + "," + this.vehicleIndex + "," + this.vehicleType + "," + this.active + "," + this.color + ",yam," + this.posGenerator() + ",other," + this.line;
	}

    public int index;

	public int frame;

	public string type;

	public string active;

	public string color;

	public string vehicleType;

	public string line;

	public Vector2 pos;

	public counter counter;

	public vehicle vehicle;

	public int vehicleIndex;

    public Vector2 sizeXY;
    public int colorID;
}
