// Stand-in for the game's gateway (not the real one): reads the game's data tables (data/xml_config) it needs for prices, countdowns and rewards.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace GameServer
{
    public class VehicleRow { public int Id; public uint CreateTime; public int Gold, AcetCost; public List<int[]> Rewards = new List<int[]>(); }
    public class GarageRow { public int Id, AcetCost, Gold; public List<VehicleRow> Vehicles = new List<VehicleRow>(); }
    public class ItemRow { public int Id, AcetCost, Gold, Time; }
    public class MissionRow { public int Id, CreateTime, Gold; public double AcetCost; public List<int> Points = new List<int>(); public List<double> Acets = new List<double>(); public List<int> Tanks = new List<int>(); }
    public class TankRow { public int Id, Amount, FirstPoint, NormalPoint; }
    public class GoodsRow { public uint Id; public List<double> Value = new List<double>(); }

    public class GatewayTables
    {
        public List<GarageRow> Garages = new List<GarageRow>();
        public List<ItemRow> Items = new List<ItemRow>();
        public List<MissionRow> Missions = new List<MissionRow>();
        public List<TankRow> Tanks = new List<TankRow>();
        public List<GoodsRow> Goods = new List<GoodsRow>();
        public Dictionary<string, double> Costs = new Dictionary<string, double>();
        public Dictionary<string, string> Trade = new Dictionary<string, string>(); // first child of Transaction

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static int I(XmlNode n, string a) { int.TryParse(n.Attributes?[a]?.Value, NumberStyles.Integer, Inv, out var v); return v; }
        static double D(XmlNode n, string a) { double.TryParse(n.Attributes?[a]?.Value, NumberStyles.Float, Inv, out var v); return v; }
        static IEnumerable<string> List(string s) => (s ?? "").Replace("[", "").Replace("]", "").Split(',').Select(x => x.Trim());
        static IEnumerable<XmlElement> Kids(XmlNode n) => n == null ? Enumerable.Empty<XmlElement>() : n.ChildNodes.OfType<XmlElement>();

        public static GatewayTables Load(string dataDir, Action<string> log)
        {
            var t = new GatewayTables();
            void Try(string what, Action a) { try { a(); } catch (Exception e) { log?.Invoke("gateway: table " + what + " not loaded: " + e.Message); } }
            Try("appgarage", () =>
            {
                foreach (var g in Kids(Xml(dataDir, "appgarage")?.SelectSingleNode("garage")))
                {
                    var gr = new GarageRow { Id = I(g, "id"), AcetCost = I(g, "money"), Gold = I(g, "rmb") };
                    foreach (var v in Kids(g))
                    {
                        var vr = new VehicleRow { Id = I(v, "id"), Gold = I(v, "rmb"), AcetCost = I(v, "money") };
                        uint.TryParse(v.Attributes["createtime"]?.Value, out vr.CreateTime);
                        foreach (var part in (v.Attributes["reward"]?.Value ?? "").Replace("][", "&").Split('&'))
                        {
                            var f = part.Replace("[", "").Replace("]", "").Split('|')[0].Split(',');
                            if (f.Length < 3) continue;
                            var r = new int[3];
                            for (int k = 0; k < 3; k++) int.TryParse(f[k].Trim(), out r[k]);
                            vr.Rewards.Add(r);
                        }
                        gr.Vehicles.Add(vr);
                    }
                    t.Garages.Add(gr);
                }
            });
            Try("vehicleitem", () =>
            {
                var text = Text(dataDir, "vehicleitem");
                if (text == null) return;
                foreach (Match m in Regex.Matches(text, @"\{[^{}]*\}"))
                {
                    int Num(string key) { var mm = Regex.Match(m.Value, "\"" + key + "\"\\s*:\\s*(-?[0-9.]+)"); return mm.Success ? (int)double.Parse(mm.Groups[1].Value, Inv) : 0; }
                    if (!Regex.IsMatch(m.Value, "\"ID\"")) continue;
                    int time = Num("time"); if (time <= 0) time = Num("effecttime");
                    t.Items.Add(new ItemRow { Id = Num("ID"), AcetCost = Num("money"), Gold = Num("rmb"), Time = time });
                }
            });
            Try("acecomeback", () =>
            {
                foreach (var k in Kids(Xml(dataDir, "acecomeback")?.SelectSingleNode("acecomeback")))
                {
                    var m = new MissionRow { Id = I(k, "id"), CreateTime = I(k, "createtime"), AcetCost = D(k, "money"), Gold = I(k, "rmb") };
                    foreach (var s in List(k.Attributes["point"]?.Value)) { int.TryParse(s, out var v); m.Points.Add(v); }
                    foreach (var s in List(k.Attributes["acet"]?.Value)) { double.TryParse(s, NumberStyles.Float, Inv, out var v); m.Acets.Add(v); }
                    foreach (var s in List(k.Attributes["tankid"]?.Value)) { int.TryParse(s, out var v); m.Tanks.Add(v); }
                    t.Missions.Add(m);
                }
            });
            Try("tank", () =>
            {
                foreach (var k in Kids(Xml(dataDir, "tank")?.SelectSingleNode("tank")))
                    t.Tanks.Add(new TankRow { Id = I(k, "id"), Amount = I(k, "amount"), FirstPoint = I(k, "firstpointadd"), NormalPoint = I(k, "normalpointadd") });
            });
            Try("ItemData", () =>
            {
                foreach (var k in Kids(Xml(dataDir, "ItemData")?.SelectSingleNode("goods")))
                {
                    var g = new GoodsRow(); uint.TryParse(k.Attributes["id"]?.Value, out g.Id);
                    foreach (var s in List(k.Attributes["value"]?.Value)) { double.TryParse(s, NumberStyles.Float, Inv, out var v); g.Value.Add(v); }
                    t.Goods.Add(g);
                }
            });
            Try("Transaction", () =>
            {
                var root = Xml(dataDir, "Transaction")?.SelectSingleNode("Transaction");
                bool first = true;
                foreach (var k in Kids(root))
                {
                    if (first) foreach (XmlAttribute a in k.Attributes) t.Trade[a.Name] = a.Value;
                    first = false;
                    var name = k.Attributes["name"]?.Value;
                    if (name != null && k.Attributes["cost"] != null) t.Costs[name] = D(k, "cost");
                }
            });
            log?.Invoke($"gateway: tables: {t.Garages.Count} garages, {t.Items.Count} items, {t.Missions.Count} missions, {t.Tanks.Count} tanks, {t.Goods.Count} goods, {t.Costs.Count} costs");
            return t;
        }

        /// <summary>File "name" (any extension) under dataDir/xml_config, else dataDir.</summary>
        static string Find(string dataDir, string name)
        {
            if (dataDir == null) return null;
            foreach (var dir in new[] { Path.Combine(dataDir, "xml_config"), dataDir })
            {
                if (!Directory.Exists(dir)) continue;
                var f = Directory.GetFiles(dir).FirstOrDefault(p => string.Equals(Path.GetFileNameWithoutExtension(p), name, StringComparison.OrdinalIgnoreCase)
                                                              || string.Equals(Path.GetFileName(p), name, StringComparison.OrdinalIgnoreCase));
                if (f != null) return f;
            }
            return null;
        }

        static string Text(string dataDir, string name) { var f = Find(dataDir, name); return f == null ? null : File.ReadAllText(f); }

        static XmlDocument Xml(string dataDir, string name)
        {
            var s = Text(dataDir, name);
            if (s == null) return null;
            var d = new XmlDocument { XmlResolver = null };
            d.LoadXml(s.TrimStart('\uFEFF'));
            return d;
        }

        public double Cost(string name, double dflt) => Costs.TryGetValue(name, out var v) ? v : dflt;
        public double TradeValue(string name, double dflt) => Trade.TryGetValue(name, out var s) && double.TryParse(s, NumberStyles.Float, Inv, out var v) ? v : dflt;
        public TankRow Tank(int id) => Tanks.FirstOrDefault(x => x.Id == id);
        public GoodsRow GoodsOf(uint id) => Goods.FirstOrDefault(x => x.Id == id);
    }
}
