// The CO2 calculator, the games menu, trivia, the level selection, the Nimbus game and
// the matching game, driven as a user drives them.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the calculator, games menu, trivia, level selection, Nimbus and matching scenes with
/// clicks, keys and timed frames. It then checks the recorded GUI items, the current scene and the
/// saved preferences. Each test sets the language and unit preferences before loading a scene, and
/// it reloads the scene to switch them. The helpers turn a label, a texture or a world object into
/// a click at its centre. Match also reads the card's problem number from its texture name. Many
/// checks depend on the Engine.Run waits, so a shorter wait can check a screen before it is drawn.
/// </summary>
public class GamesTests : Job
{
	/// <summary>
	/// Clicks the middle of the rectangle; for example, a 100×40 rect at (400, 200) is clicked at
	/// (450, 220).
	/// </summary>
	static void Center(Rect r) => Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
	static Vector3 At(GameObject g) => g.transform.position;
	static void Choose(string option) { Press(option); Engine.Frame(); }

	/// <summary>Opens the calculator's on-screen keyboard (its answer field), types the number and Return.</summary>
	static void Number(string n)
	{
		// The answer field is the last button with empty text below y 150 and right of x 400. If
		// the layout moves it, every numeric answer misses.
		Center(Engine.Gui.Last(g => g.Kind == "Button" && g.Rect.y > 150 && g.Rect.x > 400 && g.Text == "").Rect);
		Engine.Type(n);
		Engine.Key(KeyCode.Return);
	}

	[Fact]
	public void CalculatorGivesTheYearlyTonnesWithCategoryGaugeAndThermometer()
	{
		PlayerPrefs.SetString("idioma", "es");
		PlayerPrefs.SetString("grados", "c");
		Load("calculadora");
		Assert.True(Drawn("backIns"));
		Press("buttonIns");
		Assert.True(Has("¿Cuántas personas viven en su casa?"));
		Number("2");
		// The decimal is typed with a comma, and the run still reaches the result.
		Number("17000,5");
		// Answering Sí here leads to the fuel question, while the English run's No goes straight
		// to the bus distance.
		Choose("Sí");
		Choose("Gasolina");
		Number("20000");
		Number("25");
		Choose("Sí");
		Number("9000");
		Choose("Sí");
		Choose("Sí");
		Choose("No");
		Number("3");
		Number("1");
		Engine.Run(1.5f);
		// The total is expected with a comma decimal here and in the English run below (0,55), so
		// the format does not follow the language.
		Assert.True(Has("3,97"));
		Assert.Contains("Toneladas al año, Muy contaminante", Shown);
		Assert.True(Has("7,14° C"));
		// Compared to one decimal place. The low result later expects 53.59, so the higher total
		// of 3,97 gives the larger angle, 69.53.
		Assert.Equal(69.53f, Engine.Gui.First(g => g.Texture == "aguja").Angle, 1);
		Assert.True(Drawn("backs[0]"));

		Press("again");
		Engine.Frame();
		Assert.True(Drawn("backIns"));
		PlayerPrefs.SetString("idioma", "en");
		PlayerPrefs.SetString("grados", "f");
		Load("calculadora");
		Press("buttonInsI");
		// A fractional head count is refused: the same question stays and no FormatException line
		// is printed.
		Number("2,5");
		Assert.True(Has("How many people live in your home?"));
		Assert.DoesNotContain(Engine.Printed, l => l.StartsWith("FormatException"));
		// Retypes 2,5 and then Backspace removes the last two characters, ",5", before Return
		// submits.
		Center(Engine.Gui.Last(g => g.Kind == "Button" && g.Rect.y > 150 && g.Rect.x > 400 && g.Text == "").Rect);
		Engine.Type("2,5");
		Engine.Key(KeyCode.Backspace);
		Engine.Key(KeyCode.Backspace);
		Engine.Key(KeyCode.Return);
		Number("17000");
		Choose("No");
		Assert.True(Has("How many kilometres do you travel by bus a day?"));
		Number("20");
		Choose("No");
		Assert.True(Has("Do you sort and recycle your waste?"));
		Choose("No");
		Choose("Yes");
		Choose("Yes");
		Number("0");
		Number("0");
		Engine.Run(0.5f);
		Assert.True(Has("0,55"));
		Assert.Contains("Tons per year, Little pollution", Shown);
		Assert.True(Has("33,80° F"));
		Assert.Equal(53.59f, Engine.Gui.First(g => g.Texture == "aguja").Angle, 1);
		Assert.False(Drawn("backs[0]"));
		Press("close");
		Engine.Run(0.2f);
		Assert.Equal("main_menu", Engine.CurrentScene);
	}

