// Scene extras: the scripts whose scene the files don't name, each on an object as a scene holds it.
using UnityEngine;

static partial class Scenes
{
	static void Extras()
	{
		Engine.RegisterScene("extras", () =>
		{
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
			Add<background>("Background").back = Tex("back");
			Add<drawMap>("Draw Map").map = Tex("map");
			Add<fadeTextures>("Fade Textures").crossfadeDuration = 2f;

			GUITexture backdrop = Add<GUITexture>("Backdrop");
			backdrop.texture = new Texture2D(1024, 1024) { name = "texture" };
			backdrop.transform.position = new Vector3(0.5f, 0.5f, 0);
			backdrop.transform.localScale = Vector3.zero;
			backdrop.gameObject.AddComponent<GUITextureSize>();

			GameObject plane = GameObject.CreatePrimitive(PrimitiveType.Plane);
			plane.name = "Blur Plane";
			plane.transform.position = new Vector3(0, 0, 10);
			plane.transform.rotation = Quaternion.Euler(-90, 0, 0);
			plane.renderer.material = new Material(Shader.Find("Custom/BlurEffect")) { name = "Blur" };
			plane.AddComponent<BlurControl>();

			GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
			cube.name = "Cube";
			cube.transform.position = new Vector3(2, 1, 0);
			cube.AddComponent<XScaleModifayer>().XMaxSize = 10f;

			Add<magnifyingGlass>("Magnifying Glass").screenShot = Tex("screenShot");
			Add<getActualTemp>("Actual Temp");
			estAutoCR est = Add<estAutoCR>("Est Auto CR");
			est.back = Tex("back");
			est.infoT = Tex("infoT");
			est.cerrar = Styled("cerrar");
			est.infoS = string.Empty;
			noData nd = Add<noData>("No Data");
			nd.back = Tex("back");
			nd.cerrar = Styled("cerrar");
			nd.label = new GUIStyle { wordWrap = true, alignment = TextAnchor.MiddleCenter };
			nd.message = "No hay datos disponibles en este momento. Intente de nuevo más tarde.";
			nd.show = true;

			GUITexture mapTexture = Add<GUITexture>("Map");
			mapTexture.texture = new Texture2D(512, 512) { name = "texture" };
			mapTexture.pixelInset = new Rect(-256, -256, 512, 512);
			mapTexture.transform.position = new Vector3(0.5f, 0.5f, 1);
			mapTexture.transform.localScale = Vector3.zero;
			OnlineMaps map = mapTexture.gameObject.AddComponent<OnlineMaps>();
			map.width = 512;
			map.height = 512;
			map.position = new Vector2(-84.2f, 9.8f);
			map.zoom = 7;
			Texture2D pin = new Texture2D(32, 32) { name = "markerTexture" };
			map.markers = new[]
			{
				new OnlineMapsMarker { label = "San José", position = new Vector2(-84.0833f, 9.9333f), texture = pin },
				new OnlineMapsMarker { label = "Liberia", position = new Vector2(-85.4378f, 10.6346f), texture = pin },
				new OnlineMapsMarker { label = "Limón", position = new Vector2(-83.0333f, 9.9907f), texture = pin },
				new OnlineMapsMarker { label = "Puntarenas", position = new Vector2(-84.8333f, 9.9763f), texture = pin },
			};
			mapTexture.gameObject.AddComponent<OnlineMapsGUITextureControl>();

			// The calls that other scripts make of these library scripts, as a short example.
			GameObject anchored = GameObject.CreatePrimitive(PrimitiveType.Cube);
			anchored.name = "Anchored Cube";
			ExtrasKeys keys = anchored.AddComponent<ExtrasKeys>();
			keys.fade = GameObject.Find("Fade Textures");
			keys.marine = Marine(map);
		});
	}
}

/// <summary>
/// The example's caller of the library scripts in scene extras: at Start it places its object at the
/// upper right corner (ScreenPlacementExtension); D opens a native dialog and prints its answer, F
/// sends the fade a new background, M adds the marine areas to the map (marineCR.createAll).
/// </summary>
class ExtrasKeys : MonoBehaviour
{
	public GameObject fade;
	public marineCR marine;
	int backgrounds;

	void Start()
	{
		gameObject.ScreenPlacement(ScreenPosition.UpperRight, new Vector2(60, 60));
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.D))
			AndroidDialog.Create("Alerta", "¿Desea recibir las alertas del tiempo?").OnComplete = r => print("OnComplete: " + r);
		if (Input.GetKeyDown(KeyCode.F))
			fade.SendMessage("NewBackground", new Texture2D(1024, 768) { name = "fondo" + ++backgrounds });
		if (Input.GetKeyDown(KeyCode.M))
			marine.createAll();
	}
}
