// The scripts of scene extras and the ones called as a library.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class NativeDialogJob : Job
{
	[Fact]
	public void AnswerCallsOnCompleteAndRemovesTheDialog()
	{
		var answers = new List<AndroidDialogResult>();
		AndroidDialog.Create("Alerta", "¿Desea recibir las alertas del tiempo?").OnComplete = answers.Add;
		// A frame has to pass after Create before the dialog's text can appear in Shown.
		Engine.Frame();
		Assert.Contains("¿Desea recibir las alertas del tiempo?", Shown);
		Press("Yes");
		Engine.Frame();
		AndroidDialog.Create("Ubicación", "¿Usar su ubicación?", "Sí", "No").OnComplete = answers.Add;
		Engine.Frame();
		// The second dialog no longer shows the first one's text, so answering Yes removed the
		// first dialog.
		Assert.DoesNotContain("alertas", Shown);
		Press("No");
		Engine.Frame();
		// Each answer reaches OnComplete once, in the order the dialogs were answered.
		Assert.Equal(new[] { AndroidDialogResult.YES, AndroidDialogResult.NO }, answers);
		Assert.Null(GameObject.Find("AndroidPopUp"));
		Assert.DoesNotContain("ubicación", Shown);
	}
}

public class ScreenFittingJob : Job
{
	[Fact]
	public void ObjectsFitTheScreen()
	{
		Load("extras");
		Rect backdrop = GameObject.Find("Backdrop").guiTexture.GetScreenRect();
		// With the 1280x720 screen the other tests draw to, a 1280 square centred vertically
		// starts at (720 - 1280) / 2 = -280.
		Assert.Equal(new Rect(0, -280, 1280, 1280), backdrop);
		GameObject cube = GameObject.Find("Cube");
		// The cube's on-screen width should be a tenth of the screen width, within half a pixel.
		Assert.Equal(Screen.width * 0.1f, PreviewScreenUtil.getObjectBounds(cube).width, 0.5f);
		cube.ScreenPlacement(ScreenPosition.UpperRight, new Vector2(20, 30));
		Vector3 p = Camera.main.WorldToScreenPoint(cube.transform.position);
		// UpperRight with the offset (20, 30) puts the cube's centre 20 px from the right edge and
		// 30 px from the top, e.g. (1260, 690) on a 1280x720 screen, and it stays at depth 0.
		Assert.Equal(Screen.width - 20, p.x, 0.01f);
		Assert.Equal(Screen.height - 30, p.y, 0.01f);
		Assert.Equal(0, cube.transform.position.z, 0.001f);
	}
}

public class BlurJob : Job
{
	static float ShownBlur() => float.Parse(Engine.Gui.Single(g => g.Kind == "TextArea").Text.Split(": ").Last(), CultureInfo.InvariantCulture);

	[Fact]
	public void UpAndDownMoveTheBlurWithinZeroAndTwenty()
	{
		Load("extras");
		Engine.Hold(KeyCode.UpArrow, 3);
		Assert.Equal(3, ShownBlur(), 0.05f);
		// The number shown on screen and the shader's _blurSizeXY must be the same value.
		Assert.Equal(ShownBlur(), GameObject.Find("Blur Plane").renderer.material.GetFloat("_blurSizeXY"));
		Engine.Hold(KeyCode.DownArrow, 1);
		Assert.Equal(2, ShownBlur(), 0.05f);
		Engine.Hold(KeyCode.UpArrow, 20);
		// From 2, holding Up for 20 would reach 22, so the blur stops at the upper limit of 20.
		Assert.Equal(20, ShownBlur());
		Engine.Hold(KeyCode.DownArrow, 25);
		// From 20, holding Down for 25 would reach -5, so the blur stops at 0.
		Assert.Equal(0, ShownBlur());
	}
}

public class BackgroundsJob : Job
{
	static IEnumerable<string> Drawn(Rect r) => Engine.Gui.Where(g => g.Kind == "DrawTexture" && g.Rect == r).Select(g => g.Texture);

