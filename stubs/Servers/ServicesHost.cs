// Stand-in for the web services the scripts call (none can be had here): Google's geocoder, Yahoo's
// place search (YQL) and the weather institute's services at weather-feed, weather-data, forecast,
// alerts, reports and push .example. One HTTP proxy on 127.0.0.1: it routes each proxy-form request on
// its host and path and answers from the stored data in data/ and the request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class ServicesHost : IDisposable {
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;
	// [0] Spanish, [1] English.
	static readonly string[][] weekdays = {
		new string[]{"Dom", "Lun", "Mar", "Mié", "Jue", "Vie", "Sáb"},
		new string[]{"Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat"}};
	static readonly string[][] phases = {
		new string[]{"Luna nueva", "Luna creciente", "Cuarto creciente", "Gibosa creciente", "Luna llena", "Gibosa menguante", "Cuarto menguante", "Luna menguante"},
		new string[]{"New Moon", "Waxing Crescent", "First Quarter", "Waxing Gibbous", "Full Moon", "Waning Gibbous", "Last Quarter", "Waning Crescent"}};
	static readonly Dictionary<string, string> condEs = new Dictionary<string, string>{
		{"Sunny", "Soleado"}, {"Fair", "Despejado"}, {"Mostly Cloudy", "Mayormente nublado"}, {"Partly Cloudy", "Parcialmente nublado"},
		{"Cloudy", "Nublado"}, {"Rain", "Lluvia"}, {"Light Rain", "Lluvia ligera"}, {"Drizzle", "Llovizna"}, {"Thunderstorm", "Tormenta eléctrica"}};
	const double synodic = 29.530588853;

	int port;
	string dir;
	TcpListener listener;
	// Reports as stored: icon|lon|lat|comment|HH:mm|code.
	List<string> reports;

	public ServicesHost(int port, string dataDir){
		this.port = port;
		dir = dataDir;
		reports = rows("reports.txt").Select(r => string.Join("|", r)).ToList();
	}

	public void Start(){
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(serve){IsBackground = true}.Start();
	}

	public void Stop(){
		if (listener != null) listener.Stop();
		listener = null;
	}

	public void Dispose(){
		Stop();
	}

	/// <summary>One request a connection: the proxy-form request line "GET http://host/path?query HTTP/1.1"
	/// names the service; the answer is sent and the connection closed.</summary>
	void serve(){
		TcpListener l = listener;
		while (true){
			TcpClient c;
			try { c = l.AcceptTcpClient(); } catch { return; }
			// A client that hangs up early (play's port probe) only ends its own connection.
			try {
				using (c)
				using (NetworkStream n = c.GetStream()){
					StreamReader r = new StreamReader(n, Encoding.ASCII);
					string[] line = (r.ReadLine() ?? string.Empty).Split(' ');
					while (!string.IsNullOrEmpty(r.ReadLine())){}
					string type = "text/plain; charset=utf-8", status = "200 OK";
					byte[] body;
					Uri url;
					try {
						body = line.Length > 1 && Uri.TryCreate(line[1], UriKind.Absolute, out url) ? answer(url, ref type) : null;
						if (body == null) status = "404 Not Found";
					} catch (Exception e){
						body = Encoding.UTF8.GetBytes(e.Message);
						status = "500 Internal Server Error";
					}
					body = body ?? new byte[0];
					byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
					n.Write(head, 0, head.Length);
					n.Write(body, 0, body.Length);
				}
			} catch (IOException){}
		}
	}

	/// <summary>The answer of one URL, null when there is none (404).</summary>
	byte[] answer(Uri url, ref string type){
		Dictionary<string, string> q = new Dictionary<string, string>();
		foreach (string kv in url.Query.TrimStart('?').Split('&')){
			int i = kv.IndexOf('=');
			if (i > 0) q[kv.Substring(0, i)] = Uri.UnescapeDataString(kv.Substring(i + 1).Replace('+', ' '));
		}
		int l = arg(q, "lan") == "es" ? 0 : 1;
		string text;
		switch (url.Host + url.AbsolutePath){
		case "maps.google.com/maps/api/geocode/xml":
			type = "text/xml; charset=utf-8";
			text = geocode(q);
			break;
		case "query.yahooapis.com/v1/public/yql":
			type = "text/xml; charset=utf-8";
			text = yql(arg(q, "q"));
			break;
		case "weather-feed.example/api/gettemp2.php":
		case "weather-data.example/gettemp2.php":
			text = temp(arg(q, "woeid"), arg(q, "grados") == "f");
			break;
		case "weather-feed.example/imn/getforec.php":
		case "forecast.example/api/getWDSL.php":
			text = forecast(arg(q, "id"), l);
			break;
		case "weather-feed.example/imn/getactci.php":
			text = today(arg(q, "id"), l);
			break;
		case "forecast.example/api/gettime.php":
		case "weather-feed.example/data/gettime.php":
			text = (l == 0 ? "Actualizado: " : "Updated: ") + DateTime.Today.ToString("dd/MM/yyyy", inv) + " " + rows("issued.txt")[0][0];
			break;
		case "weather-feed.example/data/getefe.php":
			text = ephemeris(l);
			break;
		case "weather-feed.example/data/satellite.php":
			return png(arg(q, "type") + ".png", ref type);
		case "weather-feed.example/data/satelliteanim.php":
			return png(arg(q, "type") + "_" + arg(q, "num") + ".png", ref type);
		case "alerts.example/weather/graftemp.php":
			return png("temp_" + arg(q, "id") + ".png", ref type);
		case "alerts.example/weather/grafprec.php":
			return png("prec_" + arg(q, "id") + ".png", ref type);
		case "alerts.example/weather/gettrivia.php":
			text = string.Concat(rows(arg(q, "idioma") == "es" ? "trivia_es.txt" : "trivia_en.txt").Select(r => string.Join("|", r) + "|"));
			break;
		case "alerts.example/weather/getalert.php":
			text = File.ReadAllText(Path.Combine(dir, "alert.txt")).Trim();
			text = text == string.Empty ? text : text + "|";
			break;
		case "reports.example/weather/addcomentp.php":
			string report = arg(q, "icono") + "|" + arg(q, "lon") + "|" + arg(q, "lat") + "|" + arg(q, "comentario") + "|" + DateTime.Now.ToString("HH:mm", inv) + "|" + arg(q, "codigo");
			reports.Add(report);
			File.AppendAllText(Path.Combine(dir, "reports.txt"), report + "\n");
			text = "ok";
			break;
		case "reports.example/weather/getcomentp.php":
			text = string.Concat(reports.Select(r => string.Join("|", r.Split('|').Take(5)) + "|"));
			break;
		case "push.example/imn/savedeva.php":
			File.AppendAllText(Path.Combine(dir, "tokens.txt"), arg(q, "token") + "\n");
			text = "ok";
			break;
		default:
			return null;
		}
		return text == null ? null : Encoding.UTF8.GetBytes(text);
	}

	static string arg(Dictionary<string, string> q, string key){
		string v;
		return q.TryGetValue(key, out v) ? v : string.Empty;
	}

	/// <summary>A data file's records: its lines split on '|', blank lines and '#' comments left out.</summary>
	List<string[]> rows(string file){
		string path = Path.Combine(dir, file);
		if (!File.Exists(path)) return new List<string[]>();
		return File.ReadAllLines(path).Where(s => s.Trim() != string.Empty && !s.StartsWith("#")).Select(s => s.Split('|')).ToList();
	}

	byte[] png(string file, ref string type){
		string path = Path.Combine(dir, "png", file);
		if (!File.Exists(path)) return null;
		type = "image/png";
		return File.ReadAllBytes(path);
	}

	/// <summary>Lower case, accents dropped, every run of other characters one space, a space each side.</summary>
	static string norm(string s){
		StringBuilder b = new StringBuilder(" ");
		foreach (char ch in s.Normalize(NormalizationForm.FormD)){
			if (CharUnicodeInfo.GetUnicodeCategory(ch) == UnicodeCategory.NonSpacingMark) continue;
			if (char.IsLetterOrDigit(ch)) b.Append(char.ToLowerInvariant(ch));
			else if (b[b.Length - 1] != ' ') b.Append(' ');
		}
		if (b[b.Length - 1] != ' ') b.Append(' ');
		return b.ToString();
	}

	// places.txt: name|province|lat|lon|place id|station id

	/// <summary>The places named in text, first named first; when none, the first place of each province named.</summary>
	List<string[]> named(string text){
		string t = norm(text);
		List<string[]> all = rows("places.txt");
		List<string[]> found = all.Where(p => t.Contains(norm(p[0]))).OrderBy(p => t.IndexOf(norm(p[0]))).ToList();
		if (found.Count == 0)
			found = all.Where(p => t.Contains(norm(p[1]))).GroupBy(p => p[1]).Select(g => g.First()).OrderBy(p => t.IndexOf(norm(p[1]))).ToList();
		return found;
	}

	string geocode(Dictionary<string, string> q){
		string[] p;
		if (q.ContainsKey("latlng")){
			string[] ll = q["latlng"].Split(',');
			double lat = double.Parse(ll[0], inv), lon = double.Parse(ll[1], inv), cos = Math.Cos(lat * Math.PI / 180);
			p = rows("places.txt").OrderBy(r => Math.Pow(double.Parse(r[2], inv) - lat, 2) + Math.Pow((double.Parse(r[3], inv) - lon) * cos, 2)).FirstOrDefault();
		}else{
			p = named(arg(q, "address")).FirstOrDefault();
		}
		if (p == null) return "<GeocodeResponse><status>ZERO_RESULTS</status></GeocodeResponse>";
		return "<GeocodeResponse><status>OK</status><result><formatted_address>" + esc(p[0] + ", " + p[1] + ", Costa Rica") + "</formatted_address>"
			+ "<geometry><location><lat>" + p[2] + "</lat><lng>" + p[3] + "</lng></location></geometry></result></GeocodeResponse>";
	}

	/// <summary>q is: select * from geo.places where text="T".</summary>
	string yql(string q){
		int a = q.IndexOf('"'), b = q.LastIndexOf('"');
		string t = b > a ? q.Substring(a + 1, b - a - 1) : q;
		return "<query><results>" + string.Concat(named(t).Select(p => "<place><woeid>" + p[4] + "</woeid><name>" + esc(p[0]) + "</name></place>")) + "</results></query>";
	}

	static string esc(string s){
		return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
	}

	// stations.txt: id|name|province|lat|lon|temp C|condition|humidity %|wind km/h|UV|night es|night en
	// forecast.txt: station|day|max C|min C|rain %|am es|pm es|am en|pm en

	string[] station(string id){
		return rows("stations.txt").FirstOrDefault(s => s[0] == id);
	}

	/// <summary>The place's station now: temp|condition|humidity|wind|Name, Costa Rica| (the name in plain ASCII, as the feed gives it).</summary>
	string temp(string woeid, bool f){
		string[] p = rows("places.txt").FirstOrDefault(r => r[4] == woeid);
		string[] s = p == null ? null : station(p[5]);
		if (s == null) return null;
		int c = int.Parse(s[5], inv);
		int t = f ? (int)Math.Round(c * 9 / 5.0 + 32) : c;
		string name = new string(p[0].Normalize(NormalizationForm.FormD).Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark).ToArray());
		return t + "|" + s[6] + "|" + s[7] + "|" + s[8] + "|" + name + ", Costa Rica|";
	}

	List<string[]> days(string id){
		return rows("forecast.txt").Where(r => r[0] == id).OrderBy(r => int.Parse(r[1], inv)).ToList();
	}

	/// <summary>The 29 fields: station, issue date, five day labels, province, lat, lon, then per day
	/// "am: ..; pm: ..", max, min and (the first four) rain %: the data's days 1-5, from the day after the issue date.</summary>
	string forecast(string id, int l){
		string[] s = station(id);
		if (s == null) return null;
		List<string> f = new List<string>{s[1], DateTime.Today.ToString("dd/MM/yyyy", inv)};
		for (int i = 0; i < 5; i++){
			DateTime d = DateTime.Today.AddDays(i + 1);
			f.Add(weekdays[l][(int)d.DayOfWeek] + " " + d.ToString("dd", inv));
		}
		f.Add(s[2]);
		f.Add(s[3]);
		f.Add(s[4]);
		List<string[]> ds = days(id);
		for (int i = 1; i <= 5; i++){
			f.Add("am: " + ds[i][5 + 2 * l] + "; pm: " + ds[i][6 + 2 * l]);
			f.Add(ds[i][2]);
			f.Add(ds[i][3]);
			if (i < 5) f.Add(ds[i][4]);
		}
		return string.Concat(f.Select(x => x + "|"));
	}

	/// <summary>Today: station|date|max|min|condition|morning|afternoon|night|UV|.</summary>
	string today(string id, int l){
		string[] s = station(id);
		if (s == null) return null;
		string[] d = days(id)[0];
		string cond = l == 0 ? condEs[s[6]] : s[6];
		return s[1] + "|" + DateTime.Today.ToString("dd/MM/yyyy", inv) + "|" + d[2] + "|" + d[3] + "|" + cond + "|"
			+ d[5 + 2 * l] + "|" + d[6 + 2 * l] + "|" + s[10 + l] + "|" + s[9] + "|";
	}

	/// <summary>Today at San José (UTC-6): sunrise|sunset|moonrise|moonset|phase name|phase index 0-7,
	/// six fields and no trailing '|' (footer stores every piece of the split by position).</summary>
	string ephemeris(int l){
		string[] sj = rows("places.txt")[0];
		double lat = double.Parse(sj[2], inv) * Math.PI / 180, lon = double.Parse(sj[3], inv);
		DateTime day = DateTime.Today;
		int n = day.DayOfYear;
		// Equation of time (minutes) and declination, then the hour angle of the sun 0.833° below the horizon.
		double b = 2 * Math.PI * (n - 81) / 365;
		double eot = 9.87 * Math.Sin(2 * b) - 7.53 * Math.Cos(b) - 1.5 * Math.Sin(b);
		double dec = 23.45 * Math.PI / 180 * Math.Sin(2 * Math.PI * (284 + n) / 365);
		double w = Math.Acos((Math.Sin(-0.833 * Math.PI / 180) - Math.Sin(lat) * Math.Sin(dec)) / (Math.Cos(lat) * Math.Cos(dec))) * 180 / Math.PI;
		// Solar noon in minutes of local time; the zone's meridian is 90° W.
		double noon = 720 - 4 * (lon + 90) - eot;
		double rise = noon - 4 * w, set = noon + 4 * w;
		// Moon's age from a known new moon (2000-01-06 18:14 UTC) at local noon; the moon rises and
		// sets later than the sun by its age's share of a day.
		double age = (day.AddHours(18) - new DateTime(2000, 1, 6, 18, 14, 0)).TotalDays % synodic;
		int ph = (int)Math.Floor(age / synodic * 8 + 0.5) % 8;
		double lag = age / synodic * 1440;
		return hm(rise) + "|" + hm(set) + "|" + hm(rise + lag) + "|" + hm(set + lag) + "|" + phases[l][ph] + "|" + ph;
	}

	static string hm(double minutes){
		int m = ((int)Math.Round(minutes) % 1440 + 1440) % 1440;
		return (m / 60).ToString("00", inv) + ":" + (m % 60).ToString("00", inv);
	}
}
