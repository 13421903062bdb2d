// Stand-in for the game server: plain HTTP on 127.0.0.1 answering every endpoint the scripts call
// (api/Client/<Name>) from its own in-memory state. A refusal is HTTP 200 with Status false and a Message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Server
    {
        /// <summary>A winning line pays this many times its points.</summary>
        public const int WinMultiple = 90;
        public const decimal CommissionRate = 0.05m;
        public const decimal BonusRate = 0.01m;
        /// <summary>Bets close this many seconds before a draw.</summary>
        public const int BetCloseSeconds = 5;

        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            DateFormatString = "yyyy-MM-ddTHH:mm:ss",
            Converters = { new PointConverter() }
        };

        private readonly HttpListener listener = new HttpListener();
        private readonly object sync = new object();
        private readonly Random random;
        private readonly List<Retailer> retailers;
        private readonly Dictionary<string, Retailer> tokens = new Dictionary<string, Retailer>();
        private readonly Dictionary<int, Draw> draws = new Dictionary<int, Draw>();
        private readonly List<Ticket> tickets = new List<Ticket>();
        private readonly List<JObject> pointLog = new List<JObject>();
        private readonly DateTime start;
        private int nextTicketID = 100001;

        /// <summary>The endpoints called so far, in order: the server's access log.</summary>
        public readonly List<string> Requests = new List<string>();

        public int Port { get; }
        public int ServerVersion { get; set; } = 34;
        public int DrawIntervalSeconds { get; }

        public Server(int port, string retailersFile, int drawIntervalSeconds = 120, int? seed = null)
        {
            Port = port;
            DrawIntervalSeconds = drawIntervalSeconds;
            random = seed.HasValue ? new Random(seed.Value) : new Random();
            retailers = JsonConvert.DeserializeObject<List<Retailer>>(File.ReadAllText(retailersFile));
            var now = DateTime.Now;
            start = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public Retailer FindRetailer(string code) => retailers.First(r => r.Code == code);

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Close();

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            string path = context.Request.Url.AbsolutePath;
            const string prefix = "/api/Client/";
            object answer = null;
            if (path.StartsWith(prefix))
            {
                var query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (var key in context.Request.QueryString.AllKeys.Where(k => k != null)) query[key] = context.Request.QueryString[key];
                lock (sync)
                {
                    Requests.Add(path.Substring(prefix.Length));
                    answer = Handle(path.Substring(prefix.Length), query, string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body));
                }
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer == null ? "Not found" : JsonConvert.SerializeObject(answer, JsonSettings));
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static JObject Refuse(string message) => new JObject { ["Status"] = false, ["Message"] = message };

        private JObject Ok(Retailer r, string message = "")
        {
            return new JObject { ["Status"] = true, ["Message"] = message, ["Common_Active"] = true, ["Common_Balance"] = r?.Balance ?? 0 };
        }

        private object Handle(string name, Dictionary<string, string> query, JObject body)
        {
            switch (name)
            {
                case "UpdateCheck": return new JObject { ["Status"] = true, ["ID"] = ServerVersion };
                case "SettKeyValList":
                    return new JObject
                    {
                        ["Status"] = true,
                        ["datalist"] = new JArray(
                            new JObject { ["SettKey"] = "DrawInterval", ["SettValue"] = DrawIntervalSeconds.ToString() },
                            new JObject { ["SettKey"] = "WinMultiple", ["SettValue"] = WinMultiple.ToString() })
                    };
                case "RetailerLogin": return Login(body);
            }

            string token = (string)body["AuthToken"] ?? "";
            if (!tokens.TryGetValue(token, out var retailer))
            {
                var refusal = Refuse("Session expired. Please log in again.");
                refusal["Common_Active"] = false;
                refusal["datalist"] = new JArray();
                return refusal;
            }
            int gameType = (int?)body["GameTypeID"] ?? 0;
            switch (name)
            {
                case "RetailerVersionIDUpdate":
                    retailer.VersionID = Int(query, "VersionID");
                    return Ok(retailer);
                case "AuthTokenHit": return Ok(retailer);
                case "RetailerLogout":
                    tokens.Remove(token);
                    return Ok(retailer);
                case "GetGameDetailsNew": return GameDetails(retailer, gameType);
                case "GetResult": return Result(retailer, (int?)body["GameID"] ?? 0);
                case "TicketPost": return PostTicket(retailer, body, false);
                case "TicketPostAdvance": return PostTicket(retailer, body, true);
                case "DrawTimeList": return DrawTimeList(retailer, gameType);
                case "TicketClaim": return Claim(retailer, Int(query, "TicketID"));
                case "TicketClaimAll": return ClaimAll(retailer);
                case "TicketCancel": return Cancel(retailer, Int(query, "TicketID"));
                case "RetailerTicketInfoByID":
                case "RetailerTicketList": return TicketList(retailer, name == "RetailerTicketList", query);
                case "RetailerTicketDetails": return TicketDetails(retailer, Int(query, "TicketID"));
                case "PointLogList": return PointLog(retailer, Date(query, "Date"));
                case "RetailerSaleReport": return SaleReport(retailer, Date(query, "FromDate"), Date(query, "ToDate"));
                case "ResultList": return ResultList(retailer, gameType, Date(query, "ResultDate"));
                case "RetailerGameList":
                    var games = Ok(retailer);
                    games["datalist"] = JArray.FromObject(retailer.Games.Select((g, i) => new { g.GameID, g.GameName, g.ActiveInGame, SortOrder = i + 1 }));
                    return games;
                case "RetailerSettUpdate":
                    retailer.IsPrintTicket = Bool(query, "IsPrintTicket");
                    retailer.IsPrintCancel = Bool(query, "PrintCancel");
                    retailer.IsPrintClaim = Bool(query, "PrintClaim");
                    retailer.AutoClaim = Bool(query, "AutoClaim");
                    retailer.AutoBet = Bool(query, "AutoBet");
                    retailer.ShowAllDraw = (bool?)body["ShowAllDraw"] ?? false;
                    return Ok(retailer, "Settings saved.");
                case "RetailerPasswordChange":
                    if ((string)body["OldPass"] != retailer.Password) return Refuse("Old password does not match.");
                    retailer.Password = (string)body["NewPass"];
                    return Ok(retailer, "Password changed.");
            }
            return null;
        }

        private static int Int(Dictionary<string, string> query, string key) => int.TryParse(query.GetValueOrDefault(key), out int v) ? v : 0;

        private static bool Bool(Dictionary<string, string> query, string key) => bool.TryParse(query.GetValueOrDefault(key), out bool v) && v;

        private static DateTime Date(Dictionary<string, string> query, string key) => DateTime.TryParse(query.GetValueOrDefault(key), out DateTime v) ? v.Date : DateTime.Now.Date;

        private JObject Login(JObject body)
        {
            var r = retailers.FirstOrDefault(x => x.Code == (string)body["Code"]);
            if (r == null || r.Password != (string)body["Password"]) return Refuse("Invalid retailer code or password.");
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = r;
            var answer = JObject.FromObject(r);
            answer.Remove("Password");
            answer.Remove("Games");
            answer.Merge(Ok(r));
            answer["AuthToken"] = token;
            answer["IsActive"] = true;
            return answer;
        }

        #region Draws
        private string GameName(int gameType) => gameType switch { 1 => "1D", 2 => "2D", 34 => "220", 40 => "100D", _ => "Game " + gameType };

        /// <summary>Draw k of a game type falls at start + (k + 1) intervals.</summary>
        private Draw GetDraw(int gameType, int k)
        {
            int id = gameType * 100000 + k;
            if (!draws.TryGetValue(id, out var draw))
            {
                draw = new Draw { GameID = id, GameTypeID = gameType, DrawTime = start.AddSeconds((k + 1) * (double)DrawIntervalSeconds) };
                draws[id] = draw;
            }
            return draw;
        }

        private Draw FindDraw(int gameID) => gameID >= 100000 ? GetDraw(gameID / 100000, gameID % 100000) : null;

        /// <summary>The first draw of the type that is not settled and is still open for bets.</summary>
        private Draw CurrentDraw(int gameType)
        {
            var now = DateTime.Now;
            int k = Math.Max(0, (int)((now - start).TotalSeconds / DrawIntervalSeconds) - 1);
            Draw draw = GetDraw(gameType, k);
            while (draw.Settled || draw.DrawTime <= now.AddSeconds(BetCloseSeconds)) draw = GetDraw(gameType, ++k);
            return draw;
        }

        private bool IsOpen(Draw draw) => !draw.Settled && draw.DrawTime > DateTime.Now.AddSeconds(BetCloseSeconds);

        /// <summary>Settles every draw whose time has passed.</summary>
        private void SettlePassed()
        {
            foreach (var draw in draws.Values.Where(d => !d.Settled && d.DrawTime <= DateTime.Now).ToList()) Settle(draw);
        }

        private void Settle(Draw draw)
        {
            if (draw.Settled) return;
            draw.Settled = true;
            switch (draw.GameTypeID)
            {
                case 40:
                    for (int kk = 0; kk < 100; kk++) draw.R[kk] = kk.ToString("D2") + random.Next(100).ToString("D2");
                    draw.Result = draw.R[0];
                    break;
                case 1: draw.Result = random.Next(10).ToString(); break;
                case 2: draw.Result = random.Next(100).ToString("D2"); break;
                case 34:
                    var digits = new[] { random.Next(10), random.Next(10), random.Next(10) }.OrderBy(x => x);
                    draw.Result = string.Concat(digits);
                    break;
                default: draw.Result = random.Next(10).ToString(); break;
            }
            foreach (var ticket in tickets.Where(t => t.GameID == draw.GameID && !t.Cancelled))
            {
                ticket.WinPoint = ticket.Lines.Where(l => Wins(draw, l)).Sum(l => l.Point) * WinMultiple;
                if (ticket.WinPoint > 0 && ticket.AutoClaim) Credit(ticket, "Win");
            }
        }

        /// <summary>A 220 figure line (chance 2) wins on the sum of the combination's digits.</summary>
        private static bool Wins(Draw draw, Line line)
        {
            switch (draw.GameTypeID)
            {
                case 40: return draw.R[line.ChanceID] == line.Item;
                case 34 when line.ChanceID == 2: return line.Item == (draw.Result.Sum(c => c - '0') % 10).ToString();
                default: return draw.Result == line.Item;
            }
        }

        private JObject ResultRow(Draw d)
        {
            var row = new JObject { ["GameID"] = d.GameID, ["Result"] = d.Result, ["DrawTime"] = d.DrawTime, ["DrawName"] = "", ["Multiply"] = "N" };
            for (int kk = 0; kk < 100; kk++) row["R_" + kk.ToString("D2")] = d.R[kk] ?? "";
            return row;
        }

        private JObject GameDetails(Retailer r, int gameType)
        {
            var draw = CurrentDraw(gameType);
            var answer = Ok(r);
            answer["GameID"] = draw.GameID;
            answer["GameTypeID"] = gameType;
            answer["GameName"] = GameName(gameType);
            answer["DrawName"] = "";
            answer["DrawTime"] = draw.DrawTime;
            answer["CurrentTime"] = DateTime.Now;
            answer["OldResultList"] = new JArray(draws.Values.Where(d => d.GameTypeID == gameType && d.Settled)
                .OrderByDescending(d => d.DrawTime).Take(10).Select(ResultRow));
            return answer;
        }

        private JObject Result(Retailer r, int gameID)
        {
            var draw = FindDraw(gameID);
            if (draw == null) return Refuse("Unknown draw.");
            Settle(draw);
            var next = CurrentDraw(draw.GameTypeID);
            var answer = ResultRow(draw);
            answer.Merge(Ok(r));
            answer["JackpotMultiply"] = "N";
            answer["WinPoint"] = tickets.Where(t => t.Retailer == r && t.GameID == gameID).Sum(t => t.WinPoint);
            answer["Balance"] = r.Balance;
            answer["NextGameID"] = next.GameID;
            answer["NextDrawTime"] = next.DrawTime;
            answer["CurrentTime"] = DateTime.Now;
            return answer;
        }

        private JObject DrawTimeList(Retailer r, int gameType)
        {
            var current = CurrentDraw(gameType);
            int k = current.GameID % 100000;
            var answer = Ok(r);
            answer["Datalist"] = new JArray(Enumerable.Range(k, 30).Select(i => GetDraw(gameType, i))
                .Select(d => new JObject { ["GameID"] = d.GameID, ["GameTypeID"] = gameType, ["DrawTime"] = d.DrawTime, ["DrawName"] = "" }));
            return answer;
        }

        private JObject ResultList(Retailer r, int gameType, DateTime date)
        {
            SettlePassed();
            var answer = Ok(r);
            answer["datalist"] = new JArray(draws.Values.Where(d => d.GameTypeID == gameType && d.Settled && d.DrawTime.Date == date)
                .OrderByDescending(d => d.DrawTime).Select(ResultRow));
            return answer;
        }
        #endregion

        #region Tickets
        private void Move(Retailer r, Ticket t, decimal amount, string type)
        {
            decimal previous = r.Balance;
            r.Balance += amount;
            pointLog.Add(new JObject
            {
                ["Retailer"] = r.ID, ["TicketID"] = t.TicketID, ["UserCode"] = r.Code, ["GameName"] = GameName(FindDraw(t.GameID).GameTypeID),
                ["PrevBal"] = previous, ["AddPoint"] = Math.Max(amount, 0), ["MinusPoint"] = Math.Max(-amount, 0), ["NewBal"] = r.Balance,
                ["DnT"] = DateTime.Now, ["TicketAdjType"] = type
            });
        }

        private void Credit(Ticket t, string type)
        {
            t.Claimed = true;
            t.ClaimPoint = t.WinPoint;
            t.ClaimTime = DateTime.Now;
            Move(t.Retailer, t, t.WinPoint, type);
        }

        private JObject PostTicket(Retailer r, JObject body, bool advance)
        {
            var lines = (body["Details"] as JArray ?? new JArray()).Select(l => new Line
            {
                Item = (string)l["Item"], ChanceID = (int)l["ChanceID"], Point = (decimal)l["Point"], Qnty = (decimal)l["Qnty"]
            }).ToList();
            decimal total = (decimal)body["TotalAmount"];
            var gameDraws = advance
                ? (body["GameIDLists"] as JArray ?? new JArray()).Select(g => FindDraw((int)g["ID"])).ToList()
                : new List<Draw> { FindDraw((int)body["GameID"]) };
            if (lines.Count == 0 || total < 1 || gameDraws.Count == 0) return Refuse("No bet placed.");
            if (gameDraws.Any(d => d == null || !IsOpen(d))) return Refuse("Draw closed.");
            if (total * gameDraws.Count > r.Balance) return Refuse("Balance is low.");

            var answer = Ok(r);
            var ids = new List<int>();
            foreach (var draw in gameDraws)
            {
                var ticket = new Ticket
                {
                    TicketID = nextTicketID++, Retailer = r, GameID = draw.GameID, SalePoint = total, Lines = lines,
                    AutoClaim = (bool?)body["AutoClaim"] ?? false, TicketTime = DateTime.Now
                };
                tickets.Add(ticket);
                Move(r, ticket, -total, "Bet");
                ids.Add(ticket.TicketID);
            }
            answer["TicketID"] = advance ? 0 : ids[0];
            answer["TicketIDList"] = new JArray(ids);
            answer["GameID"] = advance ? 0 : gameDraws[0].GameID;
            answer["Balance"] = r.Balance;
            answer["TicketTime"] = DateTime.Now;
            answer["CurrentTime"] = DateTime.Now;
            return answer;
        }

        private Ticket OwnTicket(Retailer r, int ticketID) => tickets.FirstOrDefault(t => t.TicketID == ticketID && t.Retailer == r);

        private JObject TicketAnswer(Ticket t, string message)
        {
            var draw = FindDraw(t.GameID);
            var answer = Ok(t.Retailer, message);
            answer["TicketID"] = t.TicketID;
            answer["Balance"] = t.Retailer.Balance;
            answer["GameID"] = t.GameID;
            answer["DrawName"] = GameName(draw.GameTypeID);
            answer["DrawTime"] = draw.DrawTime.ToString("yyyy-MM-ddTHH:mm:ss");
            answer["PlayAmt"] = t.SalePoint;
            answer["ClaimAmt"] = t.ClaimPoint;
            answer["ClaimTime"] = t.ClaimTime?.ToString("yyyy-MM-ddTHH:mm:ss") ?? "";
            answer["CancelTime"] = t.CancelTime?.ToString("yyyy-MM-ddTHH:mm:ss") ?? "";
            answer["IsClaimed"] = t.Claimed;
            answer["IsCancelled"] = t.Cancelled;
            return answer;
        }

        private JObject Claim(Retailer r, int ticketID)
        {
            SettlePassed();
            var t = OwnTicket(r, ticketID);
            if (t == null) return Refuse("No claim found.");
            if (t.Cancelled) return Refuse("Ticket is cancelled.");
            if (!FindDraw(t.GameID).Settled) return Refuse("Result not declared yet.");
            if (t.Claimed) return Refuse("Ticket already claimed.");
            if (t.WinPoint <= 0) return Refuse("No winning on this ticket.");
            Credit(t, "Claim");
            return TicketAnswer(t, "Claimed " + t.ClaimPoint + " points.");
        }

        private JObject ClaimAll(Retailer r)
        {
            SettlePassed();
            var winners = tickets.Where(t => t.Retailer == r && !t.Cancelled && !t.Claimed && t.WinPoint > 0).ToList();
            winners.ForEach(t => Credit(t, "Claim"));
            var answer = Ok(r, winners.Count == 0 ? "No claim found." : $"Claimed {winners.Count} ticket(s), {winners.Sum(t => t.ClaimPoint)} points.");
            answer["Balance"] = r.Balance;
            return answer;
        }

        private JObject Cancel(Retailer r, int ticketID)
        {
            var t = OwnTicket(r, ticketID);
            if (t == null) return Refuse("Ticket not found.");
            if (t.Cancelled) return Refuse("Ticket already cancelled.");
            var draw = FindDraw(t.GameID);
            if (draw.Settled || draw.DrawTime <= DateTime.Now) return Refuse("Draw over.");
            t.Cancelled = true;
            t.CancelTime = DateTime.Now;
            Move(r, t, t.SalePoint, "Cancel");
            return TicketAnswer(t, "Ticket cancelled, " + t.SalePoint + " points refunded.");
        }

        private JObject TicketRow(Ticket t)
        {
            var draw = FindDraw(t.GameID);
            return new JObject
            {
                ["TicketID"] = t.TicketID, ["GameID"] = t.GameID, ["SalePoint"] = t.SalePoint, ["ClaimPoint"] = t.ClaimPoint,
                ["WinPoint"] = t.WinPoint, ["Result"] = draw.Result ?? "", ["JackpotMultiply"] = "N",
                ["TicketTime"] = t.TicketTime, ["DrawTime"] = draw.DrawTime, ["GameName"] = GameName(draw.GameTypeID)
            };
        }

        private JObject TicketList(Retailer r, bool byDate, Dictionary<string, string> query)
        {
            SettlePassed();
            var answer = Ok(r);
            IEnumerable<Ticket> rows = byDate
                ? tickets.Where(t => t.Retailer == r && t.TicketTime.Date == Date(query, "Date") && !(Bool(query, "UnclaimOnly") && (t.Claimed || t.Cancelled)))
                : tickets.Where(t => t.Retailer == r && t.TicketID == Int(query, "TicketID"));
            answer["datalist"] = new JArray(rows.Select(TicketRow));
            if (!byDate && !rows.Any()) answer = Refuse("Ticket not found.");
            return answer;
        }

        private JObject TicketDetails(Retailer r, int ticketID)
        {
            var t = OwnTicket(r, ticketID);
            if (t == null) return Refuse("Ticket not found.");
            var answer = Ok(r);
            answer["datalist"] = new JArray(t.Lines.Select(l => new JObject
            {
                ["Item"] = l.Item, ["Point"] = l.Point, ["Qnty"] = l.Qnty, ["PlayType"] = "Chance " + l.ChanceID
            }));
            return answer;
        }

        private JObject PointLog(Retailer r, DateTime date)
        {
            var answer = Ok(r);
            answer["datalist"] = new JArray(pointLog.Where(p => (int)p["Retailer"] == r.ID && ((DateTime)p["DnT"]).Date == date).Reverse());
            return answer;
        }

        private JObject SaleReport(Retailer r, DateTime from, DateTime to)
        {
            SettlePassed();
            var answer = Ok(r);
            var rows = new JArray();
            for (var day = from; day <= to; day = day.AddDays(1))
            {
                var sold = tickets.Where(t => t.Retailer == r && !t.Cancelled && t.TicketTime.Date == day).ToList();
                decimal sale = sold.Sum(t => t.SalePoint);
                decimal claim = tickets.Where(t => t.Retailer == r && t.Claimed && t.ClaimTime?.Date == day).Sum(t => t.ClaimPoint);
                decimal commission = sale * CommissionRate, bonus = sale * BonusRate;
                rows.Add(new JObject
                {
                    ["Date"] = day, ["SalePoint"] = sale, ["WinPoint"] = sold.Sum(t => t.WinPoint), ["ClaimPoint"] = claim,
                    ["Commi"] = commission, ["BONUS"] = bonus, ["NTP"] = sale - claim - commission - bonus
                });
            }
            answer["datalist"] = rows;
            return answer;
        }
        #endregion

        /// <summary>Writes points without a decimal part when they are whole.</summary>
        private class PointConverter : JsonConverter<decimal>
        {
            public override void WriteJson(JsonWriter writer, decimal value, JsonSerializer serializer)
            {
                if (value == decimal.Truncate(value)) writer.WriteValue((long)value); else writer.WriteValue(value);
            }

            public override decimal ReadJson(JsonReader reader, Type objectType, decimal existingValue, bool hasExistingValue, JsonSerializer serializer) =>
                Convert.ToDecimal(reader.Value);
        }

        public class Retailer
        {
            public int ID { get; set; }
            public string Code { get; set; }
            public string Password { get; set; }
            public string UserName { get; set; }
            public decimal Balance { get; set; }
            public bool IsPrintTicket { get; set; }
            public bool IsPrintCancel { get; set; }
            public bool IsPrintClaim { get; set; }
            public bool AutoClaim { get; set; }
            public bool ShowAllDraw { get; set; }
            public bool AutoBet { get; set; }
            public bool ShowJackpot { get; set; }
            public int VersionID { get; set; }
            public List<Game> Games { get; set; } = new List<Game>();
        }

        public class Game
        {
            public int GameID { get; set; }
            public string GameName { get; set; }
            public bool ActiveInGame { get; set; }
        }

        private class Draw
        {
            public int GameID, GameTypeID;
            public DateTime DrawTime;
            public bool Settled;
            public string Result;
            public readonly string[] R = new string[100];
        }

        private class Line
        {
            public string Item;
            public int ChanceID;
            public decimal Point, Qnty;
        }

        private class Ticket
        {
            public int TicketID, GameID;
            public Retailer Retailer;
            public decimal SalePoint, WinPoint, ClaimPoint;
            public List<Line> Lines;
            public bool AutoClaim, Claimed, Cancelled;
            public DateTime TicketTime;
            public DateTime? ClaimTime, CancelTime;
        }
    }
}
