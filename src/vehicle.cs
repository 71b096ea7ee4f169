using UnityEngine;


public class vehicle
{
	public vehicle(int i, int f, Vector2 p, Vector2 size)
	{
		this.index = i;
		this.frame = f;
		this.pos = p;
		this.sizeXY = size;
	}

	/// <summary>
	/// Same mapping as light.ToCorrectX: minus 47, clamped to 0..1824.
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
	/// Same mapping as light.ToCorrectY: flips y and clamps to 0..864, with 177 as the top edge.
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
	/// Corners in the same order as light.posGenerator so both kinds of line share the export
	/// columns.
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
	/// A vehicle line leaves the light-only fields empty so the column count matches a light line.
	/// </summary>
	public string toString()
	{
		return string.Concat(new object[]
		{
			this.frame,
			",RggbLogarithmicMasterWindowA,",
			this.index,
			",parentObject,0,,,,yam,",
			this.posGenerator(),
			",other,"
		});
	}

    public int index;

	public int frame;

	public Vector2 pos;

	public Vector2 sizeXY;
}
