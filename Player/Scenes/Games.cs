// Scenes calculadora, selectGame, trivia, selectlevel, ins (the Nimbus game), finNimbus and
// insA/administrador (the matching game), with their inspector values.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Registers each game scene's builder under its name. The names must stay as written, since
	/// scripts load scenes by these strings; NGameController, for one, loads "finNimbus" and
	/// "selectlevel".
	/// </summary>
	static void Games()
	{
		// Returns a fresh style on each call, so no two fields share one instance, and changing
		// one label's style leaves the others alone.
		GUIStyle Wrapped() => new GUIStyle { wordWrap = true, alignment = TextAnchor.MiddleCenter };
		// The "MainCamera" tag is what Unity's Camera.main looks for, so a scene that calls this
		// gets its main camera here.
		GameObject MainCamera(Vector3 at, float fov)
		{
			GameObject c = new GameObject("Main Camera") { tag = "MainCamera" };
			c.AddComponent<Camera>().fieldOfView = fov;
			c.transform.position = at;
			return c;
		}
		// The parent is set before the position, so at is a world position. size is a local scale,
		// relative to the parent when one is given, as for the matching cards under World.
		GameObject Cube(string name, string tag, Vector3 at, Vector3 size, Transform parent = null)
		{
			GameObject o = GameObject.CreatePrimitive(PrimitiveType.Cube);
			o.name = name;
			o.tag = tag;
			o.transform.parent = parent;
			o.transform.position = at;
			o.transform.localScale = size;
			return o;
		}
		// Leaving out the options gives an empty array through params, not null, as for the
		// questions with no listed answers.
		preguntas Q(string q, params string[] o) => new preguntas { pregunta = q, options = o };

		Engine.RegisterScene("calculadora", () =>
		{
			calculatorGUI c = Add<calculatorGUI>("Calculator");
			c.back = Tex("back");
			c.medidor = Tex("medidor");
			c.medidor2 = Tex("medidor2");
			c.aguja = Tex("aguja");
			// There are thirteen questions. questI below repeats them in English in the same
			// order, and each English option list keeps the Spanish order, so an index means the
			// same question and answer in both languages.
			c.quest = new[]
			{
				Q("¿Cuántas personas viven en su casa?"),
				Q("¿Cuántos colones paga de electricidad al mes?"),
				Q("¿Tiene vehículo?", "Sí", "No"),
				Q("¿Qué combustible usa su vehículo?", "Diésel", "Gasolina", "Gas LPG", "Biodiésel"),
				Q("¿Cuántos colones gasta en combustible por semana?"),
				Q("¿Cuántos kilómetros viaja en autobús al día?"),
				Q("¿Cocina con gas?", "Sí", "No"),
				Q("¿Cuántos colones gasta en gas al mes?"),
				Q("¿Separa y recicla sus desechos?", "No", "Sí", "A veces"),
				Q("¿Apaga las luces que no usa?", "Sí", "No"),
				Q("¿Usa bolsas reutilizables?", "Sí", "No"),
				Q("¿Cuántos árboles ha sembrado este año?"),
				Q("¿Cuántos aparatos deja conectados sin usar?"),
			};
			c.questI = new[]
			{
				Q("How many people live in your home?"),
				Q("How many colones do you pay for electricity a month?"),
				Q("Do you have a vehicle?", "Yes", "No"),
				Q("What fuel does your vehicle use?", "Diesel", "Gasoline", "LPG", "Biodiesel"),
				Q("How many colones do you spend on fuel a week?"),
				Q("How many kilometres do you travel by bus a day?"),
				Q("Do you cook with gas?", "Yes", "No"),
				Q("How many colones do you spend on gas a month?"),
				Q("Do you sort and recycle your waste?", "No", "Yes", "Sometimes"),
				Q("Do you turn off the lights you don't use?", "Yes", "No"),
				Q("Do you use reusable bags?", "Yes", "No"),
				Q("How many trees have you planted this year?"),
				Q("How many appliances do you leave plugged in unused?"),
			};
			c.fondo = Tex("fondo");
			c.fondoI = Tex("fondoI");
			c.button = Wrapped();
			c.label = Wrapped();
			c.regresar = Styled("regresar");
			c.T = new termometro { baset = Tex("baset"), barrat = Tex("barrat"), puntat = Tex("puntat"), bolat = Tex("bolat"), sobret = Tex("sobret") };
			c.labelIns = Wrapped();
			c.buttonIns = Styled("buttonIns");
			c.buttonInsI = Tex("buttonInsI");
			c.close = Styled("close");
			c.backIns = Tex("backIns");
			c.backInsI = Tex("backInsI");
			c.backs = Texs("backs", 4);
			// There are eight hints in Spanish. informacionI holds the same eight in English in
			// the same order, and posTM below also has eight values.
			c.informacion = new[]
			{
				"Responda las preguntas para conocer su huella de carbono.",
				"La electricidad de Costa Rica es casi toda renovable.",
				"Compartir el carro reduce las emisiones.",
				"El diésel emite más CO₂ por litro que la gasolina.",
				"Revise la presión de las llantas para gastar menos combustible.",
				"El autobús reparte sus emisiones entre muchos pasajeros.",
				"Tape las ollas al cocinar para ahorrar gas.",
				"Reciclar evita emisiones de los rellenos sanitarios.",
			};
			c.informacionI = new[]
			{
				"Answer the questions to learn your carbon footprint.",
				"Costa Rica's electricity is almost all renewable.",
				"Car sharing cuts emissions.",
				"Diesel emits more CO₂ per litre than gasoline.",
				"Check your tyre pressure to use less fuel.",
				"A bus shares its emissions among many passengers.",
				"Cover your pots when cooking to save gas.",
				"Recycling avoids landfill emissions.",
			};
			c.posTM = new[] { 51f, 80f, 110f, 140f, 170f, 200f, 230f, 260f };
			c.again = Styled("again");
			c.againI = Tex("againI");
			c.textField = new GUIStyle { alignment = TextAnchor.MiddleCenter };
			c.next = Styled("next");
			c.unc1 = Add<AudioSource>("unc1");
			c.unc2 = Add<AudioSource>("unc2");
			c.unc3 = Add<AudioSource>("unc3");
			c.graSym = "°";
		});

		Engine.RegisterScene("selectGame", () =>
		{
			menuGames m = Add<menuGames>("Menu Games");
			m.back = Tex("back");
			m.backI = Tex("backI");
			m.close = Styled("close");
		});

		// This is built by hand instead of with Add, so that loadQuest and trivia share one
		// GameObject and can find each other through GetComponent.
		Engine.RegisterScene("trivia", () =>
		{
			GameObject g = new GameObject("Trivia");
			g.AddComponent<loadQuest>();
			trivia t = g.AddComponent<trivia>();
			t.textureBackground = Tex("textureBackground");
			t.texturasA = Texs("texturasA", 11);
			t.texturasB = Texs("texturasB", 11);
			t.quest = new List<preguntasT>();
			t.quest30 = new List<preguntasT>();
			t.label = Wrapped();
			t.label2 = Wrapped();
			t.button = Wrapped();
			t.backSyn = Tex("backSyn");
			t.synopsis = "Contesta 30 preguntas sobre el tiempo y el clima. Cada tres respuestas el paisaje cambia: mejora si aciertas y empeora si fallas.";
			t.synopsisI = "Answer 30 questions about weather and climate. Every three answers the landscape changes: it gets better when you are right and worse when you are wrong.";
			t.iniciar = Styled("iniciar");
			t.iniciarI = Tex("iniciarI");
			t.reiniciar = Styled("reiniciar");
			t.reiniciarI = Tex("reiniciarI");
			t.salir = Styled("salir");
			t.salirI = Tex("salirI");
			t.gG = Tex("gG");
			t.gGI = Tex("gGI");
			t.gB = Tex("gB");
			t.gBI = Tex("gBI");
			t.nI = Tex("nI");
			t.nII = Tex("nII");
			t.close = Styled("close");
		});

		Engine.RegisterScene("selectlevel", () =>
		{
			selectLevel s = Add<selectLevel>("Select Level");
			// There are five level buttons, matching the five level configurations in scene ins.
			// Only the first starts with the unblock background; the rest start with block.
			// NGameController.takeGood unlocks the keys n2 to n5 as levels are finished.
			s.button = new GUIStyle[5];
			for (int i = 0; i < 5; i++) s.button[i] = Styled(i == 0 ? "unblock" : "block");
			s.back = Tex("back");
			s.backI = Tex("backI");
			s.unblock = Tex("unblock");
			s.close = Styled("close");
		});

		Engine.RegisterScene("ins", () =>
		{
			GameObject nimbus = Cube("Nimbus", "Player", Vector3.zero, Vector3.one);
			nimbus.AddComponent<Rigidbody>();
			NimbusController nc = nimbus.AddComponent<NimbusController>();
			nc.nimbus = nimbus.AddComponent<Animation>();
			nc.lifeBar = Texs("lifeBar", 4);
			nc.lifeBarI = Texs("lifeBarI", 4);
			nimbus.AddComponent<ThirdPersonController>();
			// CamPos is a child of Nimbus at local (0, 6, -10). Nimbus is at the origin and
			// unrotated, so that is also world (0, 6, -10) with a 25° pitch, exactly where the
			// main camera starts below.
			GameObject camPos = new GameObject("CamPos");
			camPos.transform.parent = nimbus.transform;
			camPos.transform.localPosition = new Vector3(0, 6, -10);
			camPos.transform.rotation = Quaternion.Euler(25, 0, 0);
			MainCamera(new Vector3(0, 6, -10), 60).AddComponent<CameraControl>().transform.rotation = Quaternion.Euler(25, 0, 0);

			touchButtons fire = Add<touchButtons>("Fire");
			fire.gameObject.AddComponent<GUITexture>().texture = Tex("fire");
			// This is a 128-pixel square centred on its anchor. The legacy GUITexture reads its
			// position in viewport coordinates, so (0.9, 0.15) is near the lower right, and a zero
			// scale leaves the pixel inset alone to size it.
			fire.guiTexture.pixelInset = new Rect(-64, -64, 128, 128);
			fire.transform.position = new Vector3(0.9f, 0.15f, 0);
			fire.transform.localScale = Vector3.zero;
			// The weapon is a child of Nimbus, half a unit up and one unit ahead, so it moves and
			// turns with the player. It starts with no ammunition.
			weapon w = Add<weapon>("Weapon");
			w.transform.parent = nimbus.transform;
			w.transform.localPosition = new Vector3(0, 0.5f, 1);
			w.ammoCount = 0;
			w.s = fire;
			// Prefabs: active objects kept off-scene, apart, as assets are.
			GameObject rayo = Cube("rayo", "rayo", new Vector3(0, -1000, 0), Vector3.one * 0.5f);
			rayo.collider.isTrigger = true;
			w.projectile = rayo.AddComponent<Rigidbody>();

			// Makes an item prefab named and tagged by tag, at y -1000 with its own x so that no
			// two overlap. Good and bad items also get a child TextMesh 1.5 units above, handed to
			// getTM. Item("take", 30) gives a bare trigger cube at (30, -1000, 0).
			GameObject Item(string tag, float x)
			{
				GameObject o = Cube(tag, tag, new Vector3(x, -1000, 0), Vector3.one);
				o.collider.isTrigger = true;
				if (tag == "take") return o;
				TextMesh tm = new GameObject("Text").AddComponent<TextMesh>();
				tm.transform.parent = o.transform;
				tm.transform.localPosition = new Vector3(0, 1.5f, 0);
				o.AddComponent<getTM>().t = tm;
				return o;
			}
			GenerateNimbus gn = Add<GenerateNimbus>("Generate Nimbus");
			gn.good = Item("good", 10);
			gn.bad = Item("bad", 20);
			gn.take = Item("take", 30);
			GameObject enemy = Cube("enemy", "enemy", new Vector3(40, -1000, 0), new Vector3(1.5f, 2, 1));
			EFollow ef = enemy.AddComponent<EFollow>();
			ef.anim = enemy.AddComponent<Animation>();
			ef.faceTexture = Texs("faceTexture", 2);
			ef.body = enemy;
			gn.enemy = enemy;

			// There are six good deeds and four bad ones, each split into one or two lines. The
			// English arrays keep the Spanish order.
			string[][] goodEs = { new[] { "Sembrar", "árboles" }, new[] { "Usar el", "autobús" }, new[] { "Reciclar" }, new[] { "Apagar", "las luces" }, new[] { "Ir en", "bicicleta" }, new[] { "Ahorrar", "agua" } };
			string[][] goodEn = { new[] { "Plant", "trees" }, new[] { "Take the", "bus" }, new[] { "Recycle" }, new[] { "Turn off", "the lights" }, new[] { "Ride a", "bike" }, new[] { "Save", "water" } };
			string[][] badEs = { new[] { "Quemar", "basura" }, new[] { "Talar", "bosques" }, new[] { "Tirar", "plástico" }, new[] { "Desperdiciar", "agua" } };
			string[][] badEn = { new[] { "Burn", "rubbish" }, new[] { "Cut down", "forests" }, new[] { "Throw away", "plastic" }, new[] { "Waste", "water" } };
			Transform Pos(string name, float x, float z) { Transform p = new GameObject(name).transform; p.position = new Vector3(x, 0, z); return p; }
			// Cycles through the lines with i % lines.Length. Seven good texts from six deeds give
			// deeds 0 to 5, then deed 0 again. Repeated entries hold the same string array
			// instance.
			ctext[] Texts(string[][] lines, int n) { var t = new ctext[n]; for (int i = 0; i < n; i++) t[i] = new ctext { text = lines[i % lines.Length] }; return t; }
			gn.confs = new conf[5];
			for (int l = 0; l < 5; l++)
			{
				// Counts grow with the level through integer division. For l = 0 to 4, goods are
				// 3, 4, 5, 6, 7, and bads and enemies are 1, 1, 2, 2, 3.
				int goods = 3 + l, bads = 1 + l / 2, enemies = 1 + l / 2;
				conf c = gn.confs[l] = new conf { level = "Nivel " + (l + 1), goodPos = new Transform[goods], badPos = new Transform[bads], enemyPos = new Transform[enemies], rayos = new[] { Pos("rayos", -3, 0) } };
				// Good spots run along x every 3 units and bad ones along -z. Enemies run along z
				// 14, every 10 units from x -2. At l = 4 that gives goods at x 3 to 21, bads at z
				// -3, -6, -9 and enemies at x -2, 8, 18. Each level makes its own objects.
				for (int i = 0; i < goods; i++) c.goodPos[i] = Pos("goodPos", 3 * (i + 1), 0);
				for (int i = 0; i < bads; i++) c.badPos[i] = Pos("badPos", 0, -3 * (i + 1));
				for (int i = 0; i < enemies; i++) c.enemyPos[i] = Pos("enemyPos", -2 + 10 * i, 14);
				c.goodText = Texts(goodEs, goods);
				c.goodTextI = Texts(goodEn, goods);
				c.badText = Texts(badEs, bads);
				c.badTextI = Texts(badEn, bads);
			}
			// In Awake, NGameController sets the static NGC. Its takeGood loads finNimbus once the
			// count of good items taken equals GenerateNimbus.GN.goods.
			Add<NGameController>("Game Controller");

			nimbusSyn syn = Add<nimbusSyn>("Synopsis");
			syn.back = Tex("back");
			syn.synopsis = "Ayuda a Nimbus a recoger las buenas acciones por el clima. Evita las malas y a los enemigos; los rayos te dan disparos (barra espaciadora).";
			syn.synopsisI = "Help Nimbus collect the good deeds for the climate. Avoid the bad ones and the enemies; lightning gives you shots (space bar).";
			syn.label = Wrapped();

			pause1 p = Add<pause1>("Pause");
			p.buttonP = Styled("buttonP");
			p.continuar = Tex("continuar");
			p.continuarI = Tex("continuarI");
			p.salir = Tex("salir");
			p.salirI = Tex("salirI");
			p.pauTex = Tex("pauTex");
			p.pauTexI = Tex("pauTexI");
		});

		Engine.RegisterScene("finNimbus", () =>
		{
			finNimbus f = Add<finNimbus>("Fin Nimbus");
			f.back = Tex("back");
			f.backI = Tex("backI");
			f.exit = Styled("exit");
			f.exitI = Tex("exitI");
		});

		// One builder is shared by insA and administrador, so both names load the same matching
		// scene.
		void Matching()
		{
			MainCamera(new Vector3(0, 0, -60), 12);
			rotateWorld world = Add<rotateWorld>("World");
			world.button = new GUIStyle();
			world.backSyn = Tex("backSyn");
			world.synopsis = "Elige una solución y toca el problema que resuelve. Cuanto más rápido, más puntos; una solución equivocada espera 30 segundos.";
			world.synopsisI = "Choose a solution and touch the problem it solves. The faster, the more points; a wrong solution waits 30 seconds.";
			world.label = Wrapped();
			world.iniciar = Styled("iniciar");
			world.iniciarI = Tex("iniciarI");

			AGameController a = Add<AGameController>("Game Controller");
			a.message = new GameObject[9];
			for (int i = 0; i < 9; i++)
			{
				// The nine cards wind once around World: 40° apart (9 × 40 = 360), at radius 4,
				// one unit lower each step. Card 2, for example, sits at angle 80°, about (3.94,
				// 2, -0.69), turned -80° about y.
				float angle = i * 40 * Mathf.Deg2Rad;
				// Parenting to World means that turning World carries the cards with it.
				GameObject card = Cube("message", "message", new Vector3(4 * Mathf.Sin(angle), 4 - i, -4 * Mathf.Cos(angle)), new Vector3(1.6f, 0.6f, 0.1f), world.transform);
				card.transform.rotation = Quaternion.Euler(0, -i * 40, 0);
				card.AddComponent<message>();
				card.SetActive(false);
				a.message[i] = card;
			}
			// There are six problems, six solution buttons (button[0] to button[5]), six numbers
			// and six solution names in each language, all in the same order. The nine cards above
			// are a separate count.
			a.problems = Texs("problems", 6);
			a.mess6 = new List<GameObject>();
			a.panel = Tex("panel");
			a.upper = Tex("upper");
			a.button = new GUIStyle[6];
			for (int i = 0; i < 6; i++) a.button[i] = Styled("button[" + i + "]");
			a.label1 = Wrapped();
			a.label2 = Wrapped();
			a.label3 = Wrapped();
			a.labelP = Wrapped();
			a.reiniciar = Styled("reiniciar");
			a.reiniciarI = Tex("reiniciarI");
			a.salir = Styled("salir");
			a.salirI = Tex("salirI");
			a.backP = Tex("backP");
			a.backPI = Tex("backPI");
			a.nSolucion = new[] { "1", "2", "3", "4", "5", "6" };
			a.sT = "Solución";
			a.solNa = new[] { "Sembrar árboles", "Reciclar", "Usar el autobús", "Ahorrar agua", "Paneles solares", "Apagar las luces" };
			a.solNaI = new[] { "Plant trees", "Recycle", "Take the bus", "Save water", "Solar panels", "Turn off the lights" };

			pause p = Add<pause>("Pause");
			p.buttonP = Styled("buttonP");
			p.continuar = Tex("continuar");
			p.continuarI = Tex("continuarI");
			p.salir = Tex("salir");
			p.salirI = Tex("salirI");
			p.pauTex = Tex("pauTex");
			p.pauTexI = Tex("pauTexI");
		}
		Engine.RegisterScene("insA", Matching);
		Engine.RegisterScene("administrador", Matching);
	}
}
