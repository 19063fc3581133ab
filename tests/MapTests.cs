// The map scenes mapa2 and Test, driven as a user drives them (markers are hovered and
// clicked at their screen points through the camera above the map).
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the map scenes mapa2 and Test with clicks, hovers, drags, the wheel and keys. It checks
/// the GUI, the map control's markers and zoom, and the server's reports file. Marker helpers
/// project a marker's world position through the main camera and flip y to the GUI's top-left
/// origin, so clicks land on the marker. Panel keeps only texts with x &gt; 850, which separates
/// the forecast panel from the tooltip. Tabs are pressed by their buttonsI textures, and Tap runs a
/// frame after each press.
/// </summary>
public class MapTests : Job
{
	static void Map(string scene = "mapa2", float seconds = 2)
	{
		PlayerPrefs.SetString("idioma", "en");
		PlayerPrefs.SetString("grados", "c");
		Load(scene, seconds);
	}

	static OnlineMapsTextureControl Control => Object.FindObjectOfType<OnlineMapsTextureControl>();

	/// <summary>The screen point (top-left origin) of the last marker with that label.</summary>
	static Vector2 At(string label)
	{
		// Takes the last marker with the label, so a later duplicate wins.
		Vector3 p = Camera.main.WorldToScreenPoint(Control.markers3D.Last(m => m.label == label).instance.transform.position);
		return new Vector2(p.x, Screen.height - p.y);
	}

	static void Hover(string label) { Vector2 p = At(label); Engine.Move(p.x, p.y); }
	static void ClickOn(string label) { Vector2 p = At(label); Engine.Click(p.x, p.y); }
	/// <summary>A label of the forecast panel on the right (the tooltip sits beside the cursor on the map).</summary>
	static bool Panel(string text) => Engine.Gui.Any(g => g.Text == text && g.Rect.x > 850);
	/// <summary>The filled page dot.</summary>
	static int Dot => Engine.Gui.Where(g => g.Texture == "pointE" || g.Texture == "pointF").ToList().FindIndex(g => g.Texture == "pointF");
	/// <summary>
	/// The stored reports: non-empty lines of reports.txt that do not start with #.
	/// </summary>
	static string[] Reports => File.ReadAllLines(Path.Combine(DataDir, "reports.txt")).Where(l => l != "" && !l.StartsWith("#")).ToArray();

	/// <summary>Presses the item and runs a frame so the screen shows what it did.</summary>
	static void Tap(string item) { Press(item); Engine.Frame(); }

	/// <summary>On the comments tab: the report button, then icon 4.</summary>
	static void SendReport()
	{
		Tap("buttonsI[3]");
		Tap("icons[4]");
		Engine.Run(0.2f);
	}

	[Fact]
	public void RegionForecastsShowAfterTheLoadingCoverByHoverAndClickPagedByDragAndArrows()
	{
		// Half a second in, the loading cover cargandoTI is up and the map uses material mapR. By
		// 2 s the cover is gone and Valle Central is the default panel.
		Map(seconds: 0.5f);
		Assert.True(Drawn("cargandoTI"));
		Assert.Equal("mapR", Control.renderer.material.name);
		Engine.Run(1.5f);
		Assert.False(Drawn("cargandoTI"));
		Assert.True(Panel("Valle Central"));
		Hover("Pacífico Norte");
		Assert.True(Has("Pacífico Norte"));
		ClickOn("Pacífico Norte");
		Assert.True(Panel("Pacífico Norte") && Panel("33") && Panel("23") && Panel("11"));
		Assert.Contains("Day: Sunny and hot\n\nAfternoon: Clear skies\n\nNight: Clear night", Shown);
		Assert.Equal(0, Dot);
		// Dragging left or pressing LeftArrow moves to the next page; RightArrow goes back one.
		Engine.Drag(1250, 550, 850, 550);
		Engine.Run(1.2f);
		Assert.Equal(1, Dot);
		Assert.Contains("AM: Sunny and windy\n\nPM: Partly cloudy\n\nMax: 34        Min: 22", Shown);
		Engine.Key(KeyCode.LeftArrow);
		Engine.Run(1.2f);
		Assert.Equal(2, Dot);
		Assert.Contains("AM: Clear skies\n\nPM: Isolated showers\n\nMax: 33        Min: 23", Shown);
		Engine.Key(KeyCode.RightArrow);
		Engine.Run(1.2f);
		Assert.Equal(1, Dot);
	}

