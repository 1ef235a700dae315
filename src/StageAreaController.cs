/*
 * Defines the world-space rectangle where objects may be placed and picks random positions inside
 * it. Start sets the bounds from the screen's bottom-left, as seen through mainCamera, and from
 * the image's corner 3. GetWorldCorners orders corner 3 as bottom-right, so the top bound is the
 * image's lower edge.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageAreaController : MonoBehaviour
{
	public Camera mainCamera;
	public Image ui;
	[System.NonSerialized]
	public float left;
	[System.NonSerialized]
	public float right;
	[System.NonSerialized]
	public float top;
	[System.NonSerialized]
	public float bottom;

	private Rect worldRect;

	private Vector2 wlb, wrt;

	// Use this for initialization
	void Start ()
	{
		var corners = new Vector3[4];
		ui.rectTransform.GetWorldCorners(corners);
		Debug.Log ("ui corners:" + corners[0] + "," + corners[1] + "," + corners[2] + "," + corners[3]);
		var  p = mainCamera.ScreenToWorldPoint(Vector3.zero);
		Debug.Log("screen 0,0 is " + p);
		wlb = p;
		wrt = corners[3];
		left = wlb.x;
		right = wrt.x;
		top = wrt.y;
		bottom = wlb.y;
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public Vector3 GeneratePositionWithSize(float width, float height)
	{	
		var rect = ComputeRectWithSize (width, height);

		return new Vector3 (Random.Range (rect.x, rect.width), Random.Range (rect.y, rect.height), 0f);
	}

	public Rect GetMovableArea (float width, float height)
	{
		return ComputeRectWithSize (width, height);
	}

	private Rect ComputeRectWithSize (float width, float height)
	{
		// Each edge is moved in by half the given size, so an object centred in the result stays
		// inside. The Rect's width and height slots hold the right and top edges, and
		// GeneratePositionWithSize reads them that way.
		var l = left + width / 2;
		var r = right - width / 2;
		var b = bottom + height / 2;
		var t = top - height / 2;
		return new Rect (l, b, r, t);
	}
}
