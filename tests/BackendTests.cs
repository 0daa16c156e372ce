/*
 * Runs the subscription and registration flow end to end over real HTTP against a GameServer on a
 * loopback port. ServerTest starts that server when each test object is built and stops it on
 * disposal. It builds the popup manager and the BackendController prefab and points the prefab's
 * URLs at the server. It also waits for named popups, presses buttons, fills inputs, registers the
 * number and makes calls for a second phone. BackendTests uses these to check the country and
 * version checks, registration errors, daily gems and save loading. It also covers another phone
 * holding or releasing the number, and the retry offered after a failed or unanswered call. Waits
 * go through Until, so a flow that stalls fails the test instead of hanging.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Elnovex;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
using Xunit;
using State = BackendController.BackEndCheckState;

// The popup manager and the BackendController prefab, pointed at a server stand-in on a free loopback port.
public abstract class ServerTest : GameTest, IDisposable
{
    /// <summary>
    /// Eleven digits. Test AWrongNumberOrCodeAndUntickedTermsAreRefused shows that a ten-digit
    /// number is refused.
    /// </summary>
    protected const string Number = "09171234567";
    protected readonly GameServer server = new GameServer();
    protected readonly int port = FreePort();
    protected GoodPopupManager popups;
    protected BackendController backend;

    /// <summary>
    /// xUnit builds a new test object for each test, so every test gets its own server started on
    /// its own port before the test body runs.
    /// </summary>
    protected ServerTest() => server.Start(port);

    /// <summary>
    /// Stops the server first, then calls the Dispose method reachable by name; the explicit
    /// interface method cannot be called that way, so this is not recursion.
    /// </summary>
    void IDisposable.Dispose()
    {
        server.Stop();
        Dispose();
    }

    static int FreePort()
    {
        // Port 0 lets the system pick a free loopback port, and the listener is stopped so that
        // the server can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int free = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return free;
    }

    protected string Url(string path) => "http://127.0.0.1:" + port + "/api/" + path;

    // Loopback answers come within a frame, before any despawn delay would end, so popups go at once here.
    protected void Title(bool inPhilippines = true)
    {
        // When the flag is set beforehand, the wait at the end passes at once. Otherwise it lasts
        // until the first version check has stored the country.
        if (inPhilippines)
        {
            PlayerPrefs.SetInt(PrefsKeyNames.USER_IN_PH, 1);
        }
        popups = Scenes.BuildPopupManager();
        Scenes.Set(popups, "despawnDelay", 0f);
        Launch();
        Until(() => PlayerPrefs.HasKey(PrefsKeyNames.USER_IN_PH));
    }

    // The BackendController prefab as the title creates it, pointed at the server stand-in.
    protected void Launch()
    {
        CreateStaticClass.InstanstiatePrefab("BackendController");
        backend = BackendController.Instance;
        backend.subsUrl = Url("input.jsp");
        backend.ipCheckUrl = Url("checker/input.jsp");
    }

    /// <summary>
    /// Fails the test unless the condition becomes true within Host.RunUntil's limit of 300.
    /// </summary>
    protected static void Until(Func<bool> done) => Assert.True(Host.RunUntil(done, 300));

    protected GoodPopupWindow Shown(string popup)
    {
        // Waits until the popup shown now carries the given name, so a popup that is closing or
        // was shown earlier does not count.
        Until(() => popups.currentPopup != null && popups.currentPopup.name == popup);
        return popups.currentPopup;
    }

    protected static void Press(GoodPopupWindow popup, int button) => popup.Buttons[button].gameObject.SendMessage("OnClick");

    protected static void Send(GoodPopupInput popup, string text, int button = 0)
    {
        popup.input.value = text;
        Press(popup, button);
    }

    protected static string Text(GoodPopupWindow popup, string label) => popup.transform.Find(label).GetComponent<UILabel>().text;

    /// <summary>
    /// Sends the number, then ticks the terms box and sends the code with the verify popup's second
    /// button. A null code means the server's real code for the number, and an empty string sends
    /// an empty code.
    /// </summary>
    protected GoodPopupVerify Register(string code = null)
    {
        Send((GoodPopupInput)Shown("Register-Popup"), Number);
        var verify = (GoodPopupVerify)Shown("Verify-Popup");
        verify.toggle.value = true;
        Send(verify, code ?? server.CodeOf(Number), 1);
        return verify;
    }

    // Another phone's own call for the same number.
    protected string OtherPhone(string transType, string code = "", string save = "")
    {
        var data = new SubsDataParams();
        data.SetValues(Number, transType, code, "0");
        data.deviceId = "other-phone";
        var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["subsData"] = JsonWriter.Serialize(data), ["saveData"] = save });
        using var client = new HttpClient();
        return client.PostAsync(Url("input.jsp"), form).Result.Content.ReadAsStringAsync().Result;
    }
}

public class BackendTests : ServerTest
{
    /// <summary>
    /// Every test starts from profile 5.
    /// </summary>
    public BackendTests() => PlayerData.ImportProfile(5);

    [Fact]
    public void ARegisteredAndVerifiedNumberIsCheckedForASubscription()
    {
        Title();
        Register();
        Assert.Equal("SUBSCRIBE", Text(Shown("Generic-1Button"), "Title"));
        Assert.Equal(Number, PlayerPrefs.GetString(PrefsKeyNames.MOBILE_ID_NO));
    }

    [Theory]
    [InlineData("Philippines", 1)]
    [InlineData("Japan", 0)]
    public void TheFirstVersionCheckKeepsTheCountry(string country, int inPhilippines)
    {
        server.Country = country;
        Title(false);
        // Philippines stores 1 and Japan stores 0, and the check leaves no popup open.
        Assert.Equal(inPhilippines, PlayerPrefs.GetInt(PrefsKeyNames.USER_IN_PH));
        Assert.False(popups.HasActivePopup);
    }

    [Fact]
    public void AnOutdatedGameIsSentToTheStore()
    {
        server.Version = "2.0";
        Title();
        AndroidMessage message = null;
        Until(() => (message = UnityEngine.Object.FindObjectOfType<AndroidMessage>()) != null);
        Assert.Equal("Game Outdated", message.title);
        // Answering the outdated message with "0" opens the game's market page.
        message.onPopUpCallBack("0");
        Assert.StartsWith("market://details?id=", Application.lastOpenedURL);
    }

    [Fact]
    public void AWrongNumberOrCodeAndUntickedTermsAreRefused()
    {
        Title();
        var register = (GoodPopupInput)Shown("Register-Popup");
        // Ten digits are refused by the game with a local message. The eleven-character entry with
        // a letter reaches the server, which answers with INVALID MOBILE NUMBER.
        Send(register, "0917123456");
        Assert.Equal("Enter a valid Mobile Number.", register.status.text);
        Send(register, "0917123456x");
        Assert.Equal("INVALID MOBILE NUMBER", ((GoodPopupInput)Shown("Register-Popup")).status.text);
        var verify = Register("");
        Assert.Equal("Please enter a valid Verification Code.", verify.status.text);
        verify.toggle.value = false;
        Send(verify, server.CodeOf(Number), 1);
        Assert.Equal("Please agree on the terms and conditions.", verify.status.text);
        verify.toggle.value = true;
        // A code the server does not hold is refused, and the number is never stored.
        Send(verify, "0000", 1);
        Until(() => verify.status.text == "INVALID CODE");
        Assert.False(PlayerPrefs.HasKey(PrefsKeyNames.MOBILE_ID_NO));
    }

    [Fact]
    public void ASubscriberGetsTheDailyGemsOnceADay()
    {
        PlayerPrefs.SetString(PrefsKeyNames.MOBILE_ID_NO, Number);
        server.Subscribe(Number);
        Title(false);
        backend.SubCheck();
        var congratulation = Shown("Generic-1Button");
        Assert.Equal("You have received 1 GEMS. Thank you for subscribing.", Text(congratulation, "Body"));
        Assert.Equal(1, PlayerPrefs.GetInt("Gems"));
        Press(congratulation, 0);
        // A second check on the same day adds no gems and shows no popup, so after 30 frames the
        // state is okay and gems are still 1.
        backend.SubCheck();
        Host.Frames(30);
        Assert.Equal(State.SUBSCRIPTION_OKAY, backend.backState);
        Assert.Equal(1, PlayerData.Gems);
        Assert.False(popups.HasActivePopup);
    }

    [Fact]
    public void TheServersSaveIsOfferedOnANewInstallAndLoaded()
    {
        server.Subscribe(Number);
        server.DailyGems = 0;
        PlayerPrefs.SetString(PrefsKeyNames.MOBILE_ID_NO, Number);
        PlayerData.Coins = 50;
        PlayerData.ImportProfile(6);
        Title(false);
        backend.SubCheck();
        // The first install, with 50 coins and profile 6, runs until the load offer has been
        // recorded.
        Until(() => PlayerPrefs.HasKey(PrefsKeyNames.SHOWN_LOAD_POPUP));

        // A new prefs folder acts as a fresh install, with coins and progress reset. Accepting the
        // offered save must bring back 50 coins and unlock Level05.
        PlayerPrefs.Folder += "-reinstalled";
        PlayerData.coins = -1;
        PlayerData.ImportProfile(5);
        PlayerPrefs.SetString(PrefsKeyNames.MOBILE_ID_NO, Number);
        backend.SubCheck();
        Press(Shown("Generic-2Button"), 0);
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.False(MadLevelManager.MadLevelProfile.IsLocked("Level05"));
    }

    [Fact]
    public void TheOtherPhonesSaveIsLoadedNotAnEarlierReply()
    {
        Title();
        Register();
        var subscribe = Shown("Generic-1Button");
        PlayerData.Coins = 70;
        string save = PlayerData.Export();
        PlayerData.Coins = 0;
        // The other phone's calls all come before the subscribe press, and only the last carries
        // the 70-coin save. That save is the one loaded, not a reply that came earlier.
        OtherPhone("8");
        OtherPhone("4");
        OtherPhone("7", server.CodeOf(Number));
        server.Subscribe(Number);
        OtherPhone("3", save: save);
        Press(subscribe, 0);
        Press(Shown("Generic-2Button"), 0);
        Assert.Equal(70, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void ANumberInUseOnAnotherPhoneIsTakenBack()
    {
        OtherPhone("4");
        OtherPhone("7", server.CodeOf(Number));
        Title();
        Register();
        var retake = Shown("Generic-1Button");
        Assert.Equal("Multiple Login", Text(retake, "Title"));
        // The other phone registered first, so registering here shows Multiple Login. Pressing it
        // and registering again takes the number, and afterwards the other phone's call is
        // answered with Multiple login.
        Press(retake, 0);
        Register();
        Assert.Equal("SUBSCRIBE", Text(Shown("Generic-1Button"), "Title"));
        Assert.Contains("Multiple login", OtherPhone("3"));
    }

    [Fact]
    public void UnsubscribingReleasesTheNumber()
    {
        server.Subscribe(Number);
        Title();
        Register();
        Until(() => backend.backState == State.SUBSCRIPTION_OKAY);
        // A relaunch: a new BackendController that checks the stored number.
        UnityEngine.Object.Destroy(backend.gameObject);
        Host.Frame();
        Launch();
        Until(() => backend.backState == State.SUBSCRIPTION_OKAY);
        // Unsubscribing the number brings back the register popup, and the other phone is no
        // longer refused.
        var unsubscribe = new GameObject("Unsubscribe").AddComponent<TempUnsubscribe>();
        unsubscribe.minInput = new GameObject("Number").AddComponent<UILabel>();
        unsubscribe.minInput.text = Number;
        unsubscribe.OnButtonClick();
        Shown("Register-Popup");
        Assert.DoesNotContain("Multiple login", OtherPhone("3"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AFailedOrUnansweredCallOffersARetry(bool unanswered)
    {
        Title();
        var register = (GoodPopupInput)Shown("Register-Popup");
        // This listener accepts connections but never answers. Pointing the game at it with a 0.5
        // second timeout must show the error between 0.5 and 0.55 seconds later. With the server
        // stopped, the refused call must show it within a second.
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        if (unanswered)
        {
            backend.subsUrl = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
            backend.timeOutDuration = 0.5f;
        }
        server.Stop();
        Send(register, Number);
        float sent = Time.time;
        var error = Shown("Generic-1Button");
        Assert.Equal("Connection Error", Text(error, "Title"));
        Assert.InRange(Time.time - sent, unanswered ? 0.5f : 0, unanswered ? 0.55f : 1);
        silent.Stop();
        // The server is back on its old port, so pressing retry must carry the number through to
        // the verify popup.
        server.Start(port);
        backend.subsUrl = Url("input.jsp");
        Press(error, 0);
        Shown("Verify-Popup");
    }
}
