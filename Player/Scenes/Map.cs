// The map scenes: mapa2 (regions, cities, weather reports, satellite, ephemerides) and Test (marine
// areas, stations and the alert on the map). The map is a 10x10 plane seen from a camera above it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static partial class Scenes
{
	/// <summary>A marker prefab kept off-scene (inactive): a small box the cursor's ray can hit.</summary>
	static GameObject MapPrefab(string name)
	{
		// Being inactive, the prefab itself is never drawn and runs no scripts. Its 0.1 box is a
		// hundredth of the 10-unit map side.
		var g = new GameObject(name);
		g.SetActive(false);
		g.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
		return g;
	}

	/// <summary>Costa Rica at zoom 8 on a 10x10 plane (turned so north is up), the camera above it.</summary>
	static OnlineMapsTextureControl MapView(OnlineMapsMarker3D[] markers)
	{
		// Rotated 90° about x, the camera looks straight down the -y axis at the map.
		var cam = Add<Camera>("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(2, 9.5f, 0.4f);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		var map = new GameObject("Map");
		// The 180° turn about y also flips local z. The box centre at local z -0.4 therefore lands
		// at world z 0.4, the same z as the camera.
		map.transform.rotation = Quaternion.Euler(0, 180, 0);
		map.AddComponent<MeshRenderer>();
		var box = map.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0, -0.4f);
		// This thin 10 × 10 slab is for the cursor's ray to hit, and it matches the map plane.
		box.size = new Vector3(10, 0.01f, 10);
		var api = map.AddComponent<OnlineMaps>();
		// x is longitude and y is latitude, the same order M3 uses in scene Test.
		api.position = new Vector2(-84.2f, 9.7f);
		api.zoom = 8;
		var control = map.AddComponent<OnlineMapsTextureControl>();
		control.markers3D = markers;
		return control;
	}

	/// <summary>
	/// Loc takes latitude before longitude, the reverse of the map's Vector2 order.
	/// </summary>
	static locations[] MarineAreas() => new[] { Loc("Golfo de Papagayo", 10.55, -85.85, 5), Loc("Golfo de Nicoya", 9.85, -84.95, 6), Loc("Pacífico Central", 9.25, -84.45, 8),
		Loc("Golfo Dulce", 8.55, -83.30, 9), Loc("Caribe Norte", 10.75, -83.55, 7), Loc("Caribe Sur", 9.75, -82.75, 7) };

	/// <summary>The marine areas' forecasts on the map api (scenes Test and extras).</summary>
	static marineCR Marine(OnlineMaps api)
	{
		// Each call adds a new marineCR GameObject. The six info entries follow the six marine
		// areas in order.
		var mcr = Add<marineCR>("marineCR");
		mcr.OM = api; mcr.locs = MarineAreas(); mcr.fondo = Tex("fondo"); mcr.markerTexture = Tex("markerTexture");
		mcr.button = new GUIStyle(); mcr.button2 = new GUIStyle(); mcr.cerrar = Styled("cerrar"); mcr.f = new Font { name = "f" };
		mcr.info = new[] {
			new infoM { condicion = "Mar picado, vientos fuertes", viento = "15-25", oleaje = "4-6", temperatura = "27" },
			new infoM { condicion = "Mar rizado", viento = "5-10", oleaje = "1-3", temperatura = "29" },
			new infoM { condicion = "Mar moderado, aguaceros aislados", viento = "8-12", oleaje = "3-5", temperatura = "29" },
			new infoM { condicion = "Mar en calma", viento = "3-8", oleaje = "1-2", temperatura = "30" },
			new infoM { condicion = "Mar moderado, lluvias", viento = "10-18", oleaje = "4-7", temperatura = "27" },
			new infoM { condicion = "Mar picado, lluvias", viento = "12-20", oleaje = "5-8", temperatura = "27" } };
		return mcr;
	}

	static void Map()
	{
		// mapa2 passes an empty marker array, not null, so the control starts with no 3D markers.
		Engine.RegisterScene("mapa2", () =>
		{
			var control = MapView(new OnlineMapsMarker3D[0]);
			var api = control.GetComponent<OnlineMaps>();
			control.gameObject.AddComponent<zoomMaps>();
			var marker = MapPrefab("marker");
			// Ten inactive icon prefabs, icono0 to icono9, are shared as one array by
			// getComentsPos and sendComentP. sendComentP's icons also number ten.
			var icons3 = Enumerable.Range(0, 10).Select(i => MapPrefab("icono" + i)).ToArray();

			var f = Add<footer>("footer");
			var rcr = Add<regionsCR>("regionsCR");
			var ccr = Add<citiesCR>("citiesCR");
			var gcp = Add<getComentsPos>("getComentsPos");
			var scp = Add<sendComentP>("Coment Pos");

			// Every map component gets the same OnlineMaps and texture control. regionsCR and
			// citiesCR share one marker prefab, and footer below holds all four.
			rcr.OM = api; rcr.OMTC = control; rcr.markerObject = marker; rcr.CCR = ccr; rcr.all = new List<getForecast>();
			rcr.locs = new[] { Loc("Valle Central", 9.95, -84.15, 1), Loc("Pacífico Norte", 10.45, -85.45, 5), Loc("Pacífico Central", 9.75, -84.65, 6),
				Loc("Pacífico Sur", 8.85, -83.35, 9), Loc("Zona Norte", 10.65, -84.45, 10), Loc("Caribe", 10.15, -83.45, 7) };
			ccr.OM = api; ccr.OMTC = control; ccr.markerObject = marker; ccr.all = new List<getForecastC>(); ccr.locs = Stations();
			gcp.OM = api; gcp.OMTC = control; gcp.icons3 = icons3; gcp.close = Styled("close");
			scp.OM = api; scp.OMTC = control; scp.GCP = gcp; scp.icons = Texs("icons", 10); scp.icons3 = icons3;

			f.api = api; f.OMTC = control; f.RCR = rcr; f.CCR = ccr; f.GCP = gcp; f.SCP = scp;
			// Strings fills each list with that many empty strings, so indices 0 to 28, or 0 to 4,
			// can be read at once.
			f.forecast = Strings(29); f.forecastC = Strings(29);
			f.amP = Strings(5); f.pmP = Strings(5); f.amPC = Strings(5); f.pmPC = Strings(5);
			f.back = Tex("back"); f.backI = Tex("backI"); f.backR = Tex("backR"); f.backRI = Tex("backRI");
			f.backSat = Tex("backSat"); f.backSatI = Tex("backSatI"); f.backEfe = Tex("backEfe"); f.backEfeI = Tex("backEfeI");
			f.buttons = Texs("buttons", 10); f.buttonsI = Texs("buttonsI", 10); f.buttonsAct = Texs("buttonsAct", 10); f.buttonsActI = Texs("buttonsActI", 10);
			f.euro = new Font { name = "euro" }; f.td = "Día"; f.grdSym = "°"; f.maT = "Máx"; f.miT = "Mín";
			f.footerP = Tex("footerP"); f.close = Styled("close"); f.labelAct = new GUIStyle();
			f.pointE = Tex("pointE"); f.pointF = Tex("pointF"); f.helpT = Tex("helpT"); f.helpTI = Tex("helpTI");
			f.cargandoT = Tex("cargandoT"); f.cargandoTI = Tex("cargandoTI");
			// This is the MeshRenderer that MapView added. It starts with mapR, and mapC is a
			// second material built the same way.
			f.mapCR = control.GetComponent<Renderer>();
			f.mapR = new Material(Shader.Find("Diffuse")) { name = "mapR", mainTexture = Tex("mapR") };
			f.mapC = new Material(Shader.Find("Diffuse")) { name = "mapC", mainTexture = Tex("mapC") };
			f.mapCR.material = f.mapR;
			f.efeText = new[] { "Salida", "Puesta" }; f.efeTextI = new[] { "Rise", "Set" };
			// Unlike the Strings lists, infoEfe's six entries start null.
			f.infoEfe = new string[6]; f.moonLaps = Texs("moonLaps", 8);
		});

		Engine.RegisterScene("Test", () =>
		{
			var marker = MapPrefab("marker");
			var marine = MarineAreas();
			var stations = Stations();
			OnlineMapsMarker3D M3(locations l, string tagC) => new OnlineMapsMarker3D { position = new Vector2((float)l.lon, (float)l.lat), prefab = marker, label = l.place, tagC = tagC };
			// This gives six marine markers tagged mar, fifteen stations tagged info and one alert
			// tagged alert: 22 markers in that order.
			var markers = marine.Select(l => M3(l, "mar")).Concat(stations.Select(l => M3(l, "info"))).Append(M3(Loc("Alerta amarilla", 10.4, -83.9, 0), "alert"));
			var control = MapView(markers.ToArray());

			// The marineCR stays in the scene on its own GameObject.
			Marine(control.GetComponent<OnlineMaps>());
			foreach (var s in stations)
			{
				// Each station gets one showInfo on an object named after the place, with the
				// numeric id as a string, such as "1" for San José.
				var info = Add<showInfo>(s.place);
				info.place = s.place; info.id = s.id.ToString();
			}
			// This object's name matches the alert marker's label above.
			Add<showAlert>("Alerta amarilla").mensaje = "Alerta amarilla: lluvias intensas en el Caribe y la Zona Norte por el paso de una onda tropical.";

			var f2 = Add<footer2>("footer2");
			f2.back = Tex("back"); f2.backI = Tex("backI"); f2.cargandoT = Tex("cargandoT"); f2.cargandoTI = Tex("cargandoTI"); f2.close = Styled("close");
		});
	}
}
