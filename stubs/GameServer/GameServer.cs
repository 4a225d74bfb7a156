// The stand-in for the game's server (the real one is not rebuilt): a small HTTP/1.1 server on
// 127.0.0.1 that answers each request the game's code sends, computing every answer from the
// request and data.json, in the text formats the game parses ("prefix|json", "DATE:...").
// The game's WWW reaches it through the http_proxy setting, so requests arrive in proxy form
// ("GET http://api.example/1.6/x.php?... HTTP/1.1"); the host is not looked at, only the file name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServerStub
{
    public class GameServer
    {
        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        private readonly object sync = new object();
        private readonly List<string> requests = new List<string>();
        private TcpListener listener;

        private JsonObject data;
        private readonly Dictionary<string, JsonObject> users = new Dictionary<string, JsonObject>();
        private readonly List<JsonObject> mails = new List<JsonObject>();
        private readonly HashSet<string> takenAttachments = new HashSet<string>();
        private readonly HashSet<string> deletedMails = new HashSet<string>();
        private readonly HashSet<string> usedGifts = new HashSet<string>();
        // Grand-prix entries by season id, then by uid.
        private readonly Dictionary<int, Dictionary<string, JsonObject>> rankEntries = new Dictionary<int, Dictionary<string, JsonObject>>();
        private int nextUid;
        private int nextMailId;
        private readonly Random random = new Random();
        private readonly string dataPath;

        public int Port { get; private set; }
        /// <summary>The server's clock; a test may set it.</summary>
        public Func<DateTime> Clock = () => DateTime.Now;

        public GameServer(string _dataPath = null)
        {
            dataPath = _dataPath ?? Path.Combine(AppContext.BaseDirectory, "data.json");
        }

        /// <summary>The request targets received so far, in order.</summary>
        public IList<string> Requests
        {
            get { lock (sync) return requests.ToList(); }
        }

        /// <summary>Loads the data file and listens on 127.0.0.1; port 0 picks a free one.</summary>
        public void Start(int _port = 0)
        {
            load();
            listener = new TcpListener(IPAddress.Loopback, _port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(acceptLoop);
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void load()
        {
            data = JsonNode.Parse(File.ReadAllText(dataPath)).AsObject();
            foreach (JsonObject _user in data["users"].AsArray())
                users[(string)_user["uid"]] = _user;
            foreach (JsonObject _mail in data["mails"].AsArray())
                mails.Add(_mail);
            nextUid = users.Keys.Select(int.Parse).DefaultIfEmpty(10000).Max() + 1;
            nextMailId = mails.Select(m => (int)m["id"]).DefaultIfEmpty(0).Max() + 1;
        }

        private async Task acceptLoop()
        {
            while (true)
            {
                TcpClient _client;
                try
                {
                    _client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                _ = Task.Run(() => handle(_client));
            }
        }

        private void handle(TcpClient _client)
        {
            using (_client)
            {
                try
                {
                    NetworkStream _stream = _client.GetStream();
                    string _head = readHead(_stream);
                    string[] _requestLine = _head.Split("\r\n")[0].Split(' ');
                    string _status = "200 OK";
                    string _body;
                    if (_requestLine.Length < 3 || _requestLine[0] != "GET")
                    {
                        _status = "405 Method Not Allowed";
                        _body = "Error|GET only";
                    }
                    else
                    {
                        lock (sync)
                        {
                            requests.Add(_requestLine[1]);
                            _body = answer(_requestLine[1]);
                        }
                        if (_body == null)
                        {
                            _status = "404 Not Found";
                            _body = "Error|not found";
                        }
                    }
                    byte[] _bytes = Encoding.UTF8.GetBytes(_body);
                    byte[] _header = Encoding.ASCII.GetBytes("HTTP/1.1 " + _status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                        + _bytes.Length + "\r\nConnection: close\r\n\r\n");
                    _stream.Write(_header);
                    _stream.Write(_bytes);
                }
                catch (IOException)
                {
                }
            }
        }

        private static string readHead(NetworkStream _stream)
        {
            List<byte> _bytes = new List<byte>();
            while (_bytes.Count < 16384)
            {
                int _b = _stream.ReadByte();
                if (_b < 0) break;
                _bytes.Add((byte)_b);
                int n = _bytes.Count;
                if (n >= 4 && _bytes[n - 4] == '\r' && _bytes[n - 3] == '\n' && _bytes[n - 2] == '\r' && _bytes[n - 1] == '\n') break;
            }
            return Encoding.ASCII.GetString(_bytes.ToArray());
        }

        #region Answers

        /// <summary>The answer to one request target ("http://host/path?query" or "/path?query"); null: unknown.</summary>
        private string answer(string _target)
        {
            if (_target.StartsWith("http://"))
            {
                int _slash = _target.IndexOf('/', "http://".Length);
                _target = _slash < 0 ? "/" : _target.Substring(_slash);
            }
            int _mark = _target.IndexOf('?');
            string _path = _mark < 0 ? _target : _target.Substring(0, _mark);
            Dictionary<string, string> q = new Dictionary<string, string>();
            if (_mark >= 0)
            {
                foreach (string _pair in _target.Substring(_mark + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    int _eq = _pair.IndexOf('=');
                    string _key = _eq < 0 ? _pair : _pair.Substring(0, _eq);
                    q[Uri.UnescapeDataString(_key)] = _eq < 0 ? string.Empty : Uri.UnescapeDataString(_pair.Substring(_eq + 1));
                }
            }

            switch (_path.Substring(_path.LastIndexOf('/') + 1))
            {
                case "servertime.php": return "DATE:" + Clock().ToString(TimeFormat);
                case "manager_channel_name.php": return channelControl(q);
                case "get_activity_info.php": return activityInfo(q);
                case "get_activity_center.php": return activityCenter();
                case "get_mail_list.php": return mailList(q);
                case "get_mail_attachment.php": return mailAttachment(q);
                case "delete_mail.php": return deleteMail(q);
                case "get_rank_season.php": return rankSeason(q);
                case "get_rank_list.php": return rankList(q);
                case "get_pk_info.php": return pkInfo();
                case "pk_lottery.php": return pkLottery(q);
                case "get_gift.php": return gift(q);
                case "regist.php": return regist(q);
                default: return null;
            }
        }

        private static string get(Dictionary<string, string> q, string _key)
        {
            string _value;
            return q.TryGetValue(_key, out _value) ? _value : string.Empty;
        }

        private static string md5(string _text)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(_text))).ToLowerInvariant();
        }

        private static string json(JsonNode _node)
        {
            return _node.ToJsonString(jsonOptions);
        }

        /// <summary>The idg's secret key, if the sign over idg + channel + key matches.</summary>
        private bool checkChannelSign(Dictionary<string, string> q)
        {
            JsonNode _secret = data["secret_keys"][get(q, "idg")];
            return _secret != null && md5(get(q, "idg") + get(q, "channel_id") + (string)_secret) == get(q, "sign");
        }

        /// <summary>Info|1|{IDG, CHANNEL_ID, CHANNEL_NAME, VERSION_CODE, ...}: the channel's switches, else the default ones.</summary>
        private string channelControl(Dictionary<string, string> q)
        {
            if (!checkChannelSign(q)) return "Error|sign";

            JsonObject _channels = data["channels"].AsObject();
            JsonObject _info = (_channels[get(q, "channel_id")] ?? _channels["default"]).DeepClone().AsObject();
            _info["IDG"] = get(q, "idg");
            _info["CHANNEL_ID"] = get(q, "channel_id");
            return "Info|1|" + json(_info);
        }

        /// <summary>Activity|{SuperRole, Weekly, FlashAward, CurTime}; a list with nothing still to come is "-1".</summary>
        private string activityInfo(Dictionary<string, string> q)
        {
            if (!checkChannelSign(q)) return "Error|sign";

            DateTime _now = Clock();
            JsonObject _activity = data["activity"].AsObject();
            JsonArray _superRole = new JsonArray(_activity["SuperRole"].AsArray().Where(a => DateTime.Parse((string)a["FINISH_DATE"]) >= _now).Select(a => a.DeepClone()).ToArray());
            JsonArray _flash = new JsonArray(_activity["FlashAward"].AsArray().Where(a => DateTime.Parse((string)a["FINISH_TIME"]) >= _now).Select(a => a.DeepClone()).ToArray());
            JsonArray _weekly = _activity["Weekly"].DeepClone().AsArray();
            JsonObject _answer = new JsonObject
            {
                ["SuperRole"] = _superRole.Count > 0 ? _superRole : "-1",
                ["Weekly"] = _weekly.Count > 0 ? _weekly : "-1",
                ["FlashAward"] = _flash.Count > 0 ? _flash : "-1",
                ["CurTime"] = _now.ToString(TimeFormat),
            };
            return "Activity|" + json(_answer);
        }

        /// <summary>ActivityCenter|{activity_list: the activities not yet ended, lantern_url}.</summary>
        private string activityCenter()
        {
            DateTime _now = Clock();
            JsonObject _center = data["activity_center"].AsObject();
            JsonObject _answer = new JsonObject
            {
                ["activity_list"] = new JsonArray(_center["activity_list"].AsArray().Where(a => DateTime.Parse((string)a["et"]) > _now).Select(a => a.DeepClone()).ToArray()),
                ["lantern_url"] = (string)_center["lantern_url"],
            };
            return "ActivityCenter|" + json(_answer);
        }

        #region Mail
        /// <summary>The mails of a user (sent to the uid or to "*"), not deleted.</summary>
        private IEnumerable<JsonObject> mailsOf(string _uid)
        {
            return mails.Where(m => ((string)m["receive_id"] == _uid || (string)m["receive_id"] == "*") && !deletedMails.Contains(_uid + "#" + m["id"]));
        }

        private string attachmentOf(string _uid, JsonObject _mail)
        {
            return takenAttachments.Contains(_uid + "#" + _mail["id"]) ? string.Empty : (string)_mail["attachment"];
        }

        /// <summary>Mail|{mail: [{ID, SEND_ID, RECEIVE_ID, TITLE, CONTENT, ATTACHMENT, SEND_TIME}]}, newest first.</summary>
        private string mailList(Dictionary<string, string> q)
        {
            string _uid = get(q, "uid");
            if (!users.ContainsKey(_uid)) return "Error|unknown user";

            JsonArray _lst = new JsonArray();
            foreach (JsonObject _mail in mailsOf(_uid).OrderByDescending(m => DateTime.Parse((string)m["send_time"])))
            {
                _lst.Add(new JsonObject
                {
                    ["ID"] = (int)_mail["id"],
                    ["SEND_ID"] = (string)_mail["send_id"],
                    ["RECEIVE_ID"] = _uid,
                    ["TITLE"] = (string)_mail["title"],
                    ["CONTENT"] = (string)_mail["content"],
                    ["ATTACHMENT"] = attachmentOf(_uid, _mail),
                    ["SEND_TIME"] = (string)_mail["send_time"],
                });
            }
            return "Mail|" + json(new JsonObject { ["mail"] = _lst });
        }

        /// <summary>The attachment "type:count;...", handed over once.</summary>
        private string mailAttachment(Dictionary<string, string> q)
        {
            string _uid = get(q, "uid");
            JsonObject _mail = mailsOf(_uid).FirstOrDefault(m => m["id"].ToString() == get(q, "mail_id"));
            if (_mail == null) return "Error|no such mail";
            string _attachment = attachmentOf(_uid, _mail);
            if (_attachment == string.Empty) return "Error|no attachment";

            takenAttachments.Add(_uid + "#" + _mail["id"]);
            return _attachment;
        }

        /// <summary>Delete|{deleted: [ids]}.</summary>
        private string deleteMail(Dictionary<string, string> q)
        {
            string _uid = get(q, "uid");
            JsonArray _deleted = new JsonArray();
            foreach (string _id in get(q, "mail_ids").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                JsonObject _mail = mailsOf(_uid).FirstOrDefault(m => m["id"].ToString() == _id);
                if (_mail == null) continue;
                deletedMails.Add(_uid + "#" + _id);
                _deleted.Add((int)_mail["id"]);
            }
            return "Delete|" + json(new JsonObject { ["deleted"] = _deleted });
        }

        private void sendMail(string _uid, string _title, string _content, string _attachment)
        {
            mails.Add(new JsonObject
            {
                ["id"] = nextMailId++,
                ["send_id"] = "system",
                ["receive_id"] = _uid,
                ["title"] = _title,
                ["content"] = _content,
                ["attachment"] = _attachment,
                ["send_time"] = Clock().ToString(TimeFormat),
            });
        }
        #endregion

        #region Rank
        /// <summary>
        /// The season holding now, of a schedule {first_start, season_days}: seasons follow one
        /// another every season_days from first_start; its id, start and end.
        /// </summary>
        private void season(JsonObject _schedule, out int _id, out DateTime _start, out DateTime _end)
        {
            DateTime _first = DateTime.Parse((string)_schedule["first_start"]);
            int _days = (int)_schedule["season_days"];
            int _index = Math.Max(0, (int)Math.Floor((Clock() - _first).TotalDays / _days));
            _id = _index + 1;
            _start = _first.AddDays(_index * _days);
            _end = _start.AddDays(_days);
        }

        /// <summary>A season's entries, the current one seeded from the data file's entries.</summary>
        private Dictionary<string, JsonObject> entriesOf(int _season)
        {
            Dictionary<string, JsonObject> _entries;
            if (!rankEntries.TryGetValue(_season, out _entries))
            {
                _entries = new Dictionary<string, JsonObject>();
                foreach (JsonObject _entry in data["rank"]["entries"].AsArray())
                    _entries[(string)_entry["uid"]] = _entry.DeepClone().AsObject();
                rankEntries[_season] = _entries;
            }
            return _entries;
        }

        /// <summary>Entries ordered by score, each with its rank.</summary>
        private static List<JsonObject> ranked(IEnumerable<JsonNode> _entries)
        {
            List<JsonObject> _lst = _entries.Select(e => e.DeepClone().AsObject()).OrderByDescending(e => (int)e["score"]).ToList();
            for (int i = 0; i < _lst.Count; i++) _lst[i]["rank"] = i + 1;
            return _lst;
        }

        private JsonNode myRank(List<JsonObject> _ranked, string _uid)
        {
            JsonObject _mine = _ranked.FirstOrDefault(e => (string)e["uid"] == _uid);
            return _mine != null ? _mine.DeepClone() : JsonValue.Create(-1);
        }

        /// <summary>Rank|{season_id, season_name, start_time, end_time, revive_limit, last_rank_list, my_rank}.</summary>
        private string rankSeason(Dictionary<string, string> q)
        {
            int _id; DateTime _start, _end;
            JsonObject _rank = data["rank"].AsObject();
            season(_rank, out _id, out _start, out _end);
            int _size = (int)_rank["list_size"];
            List<JsonObject> _cur = ranked(entriesOf(_id).Values);
            List<JsonObject> _last = rankEntries.ContainsKey(_id - 1) ? ranked(rankEntries[_id - 1].Values) : ranked(_rank["last_season"].AsArray());
            JsonObject _answer = new JsonObject
            {
                ["season_id"] = _id,
                ["season_name"] = string.Format((string)_rank["season_name"], _id),
                ["start_time"] = _start.ToString(TimeFormat),
                ["end_time"] = _end.ToString(TimeFormat),
                ["revive_limit"] = (int)_rank["revive_limit"],
                ["last_rank_list"] = new JsonArray(_last.Take(_size).ToArray()),
                ["my_rank"] = myRank(_cur, get(q, "uid")),
            };
            return "Rank|" + json(_answer);
        }

        /// <summary>
        /// Rank|{rank_list, my_rank}. With a score (signed over uid + score + secret key, for the
        /// current season) the user's best entry of the season is kept first.
        /// </summary>
        private string rankList(Dictionary<string, string> q)
        {
            string _uid = get(q, "uid");
            JsonObject _user;
            if (!users.TryGetValue(_uid, out _user)) return "Error|unknown user";

            int _id; DateTime _start, _end;
            season(data["rank"].AsObject(), out _id, out _start, out _end);
            Dictionary<string, JsonObject> _entries = entriesOf(_id);
            if (q.ContainsKey("score"))
            {
                string _score = get(q, "score");
                if (!data["secret_keys"].AsObject().Any(k => md5(_uid + _score + (string)k.Value) == get(q, "sign"))) return "Error|sign";
                if (get(q, "season") != _id.ToString()) return "Error|season over";

                JsonObject _old;
                if (!_entries.TryGetValue(_uid, out _old) || (int)_old["score"] < int.Parse(_score))
                {
                    _entries[_uid] = new JsonObject
                    {
                        ["uid"] = _uid,
                        ["name"] = (string)_user["name"],
                        ["icon"] = (string)_user["icon"],
                        ["score"] = int.Parse(_score),
                        ["hero"] = int.Parse(get(q, "hero")),
                        ["max_level"] = int.Parse(get(q, "max_level")),
                        ["decorate"] = get(q, "decorate"),
                    };
                }
            }
            List<JsonObject> _ranked = ranked(_entries.Values);
            JsonObject _answer = new JsonObject
            {
                ["rank_list"] = new JsonArray(_ranked.Take((int)data["rank"]["list_size"]).ToArray()),
                ["my_rank"] = myRank(_ranked, _uid),
            };
            return "Rank|" + json(_answer);
        }
        #endregion

        #region PK
        private static readonly string[] TicketNames = { "Cu", "Ag", "Au" };

        /// <summary>PK|{pk_award: the wheels, pk_season: {SEASON_ID, START_DATE, FINISH_DATE}}.</summary>
        private string pkInfo()
        {
            JsonObject _pk = data["pk"].AsObject();
            int _id; DateTime _start, _end;
            season(_pk, out _id, out _start, out _end);
            JsonObject _season = new JsonObject
            {
                ["SEASON_ID"] = _id,
                ["START_DATE"] = _start.ToString(TimeFormat),
                ["FINISH_DATE"] = _end.ToString(TimeFormat),
            };
            return "PK|" + json(new JsonObject { ["pk_award"] = _pk["pk_award"].DeepClone(), ["pk_season"] = _season });
        }

        /// <summary>
        /// PKLottery|{result: wheel index}, drawn by the WEIGHTs of the ticket's wheel in the current
        /// season; the prize is mailed to the user (an entity prize without attachment).
        /// </summary>
        private string pkLottery(Dictionary<string, string> q)
        {
            string _uid = get(q, "uid");
            if (!users.ContainsKey(_uid)) return "Error|unknown user";
            JsonObject _pk = data["pk"].AsObject();
            int _id; DateTime _start, _end;
            season(_pk, out _id, out _start, out _end);
            if (get(q, "season") != _id.ToString()) return "Error|season over";
            int _ticket;
            if (!int.TryParse(get(q, "ticket"), out _ticket) || _ticket < 0 || _ticket >= TicketNames.Length) return "Error|unknown ticket";

            JsonArray _awards = _pk["pk_award"][TicketNames[_ticket]]["AWARDS"].AsArray();
            int _roll = random.Next(_awards.Sum(a => (int)a["WEIGHT"]));
            int _index = 0;
            while (_roll >= (int)_awards[_index]["WEIGHT"])
            {
                _roll -= (int)_awards[_index]["WEIGHT"];
                _index++;
            }
            JsonNode _award = _awards[_index];
            bool _entity = _award["ENTITY"].ToString() == "1";
            sendMail(_uid, (string)_pk["mail_title"], string.Format((string)_pk["mail_content"], (string)_award["DESC"]), _entity ? string.Empty : (string)_award["CONTENT"]);
            return "PKLottery|" + json(new JsonObject { ["result"] = _index });
        }
        #endregion

        /// <summary>The code's award "type:count;...", once a device.</summary>
        private string gift(Dictionary<string, string> q)
        {
            string _code = get(q, "cdk").Trim().ToUpperInvariant();
            JsonNode _award = data["gift_codes"][_code];
            if (_award == null) return "Error|invalid code";
            if (!usedGifts.Add(get(q, "device") + "#" + _code)) return "Error|code used";
            return (string)_award;
        }

        /// <summary>Regist|{uid, name}: a new account with the next uid.</summary>
        private string regist(Dictionary<string, string> q)
        {
            string _name = get(q, "name").Trim();
            if (_name == string.Empty) return "Error|no name";
            if (users.Values.Any(u => (string)u["name"] == _name)) return "Error|name used";

            string _uid = (nextUid++).ToString();
            users[_uid] = new JsonObject { ["uid"] = _uid, ["name"] = _name, ["icon"] = get(q, "icon") };
            return "Regist|" + json(new JsonObject { ["uid"] = _uid, ["name"] = _name });
        }

        #endregion
    }
}
