// The intro and the home screen (main_menu), driven as a user drives them.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the intro and the home screen through clicks at fixed coordinates of the 1280-wide
/// landscape screen, keys and timed runs. It checks the GUI, the preferences, the printed lines and
/// the services' data files. Home sets language and unit before loading main_menu, and OpenMenu
/// clicks the handle and waits out the slide. Tests change the location, the locale and the proxy
/// state. Server files they edit are restored in finally blocks, so later tests read the originals.
/// </summary>
public class HomeTests : Job
{
	static void Home(string idioma = "en", string grados = "c", float seconds = 1)
	{
		PlayerPrefs.SetString("idioma", idioma);
		PlayerPrefs.SetString("grados", grados);
		Load("main_menu", seconds);
	}

	static Engine.GuiItem Item(string texture) => Engine.Gui.First(g => g.Texture == texture);

	/// <summary>Opens the home menu with its handle and waits for the slide.</summary>
	static void OpenMenu()
	{
		Engine.Click(80, 70);
		Engine.Run(1);
	}

	[Fact]
	public void StartUpSeedsThePrefsFromTheSystemLanguageFadesAndOpensTheHomeScreen()
	{
		// LANG es_CR seeds idioma es and grados c. The intro then fades, shows back, fades again
		// and opens main_menu, where San José is the default place.
		Environment.SetEnvironmentVariable("LANG", "es_CR.UTF-8");
		Load("intro", 0.5f);
		Assert.Equal("es", PlayerPrefs.GetString("idioma"));
		Assert.Equal("c", PlayerPrefs.GetString("grados"));
		Assert.True(Drawn("fadeTexture"));
		Engine.Run(1.5f);
		Assert.False(Drawn("fadeTexture"));
		Assert.True(Drawn("back"));
		Engine.Run(1.5f);
		Assert.True(Drawn("fadeTexture"));
		Engine.Run(1);
		Assert.Equal("main_menu", Engine.CurrentScene);
		Engine.Run(1);
		Assert.Contains("San José, Costa Rica", Shown);
	}

	[Fact]
	public void TemperatureAtTheDeviceFixThenAtSanJoseWithTheRetryAfterAFailedConnection()
	{
		// Loading under the comma locale checks that Liberia's fix still resolves to Liberia.
		Engine.SetLocation(10.635f, -85.4377f);
		CommaLocale(() => Home("es"));
		Assert.True(Has("31"));
		Assert.Contains("Liberia, Costa Rica, Guanacaste", Shown);
		Assert.True(Drawn("iconsT[0]"));
		Assert.Matches(@"fondosT[23]?\[0\]", Shown);
		// With "dd, MMMM yyyy" the month starts at index 4, after two digits, a comma and a space.
		// Its first letter is capitalised to match the home screen.
		string date = DateTime.Now.ToString("dd, MMMM yyyy", new CultureInfo("es-ES"));
		Assert.Contains(char.ToUpper(date[4]) + date.Substring(5), Shown);

		// A (0, 0) fix with the closed proxy gives the connection notice. After the retry, the San
		// José reading appears.
		Engine.SetLocation(0, 0);
		ServerUp(false);
		Home("en");
		Assert.Contains("Internet Connection Failed", Shown);
		ServerUp(true);
		Press("retryI");
		Engine.Run(0.5f);
		Assert.DoesNotContain("Internet Connection Failed", Shown);
		Assert.True(Has("23"));
		Assert.Contains("San José, Costa Rica", Shown);
		Assert.True(Drawn("iconsT[1]"));
	}