	[Fact]
	public void CityTabShowsTheCityMarkersAndAClickShowsThatCitysForecast()
	{
		Map();
		Tap("buttonsI[1]");
		Assert.Equal(15, Control.markers3D.Count(m => m.tagC == "city"));
		Assert.True(Panel("San José"));
		ClickOn("Limón");
		Assert.True(Panel("Limón") && Panel("30") && Panel("22") && Panel("7"));
		Assert.Contains("Day: Cloudy with drizzle\n\nAfternoon: Showers with thunderstorms\n\nNight: Rain overnight", Shown);
	}

	[Fact]
	public void ReportsShowAsMarkersOpenOnClickAndANewOneIsSentAtTheDeviceFixAndShown()
	{
		Map();
		int stored = Reports.Length;
		Tap("buttonsI[2]");
		// The comment markers match the stored reports one to one.
		Assert.Equal(stored, Control.markers3D.Count(m => m.tagC == "com"));
		ClickOn("07:45 #1");
		Assert.True(Has("Comentario") && Has("Sol y cielo despejado en el centro"));
		Tap("close");
		Assert.False(Has("Comentario"));
		ClickOn("07:45 #1");

		Engine.SetLocation(10.635f, -85.4377f);
		CommaLocale(SendReport);
		Assert.False(Drawn("icons[4]") || Has("Comentario") || Control.dont);
		Assert.Equal(stored + 1, Reports.Length);
		// The new line holds icon 4, then longitude and latitude written with dots despite the
		// comma locale. Then come an empty field, an HH:MM time and 12 word characters.
		Assert.Matches(@"^4\|-85\.437\d*\|10\.63\d*\|\|\d\d:\d\d\|\w{12}$", Reports.Last());
		OnlineMapsMarker3D added = Control.markers3D.Last();
		Assert.Equal(stored + 1, Control.markers3D.Count(m => m.tagC == "com"));
		Assert.Equal(-85.4377f, added.position.x, 3);
		Assert.Equal(10.635f, added.position.y, 3);
		Assert.True(added.instance.activeSelf);
	}

	[Fact]
	public void AReportWithNoFixYetOrThatTheServerDoesNotTakeKeepsTheIconsOpenForAnotherTry()
	{
		Map();
		int stored = Reports.Length;
		Tap("buttonsI[2]");
		// With no fix nothing is stored and the icons stay open. The same happens with the server
		// down. Once the server is up, the report is stored and the icons close.
		SendReport();
		Assert.True(Drawn("icons[4]"));
		Assert.Equal(stored, Reports.Length);
		Engine.SetLocation(10.635f, -85.4377f);
		ServerUp(false);
		Tap("icons[4]");
		Engine.Run(0.2f);
		Assert.True(Drawn("icons[4]"));
		Assert.Equal(stored, Reports.Length);
		ServerUp(true);
		Tap("icons[4]");
		Engine.Run(0.2f);
		Assert.False(Drawn("icons[4]"));
		Assert.Equal(stored + 1, Reports.Length);
	}

	[Fact]
	public void SatelliteTabShowsStillAndAnimatedVisibleAndInfraredImages()
	{
		Map();
		Tap("buttonsI[4]");
		// Images are matched by the end of their downloaded names: SV is visible and SIR infrared.
		// The animation frames step from num=4 to num=3 within 0.5 s.
		Assert.True(Drawn("satellite.php?type=SV"));
		Tap("buttonsI[7]");
		Assert.True(Drawn("satelliteanim.php?type=SV&num=4"));
		Engine.Run(0.5f);
		Assert.True(Drawn("satelliteanim.php?type=SV&num=3"));
		Tap("buttonsI[8]");
		Assert.True(Drawn("satellite.php?type=SIR") && Drawn("buttonsActI[8]"));
		Tap("buttonsI[9]");
		Assert.True(Drawn("satelliteanim.php?type=SIR&num=4"));

		ServerUp(false);
		Map();
		Tap("buttonsI[4]");
		// The tab press runs on a background thread with a 5 s join, so a hang fails the test
		// instead of stalling the run.
		var play = new Thread(() => Tap("buttonsI[7]")) { IsBackground = true };
		play.Start();
		Assert.True(play.Join(5000), "the animation with no frames hangs");
	}

	[Fact]
	public void EphemeridesTabShowsTodaysSunAndMoonTimesAndTheMoonPhaseWithItsImage()
	{
		// The ephemerides come through the proxy. Fields 0–3 are the rise and set times, 4 is the
		// phase text and 5 the moon image index.
		string[] efe = new WWW("http://weather-feed.example/data/getefe.php?lan=en").text.Split('|');
		Map();
		Tap("buttonsI[5]");
		Assert.True(Has("Rise: " + efe[0]) && Has("Set: " + efe[1]) && Has("Rise: " + efe[2]) && Has("Set: " + efe[3]));
		Assert.True(Has(efe[4]) && Drawn("moonLaps[" + efe[5] + "]"));
	}

