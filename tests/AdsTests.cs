using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using AdServerStandIn;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void AStartFetchesTheCrossPromotionListAndTheNextStartReadsItBack()
    {
        AdServer server = AdServer.Start(0, Sample("list.xml"));
        StartVia(server.Port, server.Stop);
        // The saved WL.wat must hold the served list text unchanged, and two.png must be the
        // sample image byte for byte.
        Assert.Equal(File.ReadAllText(Sample("list.xml")), File.ReadAllText(WL()));
        Assert.Equal(File.ReadAllBytes(Sample("two.png")), File.ReadAllBytes(Path.Combine(root, "two.png")));
        // One entry per GameWL in list order, each given as its texture's width x height, or
        // "none" where it has no texture.
        Assert.Equal("25x12 12x12", Textures());
        Run("click btnGame1");
        Assert.Equal("lc.lcsdk.U3dCall.OpenDownload(com.example.one)", Android.Last());
        // The server is stopped and the proxy is restored by now, so the same textures and the
        // same click target can only come from the saved WL.wat and the images saved under root.
        Start();
        Assert.Equal("25x12 12x12", Textures());
        Run("click btnGame1");
        Assert.Equal("lc.lcsdk.U3dCall.OpenDownload(com.example.one)", Android.Last());
    }

    [Fact]
    public void AFileNameLeavingTheDataFolderIsRefusedAndTheSavedListReadsBackTheSame()
    {
        // A sibling of the root folder; the second ad's filename "../" plus this name points at it
        // from inside root.
        string outside = root + ".png";
        string list = "<game><id>4</id><ads><ad><package>q</package><img>http://api.adservice.example/q.png</img>"
            + "<filename>q.png</filename></ad><ad><package>p</package><img>http://api.adservice.example/p.png</img>"
            + "<filename>../" + Path.GetFileName(outside) + "</filename></ad></ads></game>";
        // The JSON envelope with rc 0 that carries the list as its data string.
        string answer = "{\"rc\":0,\"msg\":\"ok\",\"data\":\"" + list + "\"}";
        StartAnswered(answer);
        Assert.False(File.Exists(outside));
        // StartAnswered answers the image request with the same envelope as the list request, so
        // q.png is saved holding the whole answer text.
        Assert.Equal(answer, File.ReadAllText(Path.Combine(root, "q.png")));
        Assert.Equal(list, File.ReadAllText(WL()));
        Start();
        // The list saved by the previous start gives id 4 when it is read back.
        Assert.Equal(4, AdsWL.gameWLManager.id);
    }

    [Fact]
    public void AnAnswerThatIsNotJsonOrWhoseRcIsNotZeroLeavesTheListAndAFailedDownloadLeavesTheImage()
    {
        AdServer server = AdServer.Start(0, Sample("list.xml"));
        StartVia(server.Port, server.Stop);
        // Neither this answer nor the next one (rc 1, id 9) may replace the list saved from
        // list.xml, whose id is 3.
        StartAnswered("no json here");
        StartAnswered("{\"rc\":1,\"msg\":\"no\",\"data\":\"<game><id>9</id></game>\"}");
        Assert.Equal(File.ReadAllText(Sample("list.xml")), File.ReadAllText(WL()));
        Assert.Equal(3, AdsWL.gameWLManager.id);
        Assert.Equal("25x12 12x12", Textures());
        // A folder that holds only a copy of the list, so the server started from it can give the
        // list but not the images.
        string imageless = Path.Combine(root, "server", "list.xml");
        Directory.CreateDirectory(Path.GetDirectoryName(imageless));
        File.Copy(Sample("list.xml"), imageless);
        server = AdServer.Start(0, imageless);
        StartVia(server.Port, server.Stop);
        // The image download that fails must leave the two.png saved by the first start in place.
        Assert.Equal(File.ReadAllBytes(Sample("two.png")), File.ReadAllBytes(Path.Combine(root, "two.png")));
    }

    [Fact]
    public void TheInterstitialsActionRunsOnceOnAdmobFullOpenedAndRemoveAdsIsKeptAcrossARestart()
    {
        int runs = 0;
        Ads.ads.showInterstitialAd(() => runs++);
        Assert.Contains("lc.lcsdk.AdsManager.showInterstitialAd()", Android);
        Run("wait 1");
        Assert.Equal(0, runs);
        // A second AdmobFullOpened must not run the action again, and the wait 3 that follows lets
        // any two-second fallback pass too.
        Msg().ReceiveFromAndroid(AndroidRecMsg.AdmobFullOpened);
        Msg().ReceiveFromAndroid(AndroidRecMsg.AdmobFullOpened);
        Run("wait 3");
        Assert.Equal(1, runs);

        // The remove-ads flag must outlast the restart: afterwards the action runs at once, the
        // banner is hidden, and no interstitial call is made.
        Ads.ads.setbRemoveAds(true);
        Start();
        Ads.ads.showInterstitialAd(() => runs++);
        Assert.Equal(2, runs);
        Assert.Contains("lc.lcsdk.AdsManager.hideBanner()", Android);
        Assert.DoesNotContain("lc.lcsdk.AdsManager.showInterstitialAd()", Android);
    }

    [Fact]
    public void WithoutAnAnswerTheInterstitialsActionRunsOnceAfterTwoSecondsAndNotAdmobFullRunsItAtOnce()
    {
        int runs = 0;
        Ads.ads.showInterstitialAd(() => runs++);
        // With no answer the action runs at the two-second fallback: nothing by 1.9 s, once by 1.9
        // + 0.2 = 2.1 s.
        Run("wait 1.9");
        Assert.Equal(0, runs);
        Run("wait 0.2");
        Assert.Equal(1, runs);
        // Late answers after the fallback has run must not run the action again.
        Msg().ReceiveFromAndroid(AndroidRecMsg.AdmobFullOpened);
        Msg().ReceiveFromAndroid(AndroidRecMsg.NotAdmobFull);
        Assert.Equal(1, runs);

        Ads.ads.showInterstitialAd(() => runs++);
        // NotAdmobFull runs the action at once (runs 1 to 2), and the wait 3 afterwards shows that
        // the fallback does not run it a second time.
        Msg().ReceiveFromAndroid(AndroidRecMsg.NotAdmobFull);
        Assert.Equal(2, runs);
        Run("wait 3");
        Assert.Equal(2, runs);
    }

    [Fact]
    public void ComingBackShowsTheResumeAdOnlyAfterTwoSecondsAndNotAfterAnAdARatingOrRemoveAds()
    {
        // The resume ad itself (AdsManager.ShowFullAds) does nothing here: its time, preTime, shows it.
        Run("wait 3", "pause", "resume");
        // preTime changes only when the resume ad is shown, so a changed preTime marks a show.
        float shown = AdsFromResume.preTime;
        Assert.True(shown > 3);
        // One second after the last show is under two seconds, so there is no show.
        Run("wait 1", "pause", "resume");
        Assert.Equal(shown, AdsFromResume.preTime);
        // More than two seconds have passed, but the resume that follows the rating click must not
        // show the ad; the next resume one second later does.
        Run("wait 2", "click btnRate", "pause", "resume");
        Assert.Equal(shown, AdsFromResume.preTime);
        Run("wait 1", "pause", "resume");
        Assert.True(AdsFromResume.preTime > shown);

        // After an interstitial the next resume shows nothing, even 3 s later; the resume after
        // that does.
        Ads.ads.showInterstitialAd(null);
        shown = AdsFromResume.preTime;
        Run("wait 3", "pause", "resume");
        Assert.Equal(shown, AdsFromResume.preTime);
        Run("wait 3", "pause", "resume");
        Assert.True(AdsFromResume.preTime > shown);

        // Once ads are removed, resuming never updates preTime.
        Ads.ads.setbRemoveAds(true);
        shown = AdsFromResume.preTime;
        Run("wait 3", "pause", "resume");
        Assert.Equal(shown, AdsFromResume.preTime);
    }

    [Fact]
    public void TheAndroidSidesCallbacksReachTheGame()
    {
        Run("click btnPlay", "click btnSignClose", "click btnRemoveAds");
        Assert.Equal("com.selrobex.KdTool.toast(购买出现问题，请稍后重试)", Android.Last());
        int runs = 0;
        GameInterface.rewardAction = () => runs++;
        // AdmobReward runs rewardAction, while UnityAdsReward grants 2000 coins with a tip instead
        // and leaves runs at 1.
        Msg().ReceiveFromAndroid(AndroidRecMsg.AdmobReward);
        Assert.Equal(1, runs);
        Assert.Equal("0", Text("CarsView", "txtPlayerCoin"));
        Msg().ReceiveFromAndroid(AndroidRecMsg.UnityAdsReward);
        Assert.Equal(1, runs);
        Assert.Equal("2000", Text("CarsView", "txtPlayerCoin"));
        Assert.Equal("获得 2000 钻石.", Text("TipView", "txtMessage"));

        // Owning the unlock-all gift and remove-ads must survive the restart: after it, those
        // buttons and the lock are hidden and no car is locked.
        Msg().OwnedItemFromAndroid(GameImp.giftUnlockAll);
        Msg().OwnedItemFromAndroid(GameImp.removead);
        Start();
        Run("click btnPlay", "click btnNextCar");
        Assert.False(Shown("CarsView", "btnGift"));
        Assert.False(Shown("CarsView", "btnRemoveAds"));
        Assert.False(Shown("CarsView", "objLock"));
        Assert.All(CarManager.Instance.cars, car => Assert.False(car.Locked));

        // OpenPay only sends the pay call (runs stays 1); the action runs when the purchase result
        // arrives (runs goes to 2).
        GameManager.OpenPay(GameImp.d210, () => runs++);
        Assert.Equal("com.selrobex.KdTool.pay(d210, 200, d210)", Android.Last());
        Assert.Equal(1, runs);
        GameManager.ZjzShowBuyResult(GameImp.d210);
        Assert.Equal(2, runs);
    }

    [Fact]
    public void APackIsGrantedOnceOnItsAnswerAndTheVideoPackToastsWithoutAds()
    {
        int runs = 0;
        GameManager.OpenPay(GameImp.d950, () => runs++);
        // Both the payed and the pay answers come for the same pack, and the action must run only
        // once.
        Msg().PayedItemFromAndroid(GameImp.d950);
        Msg().PayItemFromAndroid(GameImp.d950);
        Assert.Equal(1, runs);
        GameManager.OpenPay(GameImp.d100, () => runs++);
        // The video pack only shows the no-ads toast, and its action does not run.
        Assert.Equal("com.selrobex.KdTool.toast(暂无广告)", Android.Last());
        Assert.Equal(1, runs);
    }

    static string Sample(string name)
    {
        return Path.Combine(AppContext.BaseDirectory, "sample", name);
    }

    string WL()
    {
        return Path.Combine(root, "WL.wat");
    }

    static AndroidRecMsg Msg()
    {
        // The AndroidRecMsg component on the root object of that name receives the messages the
        // tests send.
        return Runtime.RootObjects.First(go => go.name == "AndroidRecMsg").GetComponent<AndroidRecMsg>();
    }

    static string Textures()
    {
        return string.Join(" ", AdsWL.gameWLManager.gameWLS.Cast<GameWL>().Select(g => g.texture == null ? "none" : g.texture.width + "x" + g.texture.height));
    }

    /// <summary>A start whose requests go through the proxy on port, given four seconds to finish; then stop.</summary>
    void StartVia(int port, Action stop)
    {
        // New HttpClient instances use DefaultProxy, so every request this start makes goes to the
        // local port; the finally block puts the old proxy back and stops the server even when
        // Start or Run throws.
        IWebProxy proxy = HttpClient.DefaultProxy;
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        try
        {
            Start();
            Run("wait 4");
        }
        finally
        {
            HttpClient.DefaultProxy = proxy;
            stop();
        }
    }

    /// <summary>A start whose server answers every request with 200 and body.</summary>
    void StartAnswered(string body)
    {
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for the
        // proxy.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(() =>
        {
            // One connection at a time: read the header lines up to the blank line, read and drop
            // a body as long as Content-Length (the 15 characters of "Content-Length:" are
            // skipped), then send the fixed 200 answer and close the connection.
            while (true)
            {
                using TcpClient client = listener.AcceptTcpClient();
                StreamReader reader = new StreamReader(client.GetStream());
                int length = 0;
                for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
                {
                    if (line.StartsWith("Content-Length:")) length = int.Parse(line.Substring(15));
                }
                reader.ReadBlock(new char[length], 0, length);
                client.GetStream().Write(Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body) + "\r\nConnection: close\r\n\r\n" + body));
            }
        });
        // Stopping the listener makes the pending AcceptTcpClient throw, which ends the loop.
        StartVia(((IPEndPoint)listener.LocalEndpoint).Port, listener.Stop);
    }
}