	[Fact]
	public void HomeMenuSlidesOpenAndClosedAndItsButtonsOpenTheirScreens()
	{
		Home();
		// The closed menu is 280 wide. Open, it fills the 1280 screen and hides backI and the
		// alert button.
		Assert.Equal(280, Item("fondoBI").Rect.width, 1);
		OpenMenu();
		Assert.Equal(1280, Item("fondoBI").Rect.width, 1);
		Assert.False(Drawn("backI") || Drawn("button"));
		Engine.Click(1080, 70);
		Engine.Run(1);
		Assert.Equal(280, Item("fondoBI").Rect.width, 1);
		Assert.True(Drawn("backI") && Drawn("button"));

		// Menu rows by y: 90 opens Test, 215 mapa2, 340 calculadora and 455 selectGame. Row 560
		// opens the search field and row 650 the settings.
		foreach (var (y, scene) in new[] { (90, "Test"), (215, "mapa2"), (340, "calculadora"), (455, "selectGame") })
		{
			Home();
			OpenMenu();
			Engine.Click(100, y);
			Assert.Equal(scene, Engine.CurrentScene);
		}
		Home();
		OpenMenu();
		Engine.Click(100, 560);
		Assert.Contains("TextField", Engine.Gui.Select(g => g.Kind));
		Home();
		OpenMenu();
		Engine.Click(100, 650);
		Engine.Frame();
		Assert.True(Drawn("ing2"));

		Home();
		// Both close and Escape request quit. Reset runs between them so the second check starts
		// from a fresh engine.
		Press("close");
		Assert.True(Engine.QuitRequested);
		Engine.Reset();
		Home();
		Engine.Key(KeyCode.Escape);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void TemperatureSearchWithEnterOrTheButtonAndAPlaceTheGeocoderDoesNotKnow()
	{
		Home();
		OpenMenu();
		void Search(string place, bool enter)
		{
			Engine.Click(100, 560);
			Rect field = Engine.Gui.First(g => g.Kind == "TextField").Rect;
			Engine.Click(field.center.x, field.center.y);
			Engine.Type(place);
			if (enter) Engine.Key(KeyCode.Return);
			else Engine.Click(1075, 403);
		}
		bool searching = false;
		// "Searching for..." is shown for only some frames, so it is sampled over ten frames.
		CommaLocale(() =>
		{
			Search("Cartago", true);
			for (int i = 0; i < 10; i++)
			{
				Engine.Frame();
				searching |= Has("Searching for...");
			}
		});
		Assert.True(searching);
		Assert.True(Drawn("backR") && Has("Cartago, Costa Rica") && Has("19"));

		Engine.Click(80, 90);
		Engine.Frame();
		Assert.False(Drawn("backI"));
		// The accented Limón comes back as "Limon, Costa Rica".
		Search("Limón", false);
		Engine.Run(0.5f);
		Assert.True(Drawn("backR") && Has("Limon, Costa Rica") && Has("27"));

		Engine.Click(80, 90);
		Search("Xyzzy", true);
		Engine.Run(0.5f);
		Assert.True(Drawn("backI"));
		Assert.False(Drawn("backR") || Has("Searching for..."));

		string stations = Path.Combine(DataDir, "stations.txt"), kept = File.ReadAllText(stations);
		File.WriteAllText(stations, "");
		Engine.Click(80, 90);
		// stations.txt is restored in finally, so a failure does not leave it empty for other
		// tests.
		try { Search("Cartago", true); Engine.Run(0.5f); } finally { File.WriteAllText(stations, kept); }
		Assert.False(Drawn("backR") || Has("Searching for..."));
	}

	[Fact]
	public void SettingsAreSavedAndTheHomeScreenAndForecastFollowThem()
	{
		Home("es", "c", 2);
		Assert.True(Has("23"));
		OpenMenu();
		Engine.Click(100, 650);
		Engine.Frame();
		Press("ing");
		Press("f");
		Engine.Frame();
		Assert.Equal("en", PlayerPrefs.GetString("idioma"));
		Assert.Equal("f", PlayerPrefs.GetString("grados"));
		Assert.True(Drawn("ing2") && Drawn("f2"));
		Press("close");
		Engine.Run(2);
		Assert.Equal("main_menu", Engine.CurrentScene);
		// 73 is 23 °C in Fahrenheit (23 × 9 / 5 + 32 = 73.4), rounded.
		Assert.True(Has("73"));
		Assert.Contains(DateTime.Now.ToString("MMMM yyyy", CultureInfo.InvariantCulture), Shown);
		Engine.Click(576, 690);
		Engine.Run(1);
		Assert.True(Has("Max: 75") && Has("Min: 61"));
	}

	[Fact]
	public void FiveDayPanelOfTheNearestStationOpensClosesAndScrolls()
	{
		// A fix near Limón makes that the nearest station. The panel's first day is tomorrow, and
		// it is updated today at 05:30.
		Engine.SetLocation(9.99f, -83.04f);
		Home("en", "f", 2);
		Assert.False(Has("Max: 82"));
		Engine.Click(576, 690);
		Engine.Run(1);
		Assert.True(Has("Scattered showers") && Has("Scattered rain") && Has("Max: 82") && Has("Min: 70"));
		DateTime day = DateTime.Today.AddDays(1);
		Assert.True(Has(day.ToString("dd", CultureInfo.InvariantCulture)) && Has(day.ToString("ddd", CultureInfo.InvariantCulture)));
		Assert.Contains("Updated: " + DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + " 05:30", Shown);
		// The index of the filled dot among the page dots, that is, the current page.
		int Dot() => Engine.Gui.Where(g => g.Texture == "pointE" || g.Texture == "pointF").ToList().FindIndex(g => g.Texture == "pointF");
		Assert.Equal(0, Dot());

		Engine.Drag(640, 700, 640, 300);
		Engine.Run(1.2f);
		Assert.Equal(1, Dot());
		Engine.Key(KeyCode.UpArrow);
		Engine.Run(1.2f);
		Assert.Equal(2, Dot());
		Engine.Key(KeyCode.DownArrow);
		Engine.Run(1.2f);
		Assert.Equal(1, Dot());

		Engine.Click(576, 570);
		Engine.Run(1);
		Assert.DoesNotContain(Engine.Gui, g => g.Text != null && g.Text.StartsWith("Max"));
	}

	[Fact]
	public void AlertButtonOpensTheFullTextAndReadMoreAndAnAlertAlreadySeenBringsNoButton()
	{
		string alert = File.ReadAllText(Path.Combine(DataDir, "alert.txt")).Trim();
		Home("en", "c", 2);
		Press("button");
		Assert.True(Has(alert) && Drawn("fondoI"));
		// Opening the alert saves viewed = yes, so the next home load has no button. Setting it
		// back to no brings the button back.
		Assert.Equal("yes", PlayerPrefs.GetString("viewed"));
		Press("close");
		Engine.Frame();
		Assert.False(Drawn("fondoI") || Drawn("button"));

		Home("en", "c", 2);
		Assert.False(Drawn("button"));

		PlayerPrefs.SetString("viewed", "no");
		Home("en", "c", 2);
		Press("button");
		Press("Read More...");
		Engine.Frame();
		Assert.Contains("OpenURL: http://www.meteo-institute.example/alertas/", Engine.Printed);
		Assert.False(Has("Read More..."));
	}

	[Fact]
	public void PushRegistrationStoresTheTokenAndADeliveredMessageIsPrinted()
	{
		Home();
		string token = SA_Singleton<GoogleCloudMessageService>.instance.registrationId;
		// The token is 32 lowercase hex digits and is also stored in the server's tokens.txt.
		Assert.Matches("^[0-9a-f]{32}$", token);
		Assert.Contains(token, File.ReadAllLines(Path.Combine(DataDir, "tokens.txt")));
		SA_Singleton<GoogleCloudMessageService>.instance.Deliver("Alerta verde: lluvias en el Pacífico");
		Assert.Contains("Message Loaded Last GCM Message: Alerta verde: lluvias en el Pacífico", Engine.Printed);
	}

	[Fact]
	public void PortraitAndLandscapeLayoutsFollowTheDevice()
	{
		Home("en", "c", 2);
		Assert.True(Drawn("fondoBI") && Drawn("backI") && !Drawn("fondoBIP"));
		// Portrait makes the screen 720 wide and swaps in the P textures. fondoBIP is 720 - 720 /
		// 1.265 ≈ 150.8 wide.
		Engine.Turn(true);
		Engine.Run(0.5f);
		Assert.Equal(720, Screen.width);
		Assert.True(Drawn("fondoBIP") && Drawn("backIP") && !Drawn("fondoBI"));
		Assert.Equal(720 - 720 / 1.265f, Item("fondoBIP").Rect.width, 1);
		Engine.Turn(false);
		Engine.Run(0.5f);
		Assert.Equal(1280, Screen.width);
		Assert.True(Drawn("fondoBI") && !Drawn("fondoBIP"));
	}

	[Fact]
	public void IntroKeepsALanguageAlreadyChosenAndAnEmptyUnitBecomesCelsius()
	{
		// A stored idioma is kept over LANG, and an empty grados becomes c.
		Environment.SetEnvironmentVariable("LANG", "es_CR.UTF-8");
		PlayerPrefs.SetString("idioma", "en");
		PlayerPrefs.SetString("grados", "");
		Load("intro", 0.1f);
		Assert.Equal("en", PlayerPrefs.GetString("idioma"));
		Assert.Equal("c", PlayerPrefs.GetString("grados"));
	}

	[Fact]
	public void NoAlertOnTheServerBringsNoButton()
	{
		string file = Path.Combine(DataDir, "alert.txt"), alert = File.ReadAllText(file);
		File.WriteAllText(file, "");
		try
		{
			Home("en", "c", 2);
			Assert.False(Drawn("button"));
		}
		finally { File.WriteAllText(file, alert); }
	}
}