	[Fact]
	public void BackgroundsAreDrawn()
	{
		Load("extras");
		Assert.Equal(new[] { "back", "map" }, Drawn(new Rect(0, 0, 1280, 720)));
		GameObject fade = GameObject.Find("Fade Textures");
		fade.SendMessage("NewBackground", new Texture2D(1024, 768) { name = "fondo1" });
		Engine.Run(3);
		Assert.Equal(new[] { "fondo1" }, Drawn(new Rect(0, 0, 1024, 720)));
		fade.SendMessage("NewBackground", new Texture2D(1024, 768) { name = "fondo2" });
		// One second after the second background arrives, both are still drawn, so the cross-fade
		// is still running.
		Engine.Run(1);
		Assert.Equal(new[] { "fondo1", "fondo2" }, Drawn(new Rect(0, 0, 1024, 720)));
		Engine.Run(1.5f);
		// After 2.5 s in all, only the new background is left.
		Assert.Equal(new[] { "fondo2" }, Drawn(new Rect(0, 0, 1024, 720)));
	}
}

public class ScreenshotJob : Job
{
	[Fact]
	public void ScreenshotAskedForAfterTenSeconds()
	{
		// 9.5 s have passed, so the 10 s mark has not yet been reached.
		Load("extras", 9.5f);
		Assert.DoesNotContain(Engine.Printed, l => l.Contains("Screenshot.png"));
		Engine.Run(1);
		// 5120x2880 is 1280x720 times a supersize of 4, as CaptureScreenshot multiplies the screen
		// size.
		Assert.Contains(Engine.Printed, l => l.Contains("Screenshot.png") && l.Contains("5120x2880"));
	}
}

public class NoDataJob : Job
{
	[Fact]
	public void NoticeShowsUntilClosed()
	{
		Load("extras");
		Assert.Contains("No hay datos disponibles", Shown);
		Engine.GuiItem close = Engine.Gui.Single(g => g.Kind == "Button");
		// Clicking the centre of the only button closes the notice.
		Engine.Click(close.Rect.center.x, close.Rect.center.y);
		Engine.Frame();
		Assert.DoesNotContain("No hay datos disponibles", Shown);
	}
}

public class GuiTextureMapJob : Job
{
	[Fact]
	public void CursorOverTheMapShowsTheMarkersLabel()
	{
		Load("extras");
		OnlineMaps map = Object.FindObjectOfType<OnlineMaps>();
		Rect r = map.guiTexture.GetScreenRect();
		Vector2 tl = OnlineMapsUtils.LatLongToTilef(map.topLeftPosition, 7), br = OnlineMapsUtils.LatLongToTilef(map.bottomRightPosition, 7);
		Vector2 m = OnlineMapsUtils.LatLongToTilef(new Vector2(-84.0833f, 9.9333f), 7);
		// The marker's tile position at zoom 7 is interpolated between the map's corner tiles
		// across the GUITexture rect; tile y grows southward, so br.y - m.y measures up from the
		// rect's bottom.
		float x = r.x + (m.x - tl.x) / (br.x - tl.x) * r.width;
		// The bottom-up screen y is flipped to count from the top, as the GUI rects passed to
		// Engine.Click do.
		float y = Screen.height - (r.y + (br.y - m.y) / (br.y - tl.y) * r.height);
		Engine.Move(x, y - 0.25f);
		Assert.Contains("San José", Shown);
		// 20 px away from the marker point, the label must no longer be shown.
		Engine.Move(x, y + 20);
		Assert.DoesNotContain("San José", Shown);
	}

	[Fact]
	public void WithoutAGUITextureTheControlRemovesItselfBeforeItsFirstFrame()
	{
		Load("extras");
		GameObject map = new GameObject("No Texture");
		map.AddComponent<OnlineMaps>();
		map.AddComponent<OnlineMapsGUITextureControl>();
		Engine.Frame();
		Assert.Contains("Can not find GUITexture.", Engine.Printed);
		Assert.DoesNotContain(Engine.Printed, l => l.Contains("Exception"));
		// The control must log its error and remove itself without throwing during its first
		// frame.
		Assert.Null(map.GetComponent<OnlineMapsGUITextureControl>());
	}

	[Fact]
	public void MarineCreateAllAddsTheMarineAreasAs2DMarkers()
	{
		Load("Test");
		marineCR marine = Object.FindObjectOfType<marineCR>();
		int before = marine.OM.markers.Length;
		marine.createAll();
		OnlineMapsMarker[] added = marine.OM.markers.Skip(before).ToArray();
		// Each marine location adds one marker, in the same order, with its place as the label,
		// "mar" as tagC and (lon, lat) as the position.
		Assert.Equal(marine.locs.Select(l => l.place), added.Select(m => m.label));
		Assert.All(added, m => Assert.Equal("mar", m.tagC));
		Assert.Equal(marine.locs.Select(l => new Vector2((float)l.lon, (float)l.lat)), added.Select(m => m.position));
	}
}
