/*
 * Rebuilds the mesh on a GameObject's MeshFilter as a flat four-vertex quad with fixed UVs and two
 * triangles. The size comes from the caller, or from the material's main texture when it is zero.
 * GetOffset turns the two pivot choices into a shift of the quad relative to the object's origin.
 * The shorter overloads forward to the full SetSize with CENTER and MIDDLE.
 */
using UnityEngine;

public class MeshModifier {


	public enum XPivot
	{
		LEFT = 2,
		CENTER = 0,
		RIGHT =1
	}

	public enum YPivot
	{
		TOP = 2,
		MIDDLE = 0,
		BOTTOM = 1
	}
	
	/// <summary>
	/// Passing Vector2.zero makes the size come from the texture.
	/// </summary>
	public static void SetSize( ref GameObject gameObject)
	{
		SetSize(ref gameObject, Vector2.zero, XPivot.CENTER, YPivot.MIDDLE);
	}

	public static void SetSize( ref GameObject gameObject, Vector2 size)
	{
		SetSize(ref gameObject, size, XPivot.CENTER, YPivot.MIDDLE);
	}

	public static void SetSize( ref GameObject gameObject, Vector2 size, XPivot xpivot, YPivot ypivot)
	{
		float width = 0.0f;
		float height = 0.0f;
		Mesh mesh = gameObject.GetComponent<MeshFilter>().mesh;
		// A zero size scales texture pixels by 0.1, so a 256x128 texture gives a 25.6 by 12.8
		// quad.
		if(size.Equals(Vector2.zero))
		{
		MeshRenderer renderer = gameObject.GetComponent<MeshRenderer>();
		    width = renderer.sharedMaterial.mainTexture.width * 0.1f;
			height = renderer.sharedMaterial.mainTexture.height * 0.1f;
		}
		else
		{
			width = size.x;
			height = size.y;
		}

		Vector3[] vertices = mesh.vertices;
		
		Vector2 offset = GetOffset(xpivot, ypivot);

		// Each corner sits half a size either side of offset times size; BOTTOM gives offset.y
		// 0.5, so y spans 0 to height.
		mesh.vertices = new Vector3[]
		{
				new Vector3((width * (offset.x + 0.5f) ), (height * (offset.y + 0.5f) ), 0),
				new Vector3((width * (offset.x - 0.5f) ), (height * (offset.y + 0.5f) ), 0),
				new Vector3((width * (offset.x + 0.5f) ), (height * (offset.y - 0.5f) ), 0),
				new Vector3((width * (offset.x - 0.5f) ), (height * (offset.y - 0.5f) ), 0)
		};
		    

		mesh.uv = new Vector2[]
		{
				new Vector2(0, 1),
				new Vector2(1, 1),
				new Vector2(0, 0),
				new Vector2(1, 0)
		};
		// The two triangles share the edge between vertices 1 and 2 to cover the quad.
		mesh.triangles = new int[]
		{
			0, 1, 2,
			3, 2, 1
		};
		
		// Bounds are recomputed so they match the replaced vertices.
		mesh.RecalculateBounds();
	}

	/// <summary>
	/// Maps each pivot to a half-unit shift; CENTER, MIDDLE and any unlisted value leave the shift
	/// at zero.
	/// </summary>
	static Vector2 GetOffset( XPivot xpivot, YPivot ypivot)
	{
		Vector2 offset = Vector2.zero;
		switch (xpivot)
		{
		case XPivot.LEFT:
			offset.x = -0.5f;
			break;
		case XPivot.RIGHT:
			offset.x = 0.5f;
			break;
		}

		switch (ypivot)
		{
		case YPivot.BOTTOM:
			offset.y = 0.5f;
			break;
		case YPivot.TOP:
			offset.y = -0.5f;
			break;
		}

		
		
		return offset;
	}
	
}
