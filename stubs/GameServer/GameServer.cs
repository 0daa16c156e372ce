// Stand-in for the game's HTTP backend (the subscription and version/IP check service), on 127.0.0.1.
// A billing stand-in: every number is unsubscribed until a test's own call to Subscribe marks it; only a subscribed
// number's save is kept.
// The verification code that the real service sends by SMS is printed to the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

public class GameServer
{
    class Account
    {
        public string code;
        public string device;
        public string save = string.Empty;
        public bool subscribed;
        public DateTime lastGemDay;
    }

    class SubsData
    {
        public string mobileNumber, deviceId, transType, code, resend;
    }

    public string Country = "Philippines";
    public string Version = "1.0";
    public int DailyGems = 1;
    public int RealWorldPrizes;
    readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
    readonly Random random = new Random();
    HttpListener listener;

    public static void Main(string[] args)
    {
        var server = new GameServer();
        int port = 5050;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[i + 1]); break;
                case "--country": server.Country = args[i + 1]; break;
                case "--version": server.Version = args[i + 1]; break;
            }
        }
        server.Start(port);
        Console.WriteLine("GameServer on http://127.0.0.1:" + port + "/api/");
        Task.Delay(-1).Wait();
    }

    public void Start(int port)
    {
        listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/api/");
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                string answer;
                try { answer = Answer(context.Request); }
                catch (Exception e) { context.Response.StatusCode = 500; answer = e.Message; }
                byte[] body = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/plain";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });
    }

    public void Stop()
    {
        listener.Close();
    }

    public void Subscribe(string number)
    {
        lock (accounts) { AccountOf(number).subscribed = true; }
    }

    public string CodeOf(string number)
    {
        lock (accounts) { return AccountOf(number).code; }
    }

    Account AccountOf(string number)
    {
        if (!accounts.ContainsKey(number))
        {
            accounts[number] = new Account();
        }
        return accounts[number];
    }

    string Answer(HttpListenerRequest request)
    {
        if (request.Url.AbsolutePath.EndsWith("/checker/input.jsp"))
        {
            return Country + "|" + Version;
        }
        string form = new StreamReader(request.InputStream, request.ContentEncoding).ReadToEnd();
        var fields = new Dictionary<string, string>();
        foreach (string pair in form.Split('&'))
        {
            string[] kv = pair.Split('=', 2);
            if (kv.Length == 2)
            {
                fields[WebUtility.UrlDecode(kv[0])] = WebUtility.UrlDecode(kv[1]);
            }
        }
        var data = JsonConvert.DeserializeObject<SubsData>(fields["subsData"]);
        lock (accounts)
        {
            Account account = AccountOf(data.mobileNumber);
            // The reply carries the save as it was found, before this call stores the one it brought.
            string found = account.save;
            string status = Transact(data, account, fields.ContainsKey("saveData") ? fields["saveData"] : string.Empty, out string saveStat, out string gems);
            var response = new { saveResStat = saveStat, transType = data.transType, gemReward = gems, subsResStat = status };
            return JsonConvert.SerializeObject(response) + "|" + found;
        }
    }

    string Transact(SubsData data, Account account, string save, out string saveStat, out string gems)
    {
        saveStat = account.save.Length > 0 ? "1" : "0";
        gems = string.Empty;
        bool otherDevice = account.device != null && account.device != data.deviceId;
        switch (data.transType)
        {
            case "4":
                if (data.mobileNumber.Length != 11 || !ulong.TryParse(data.mobileNumber, out _))
                {
                    return "Number not supported";
                }
                if (account.code == null || data.resend != "1")
                {
                    account.code = random.Next(1000, 10000).ToString();
                }
                Console.WriteLine("SMS to " + data.mobileNumber + ": your verification code is " + account.code);
                return "1";
            case "7":
                if (account.code == null || data.code != account.code)
                {
                    return "Invalid code";
                }
                if (otherDevice)
                {
                    return "Multiple login";
                }
                account.device = data.deviceId;
                return "1";
            case "8":
                account.device = null;
                return "1";
            case "3":
                if (otherDevice)
                {
                    return "Multiple login";
                }
                if (!account.subscribed)
                {
                    return "2";
                }
                if (save.Length > 0)
                {
                    account.save = save;
                }
                if (account.lastGemDay != DateTime.Today)
                {
                    account.lastGemDay = DateTime.Today;
                    gems = DailyGems.ToString();
                }
                return "3";
            case "1":
                if (otherDevice)
                {
                    return "Multiple login";
                }
                if (account.subscribed && RealWorldPrizes > 0)
                {
                    RealWorldPrizes--;
                    return "4";
                }
                return account.subscribed ? "1" : "0";
        }
        return "Unknown transaction";
    }
}