	[Fact]
	public void GamesMenuOpensEachGameAndGoesBack()
	{
		// The scenes expected from the first four recorded buttons, in drawing order; the first
		// button leads back home.
		string[] to = { "main_menu", "trivia", "selectlevel", "insA" };
		for (int i = 0; i < 4; i++)
		{
			Load("selectGame", 0.2f);
			Assert.True(Drawn("backI"));
			Center(Engine.Gui.Where(g => g.Kind == "Button").ElementAt(i).Rect);
			Engine.Frame();
			Assert.Equal(to[i], Engine.CurrentScene);
		}
	}

	[Fact]
	public void TriviaAsksThirtyQuestionsOfTheLanguageAndMovesTheBackgroundByRound()
	{
		// The answer key skips lines that start with #. Field 0 is the question and field 4 the
		// right answer, and ToDictionary throws if two questions share a text.
		var correct = File.ReadLines(Path.Combine(DataDir, "trivia_en.txt")).Where(l => !l.StartsWith("#")).Select(l => l.Split('|')).ToDictionary(f => f[0], f => f[4]);
		PlayerPrefs.SetString("idioma", "en");
		Load("trivia");
		Assert.Contains("Answer 30 questions", Shown);
		Choose("iniciarI");
		var asked = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 30; i++)
		{
			string q = Engine.Gui.First(g => g.Text != null && correct.ContainsKey(g.Text)).Text;
			asked.Add(q);
			// Answers 0–2 and 6–29 are right and 3–5 are wrong, so the first round of three is won
			// and the second is lost.
			bool right = i < 3 || i > 5;
			// Takes the first non-empty button whose match with the right answer equals the wanted
			// outcome; for a wrong answer, that is any other option.
			Press(Engine.Gui.First(g => g.Kind == "Button" && g.Text != "" && (g.Text == correct[q]) == right).Text);
			Engine.Frame();
			Assert.True(Has(right ? "Correct" : "Incorrect"));
			if (i == 2) Assert.True(Drawn("texturasA[1]") && Drawn("gGI"));
			if (i == 5) Assert.True(Drawn("texturasB[0]") && Drawn("gBI"));
			// Every third answer (i = 2, 5, 8, …) waits 4.2 s for the round change; the others
			// wait 0.7 s.
			Engine.Run(i % 3 == 2 ? 4.2f : 0.7f);
		}
		Assert.Equal(30, asked.Count);
		Assert.True(Drawn("salirI"));
		Press("reiniciarI");
		Engine.Run(1);
		Assert.Equal("trivia", Engine.CurrentScene);
		Assert.True(Drawn("iniciarI"));
	}

	[Fact]
	public void TriviaWithTheServerDownShowsTheNoQuestionsNotice()
	{
		ServerUp(false);
		PlayerPrefs.SetString("idioma", "es");
		Load("trivia");
		Assert.True(Drawn("nI"));
		Assert.False(Drawn("iniciar"));
	}

	[Fact]
	public void LevelsTwoToFiveOpenOnlyOnceUnlocked()
	{
		Load("selectlevel", 0.2f);
		Assert.Equal("block", Engine.Gui.First(g => g.Text == "2").Texture);
		Press("2");
		Engine.Frame();
		Assert.Equal("selectlevel", Engine.CurrentScene);
		PlayerPrefs.SetString("n2", "yes");
		Load("selectlevel", 0.2f);
		Assert.Equal("unblock", Engine.Gui.First(g => g.Text == "2").Texture);
		Assert.Equal("block", Engine.Gui.First(g => g.Text == "3").Texture);
		Press("2");
		Engine.Frame();
		Assert.Equal("ins", Engine.CurrentScene);
		// Opening level 2 stores level 1, so the stored level counts from 0.
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void NimbusTakesItsGoodItemsShootsAnEnemyAndUnlocksTheNextLevel()
	{
		PlayerPrefs.SetString("idioma", "es");
		PlayerPrefs.SetInt("level", 0);
		Load("ins");
		GameObject nimbus = GameObject.Find("Nimbus");
		Assert.Contains("Ayuda a Nimbus", Shown);
		Engine.Hold(KeyCode.RightArrow, 0.5f);
		Assert.Equal(0f, At(nimbus).x);
		Choose("Empezar");
		Assert.Contains("\"Sembrar\\nárboles\"", Engine.Describe());
		Assert.Contains("enemy(Clone)", Engine.Describe());

		Engine.Key(KeyCode.Space);
		Engine.Run(1);
		Assert.Contains("enemy(Clone)", Engine.Describe());
		Engine.Hold(KeyCode.LeftArrow, 0.6f);
		Engine.Run(1.2f);
		Assert.DoesNotContain("take(Clone)", Engine.Describe());
		Engine.Key(KeyCode.Space);
		Engine.Run(1);
		Assert.DoesNotContain("enemy(Clone)", Engine.Describe());

		// While paused, holding right leaves x below -2 from the earlier left move, so movement is
		// frozen.
		Press("buttonP");
		Assert.True(Drawn("pauTex"));
		Engine.Hold(KeyCode.RightArrow, 0.5f);
		Assert.True(At(nimbus).x < -2);
		Rect go = Engine.Gui.First(g => g.Texture == "continuar").Rect;
		Engine.Click(go.x + 10, go.center.y);
		Engine.Frame();
		Assert.False(Drawn("pauTex"));

		Engine.Hold(KeyCode.RightArrow, 1.2f);
		Engine.Run(1.2f);
		// Splitting on good(Clone) gives one more piece than there are occurrences, so minus one
		// counts them: two remain.
		Assert.Equal(2, Engine.Describe().Split("good(Clone)").Length - 1);
		Assert.Equal("ins", Engine.CurrentScene);
		Engine.Hold(KeyCode.RightArrow, 3);
		Engine.Run(1.5f);
		Assert.Equal("finNimbus", Engine.CurrentScene);
		Assert.Equal("yes", PlayerPrefs.GetString("n2"));
		Press("exit");
		Engine.Frame();
		Assert.Equal("selectGame", Engine.CurrentScene);
	}

	[Fact]
	public void NimbusLosesLivesToABadItemAndAnEnemyThenGoesBackToTheLevels()
	{
		PlayerPrefs.SetString("idioma", "en");
		PlayerPrefs.SetInt("level", 0);
		Load("ins");
		Press("Start");
		Assert.True(Drawn("lifeBarI[3]"));
		Engine.Hold(KeyCode.DownArrow, 0.6f);
		Engine.Run(1.2f);
		Assert.True(Drawn("lifeBarI[2]"));
		Engine.Hold(KeyCode.UpArrow, 2.5f);
		Engine.Run(1);
		Assert.True(Drawn("lifeBarI[1]"));
		Engine.Run(6);
		Assert.Equal("selectlevel", Engine.CurrentScene);
		Assert.Equal("", PlayerPrefs.GetString("n2"));
	}

	[Fact]
	public void OnlyLevelOneShowsTheSynopsisWithTimeStopped()
	{
		PlayerPrefs.SetInt("level", 1);
		Load("ins");
		Assert.DoesNotContain("Help Nimbus", Shown);
		Assert.Equal(1, Time.timeScale);
		Engine.Hold(KeyCode.RightArrow, 0.5f);
		Assert.True(At(GameObject.Find("Nimbus")).x > 1.5f);
	}

	/// <summary>Clicks the card the camera sees nearest, after picking the solution for its problem (or another one) and waiting.</summary>
	static void Match(bool right, float wait)
	{
		GameObject card = GameObject.FindGameObjectsWithTag("message").OrderBy(c => At(c).z).First();
		// The digit at index 9 of the card's texture name, minus '0', gives the problem number
		// 0–5.
		int k = card.renderer.material.mainTexture.name[9] - '0';
		string[] sol = { "Plant trees", "Recycle", "Take the bus", "Save water", "Solar panels", "Turn off the lights" };
		// A wrong pick takes the next solution, wrapping around. Problem 3 gets Solar panels
		// instead of Save water, and problem 5 wraps to Plant trees.
		Press(sol[right ? k : (k + 1) % 6]);
		Engine.Run(wait);
		// WorldToScreenPoint counts y from the bottom, so Screen.height - p.y gives the GUI's
		// top-left y.
		Vector3 p = Camera.main.WorldToScreenPoint(At(card));
		Engine.Click(p.x, Screen.height - p.y);
	}

	[Fact]
	public void MatchingGameScoresBySpeedCoolsAWrongSolutionDownAndShowsTheScore()
	{
		PlayerPrefs.SetString("idioma", "en");
		Load("insA");
		Assert.Empty(GameObject.FindGameObjectsWithTag("message"));
		Press("iniciarI");
		Assert.Equal(6, GameObject.FindGameObjectsWithTag("message").Length);
		// The score drops with the wait. It gives 100 at once, then +50 after 2 s, +25 after 6 s
		// and +5 after 10.5 s, for totals of 150, 175 and 180.
		Match(true, 0);
		Assert.True(Has("100 pts"));
		Match(true, 2);
		Assert.True(Has("150 pts"));
		Match(true, 6);
		Assert.True(Has("175 pts"));
		Match(true, 10.5f);
		Assert.True(Has("180 pts"));
		Match(false, 0);
		Assert.True(Has("180 pts") && Has("00:30") && Has("0"));
		string cooled = Engine.Gui.First(g => g.Text == "0").Rect.ToString();
		Center(Engine.Gui.First(g => g.Kind == "Button" && g.Rect.ToString() == cooled).Rect);
		Assert.True(Has("Solution:  "));
		Engine.Run(31);
		Assert.False(Has("00:30") || Has("0"));
		Engine.Run(7);
		Assert.True(Has("180") && Has("Excellent"));
		Press("reiniciarI");
		Engine.Frame();
		Assert.Equal("administrador", Engine.CurrentScene);
	}
}
