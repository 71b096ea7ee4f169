using UnityEngine;

public class light
{
	public light(int i, int f, string t, string a, string c, string v, string l, Vector2 p, int vi, Vector2 size, int ci)
	{
		this.index = i;
		this.frame = f;
		this.type = t;
		this.active = a;
		this.color = c;
		this.vehicleType = v;
		this.line = l;
		this.pos = p;
		this.vehicleIndex = vi;
		this.sizeXY = size;
		this.colorID = ci;
    }

	/// <summary>
	/// Maps a screen x to image x: 47 is the left edge of the image area, clamped to 0..1824.
	/// Example: x 100 gives 53.
	/// </summary>
	public int ToCorrectX(int x)
	{
		int result;
		if (x <= 47)
		{
			result = 0;
		}
		else if (x >= 1871)
		{
			result = 1824;
		}
		else
		{
			result = x - 47;
		}
		return result;
	}

	/// <summary>
	/// Maps a screen y to image y with the axis flipped, clamped to 0..864. Example: y 200 gives
	/// 864 - 23 = 841.
	/// </summary>
	public int ToCorrectY(int y)
	{
		int result;
		if (y <= 177)
		{
			result = 864;
		}
		else if (y >= 1041)
		{
			result = 0;
		}
		else
		{
			result = 864 - (y - 177);
		}
		return result;
	}

	/// <summary>
	/// Builds the four box corners in clockwise order from top-left:
	/// left,top,right,top,right,bottom,left,bottom. Odd sizes lose a pixel to integer halving.
	/// </summary>
	public string posGenerator()
	{
		int num = (int)this.pos.x - (int)this.sizeXY.x / 2;
		int num2 = (int)this.pos.x + (int)this.sizeXY.x / 2;
		int num3 = (int)this.pos.y + (int)this.sizeXY.y / 2;
		int num4 = (int)this.pos.y - (int)this.sizeXY.y / 2;
		int num5 = this.ToCorrectX(num);
		int num6 = this.ToCorrectX(num2);
		int num7 = this.ToCorrectY(num3);
		int num8 = this.ToCorrectY(num4);
		return string.Concat(new object[]
		{
			num5,
			",",
			num7,
			",",
			num6,
			",",
			num7,
			",",
			num6,
			",",
			num8,
			",",
			num5,
			",",
			num8
		});
	}

	/// <summary>
	/// One export line per light; the field order must match the column header written by
	/// write.Uvod.
	/// </summary>
	public string toString()
	{
		return string.Concat(new object[]
		{
			this.frame,
			",RggbLogarithmicMasterWindowA,",
			this.index,
			",",
			this.type,
			",",
			this.vehicleIndex,
			",",
			this.vehicleType,
			",",
			this.active,
			",",
			this.color,
			",yam,",
			this.posGenerator(),
			",other,",
			this.line
		});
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
