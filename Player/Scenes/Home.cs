// Scenes intro and main_menu (the home screen: temperature, menu, search, settings, five-day forecast,
// alert, orientation and push registration), with their inspector values.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Registers intro, which Program loads when started without an argument, and main_menu. Both
	/// get an orientationConfig with autoRoation off; they differ only in isIntro.
	/// </summary>
	static void Home()
	{
		// Returns a fresh white, wrapped, centred style on each call, so no two labels share one.
		GUIStyle Text() => new GUIStyle { wordWrap = true, alignment = TextAnchor.MiddleCenter, normal = { textColor = Color.white } };
		orientationConfig Orientation(bool isIntro)
		{
			orientationConfig o = Add<orientationConfig>("Orientation");
			o.autoRoation = false;
			o.isIntro = isIntro;
			return o;
		}

		Engine.RegisterScene("intro", () =>
		{
			Orientation(true);
			intro i = Add<intro>("Intro");
			i.fadeTexture = Tex("fadeTexture");
			i.back = Tex("back");
			i.backP = Tex("backP");
		});

		Engine.RegisterScene("main_menu", () =>
		{
			Orientation(false);
			GameObject home = new GameObject("Main Menu");
			apiTemp2 api2 = home.AddComponent<apiTemp2>();
			api2.pro = new[] { "San José", "Alajuela", "Cartago", "Heredia", "Guanacaste", "Puntarenas", "Limón" };
			// pro2 holds the same provinces in the same order with spaces turned to '+', so "San
			// José" becomes "San+José".
			api2.pro2 = api2.pro.Select(p => p.Replace(' ', '+')).ToArray();
			// apiTemp shares the Main Menu object with apiTemp2 and mainMenu, and it receives
			// apiTemp2 through its api field. mainMenu gets apiTemp2 directly, while tempSearch
			// gets apiTemp.
			apiTemp api = home.AddComponent<apiTemp>();
			api.api = api2;

			config cfg = Add<config>("Config");
			cfg.back = Tex("back");
			cfg.backP = Tex("backP");
			cfg.c = Tex("c");
			cfg.c2 = Tex("c2");
			cfg.f = Tex("f");
			cfg.f2 = Tex("f2");
			cfg.es = Tex("es");
			cfg.es2 = Tex("es2");
			cfg.ing = Tex("ing");
			cfg.ing2 = Tex("ing2");
			cfg.contacto = "Instituto Meteorológico Nacional · Tel. 2222-5616 · San José, Costa Rica";
			cfg.label = Text();
			cfg.close = Styled("close");
			// The object is filled in first and then deactivated. Unity sends an inactive object's
			// components no Update or OnGUI calls, and mainMenu keeps the object in its config
			// field.
			cfg.gameObject.SetActive(false);

			mainMenu m = home.AddComponent<mainMenu>();
			m.fondo = Tex("fondo");
			m.fondoP = Tex("fondoP");
			m.fondoB = Tex("fondoB");
			m.fondoBI = Tex("fondoBI");
			m.fondoBP = Tex("fondoBP");
			m.fondoBIP = Tex("fondoBIP");
			m.fondosT = Texs("fondosT", 5);
			m.fondosT2 = Texs("fondosT2", 5);
			m.fondosT3 = Texs("fondosT3", 5);
			m.fondosTP = Texs("fondosTP", 5);
			m.fondosT2P = Texs("fondosT2P", 5);
			m.fondosT3P = Texs("fondosT3P", 5);
			m.iconsT = Texs("iconsT", 5);
			m.label = Text();
			m.labelf = Text();
			m.close = Styled("close");
			m.retry = Tex("retry");
			m.retryI = Tex("retryI");
			m.cSJ = "San José";
			m.cL = "Limón";
			m.config = cfg.gameObject;
			m.api = api2;

			tempSearch s = Add<tempSearch>("Search");
			s.showS = false;
			s.api = api;
			s.back = Tex("back");
			s.backI = Tex("backI");
			s.backP = Tex("backP");
			s.backIP = Tex("backIP");
			s.backR = Tex("backR");
			s.label = Text();
			s.textfield = new GUIStyle();
			s.close = Styled("close");

			GameObject fore = new GameObject("Forecast");
			// The forecast gets all fifteen stations. Its text lists start empty, not null.
			fore.AddComponent<locsExtend>().locs = Stations();
			extendFore ef = fore.AddComponent<extendFore>();
			ef.forecast = Strings(0);
			ef.amP = Strings(0);
			ef.pmP = Strings(0);
			ef.mag = new List<float>();
			ef.back = Tex("back");
			ef.backI = Tex("backI");
			ef.backP = Tex("backP");
			ef.backIP = Tex("backIP");
			ef.pointE = Tex("pointE");
			ef.pointF = Tex("pointF");
			ef.maT = "Máx";
			ef.miT = "Mín";
			ef.labelAct = Text();

			showAlertM a = Add<showAlertM>("Alert");
			a.fondo = Tex("fondo");
			a.fondoI = Tex("fondoI");
			a.fondoP = Tex("fondoP");
			a.fondoIP = Tex("fondoIP");
			a.button = Styled("button");
			a.label = new GUIStyle { wordWrap = true, normal = { textColor = Color.white } };
			a.close = Styled("close");

			Add<notifications>("Notifications");
		});
	}
}
