/*
 * Holds inspector fields for a cursor texture, hot spot and mode.
 */
using UnityEngine;

public class cursur : MonoBehaviour
{
	
	public Texture2D cross;
    public Vector2 hotSpot = Vector2.zero;
    public CursorMode curMode = CursorMode.Auto;


}
