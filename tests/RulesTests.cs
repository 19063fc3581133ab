// Rules the map jobs rest on, through the project's classes on the engine stand-in.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks marker hit-testing and 3D marker placement directly on the map classes. Moved shifts a
/// lon/lat by a number of screen pixels at a given zoom.
/// </summary>
public class MarkerRules : Job
{
	/// <summary>lon/lat moved dx pixels east and dy pixels south at zoom (256 px tiles).</summary>
	static Vector2 Moved(Vector2 p, float dx, float dy, int zoom)
	{
		// Degrees per pixel: at zoom 10 this is 360 / (256 << 10) = 360 / 262144 ≈ 0.00137.
		// Latitude steps are then scaled by cos(lat).
		float deg = 360f / (256 << zoom);
		return new Vector2(p.x + dx * deg, p.y - dy * deg * Mathf.Cos(p.y * Mathf.Deg2Rad));
	}

	[Fact]
	public void A2DMarkerIsHitOverItsAlignedTextureAtTheMapsZoom()
	{
		Vector2 sanJose = new Vector2(-84.0907f, 9.9281f);
		var marker = new OnlineMapsMarker { position = sanJose, texture = new Texture2D(32, 40) };
		marker.Init();
		// A 32×40 texture at the default alignment is hit 12 px east and 35 px north. It is not
		// hit 5 px south, 20 px east or 60 px north. At zoom 9 those 60 px become 30, which is a
		// hit.
		Assert.True(marker.HitTest(Moved(sanJose, 12, -35, 10), 10));
		Assert.False(marker.HitTest(Moved(sanJose, 0, 5, 10), 10));
		Assert.False(marker.HitTest(Moved(sanJose, 20, -20, 10), 10));
		Assert.False(marker.HitTest(Moved(sanJose, 0, -60, 10), 10));
		Assert.True(marker.HitTest(Moved(sanJose, 0, -60, 10), 9));
		marker.align = OnlineMapsAlign.TopLeft;
		Assert.True(marker.HitTest(Moved(sanJose, 28, 35, 10), 10));
	}

	[Fact]
	public void A3DMarkerLandsWhereTheMapsCornersPutItAndHidesOutside()
	{
		Vector2 topLeft = new Vector2(-86, 11), bottomRight = new Vector2(-82, 8);
		var marker = new OnlineMapsMarker3D { position = new Vector2(-85, 9.5f) };
		marker.Init(new GameObject("Map").transform);
		// At (-85, 9.5) the marker lies inside the corners and is shown. At -81 it is east of -82
		// and hidden, and it stays hidden after Reinit.
		marker.Update(topLeft, bottomRight, 8);
		Assert.True(marker.instance.activeSelf);
		Vector3 p = marker.instance.transform.localPosition;
		Assert.Equal(2.5f, p.x, 0.001f);
		Assert.Equal(-0.4f, p.z, 0.001f);
		marker.position = new Vector2(-81, 9.5f);
		marker.Update(topLeft, bottomRight, 8);
		Assert.False(marker.instance.activeSelf);
		marker.Reinit(topLeft, bottomRight, 8);
		Assert.False(marker.instance.activeSelf);
	}
}