	[Fact]
	public void HelpAndBackWheelZoomResetByATabKeyNAddsAMarkerUnderTheCursorAndCloseGoesHome()
	{
		Map();
		Engine.Click(1177, 667);
		Engine.Frame();
		Assert.True(Drawn("helpTI"));
		Tap("close");
		Assert.False(Drawn("helpTI"));
		Assert.True(Drawn("backI"));

		OnlineMaps api = Control.api;
		Engine.Move(450, 420);
		// One wheel notch zooms from 8 to 9, and pressing a tab resets the zoom to 8.
		Engine.Scroll(1);
		Assert.Equal(9, api.zoom);
		Tap("buttonsI[1]");
		Assert.Equal(8, api.zoom);

		Engine.Move(450, 420);
		// N adds a marker under the cursor; projected back, it lies within half a pixel of (450,
		// 420).
		Engine.Key(KeyCode.N);
		Vector3 p = Camera.main.WorldToScreenPoint(Control.markers3D.Last().instance.transform.position);
		Assert.Equal(450, p.x, 0.5f);
		Assert.Equal(420, Screen.height - p.y, 0.5f);

		Tap("close");
		Assert.Equal("main_menu", Engine.CurrentScene);
	}

	[Fact]
	public void MarinePopupShowsTheAreasDataAndTheMapTakesNoInputUntilItCloses()
	{
		// While the marine popup is open, the wheel and marker clicks do nothing: zoom stays 8 and
		// no cover appears. After cerrar, the wheel zooms again.
		Map("Test");
		ClickOn("Golfo de Nicoya");
		Assert.Contains("Condicion\nMar rizado\n\nViento(kt): 5-10\n\nOleaje(ft): 1-3\n\nTemp: 29 C", Shown);
		OnlineMaps api = Control.api;
		Engine.Scroll(1);
		ClickOn("San José");
		Assert.Equal(8, api.zoom);
		Assert.False(Drawn("cargandoTI"));
		Tap("cerrar");
		Assert.DoesNotContain("Mar rizado", Shown);
		Engine.Scroll(1);
		Assert.Equal(9, api.zoom);
	}

	[Fact]
	public void StationChartsLoadUnderTheCoverAndASecondClickReusesThem()
	{
		Map("Test");
		// Charts load under the cover, which is gone after 0.2 s. With the server down, Liberia's
		// cover stays, yet Cartago's charts come back without it.
		ClickOn("Cartago");
		Assert.True(Drawn("cargandoTI"));
		Engine.Run(0.2f);
		Assert.False(Drawn("cargandoTI"));
		Assert.True(Drawn("graftemp.php?id=3&lan=en") && Drawn("grafprec.php?id=3&lan=en"));

		ServerUp(false);
		ClickOn("Liberia");
		Engine.Run(0.2f);
		Assert.True(Drawn("cargandoTI"));
		ClickOn("Cartago");
		Assert.False(Drawn("cargandoTI"));
		Assert.True(Drawn("graftemp.php?id=3&lan=en") && Drawn("grafprec.php?id=3&lan=en"));
	}

	[Fact]
	public void AlertMarkerOpensTheAlertBoxWithReadMoreAndCloses()
	{
		Map("Test");
		ClickOn("Alerta amarilla");
		Assert.True(Has("Alert") && Has("Read More..."));
		Assert.Contains("lluvias intensas en el Caribe", Shown);
		Tap("Read More...");
		Assert.Contains("OpenURL: http://www.weather-institute.example", Engine.Printed);
		Tap("cerrar");
		Assert.False(Has("Read More..."));
		Assert.False(Control.dont);
	}

	[Fact]
	public void HelpWaitsForTheLoadingCover()
	{
		Map(seconds: 0.5f);
		Engine.Click(1177, 667);
		Engine.Frame();
		Assert.False(Drawn("helpTI"));
		Assert.True(Drawn("cargandoTI"));
	}

	[Fact]
	public void PressingTheCurrentTabAgainKeepsItsMarkersAndZoom()
	{
		Map();
		Engine.Move(450, 420);
		Engine.Scroll(1);
		Tap("buttonsActI[0]");
		Assert.Equal(9, Control.api.zoom);
		Assert.Equal(6, Control.markers3D.Count(m => m.tagC == "reg"));
	}
}
