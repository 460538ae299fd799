using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The gold and potion stores on the left panel, the billing stand-in and the receipt server.</summary>
public class StoreTests : GameTest
{
    [Theory]
    [InlineData("BuyGoldBtn", "StoreGold", 5, "CHEST OF COINS")]
    [InlineData("BuyPotionBtn", "StoreNeedle", 3, "100 POTIONS")]
    public void StoreListsItsRecordsAndTheBillingStandInRefusesAPurchase(string openButton, string item, int records, string lastName)
    {
        Seed(ReturningPlayer(gold: 500));
        Boot();
        GameHost.Click(openButton);
        GameHost.Wait(1);
        Assert.Equal(records, Regex.Matches(Screen(), @"button \S*/" + item + @"\(Clone\)/BuyBtn").Count);
        Assert.Contains(lastName, Screen());

        GameHost.Click(item + "(Clone)/BuyBtn");
        GameHost.Wait(1);
        var player = DataController.instance.PlayerDataInstance;
        Assert.Equal(500, player.inventory.gold);
        Assert.Equal(0, player.inventory.potion);
        Assert.True(player.progress.isWatchAds);
    }

    [Theory]
    [InlineData("BuyGoldBtn", "StoreGold", 200, "chestofcoins", 2000000, 0)]
    [InlineData("BuyPotionBtn", "StoreNeedle", 200, "100potions", 0, 100)]
    [InlineData("BuyGoldBtn", "StoreGold", 403, "chestofcoins", 0, 0)]
    public void PaidPurchaseIsGrantedWhenTheReceiptServerAnswers200(string openButton, string item, int status, string product, int gold, int potions)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using var server = new HttpListener();
        server.Prefixes.Add(url + "/");
        server.Start();
        string posted = null;
        var answered = server.GetContextAsync().ContinueWith(t =>
        {
            posted = t.Result.Request.Url.AbsolutePath + " " + new StreamReader(t.Result.Request.InputStream).ReadToEnd();
            t.Result.Response.StatusCode = status;
            t.Result.Response.Close();
        });
        Environment.SetEnvironmentVariable("RECEIPT_SERVER_URL", url);
        try
        {
            Seed(ReturningPlayer(gold: 0));
            Boot();
            GameHost.Click(openButton);
            GameHost.Wait(1);
            UnityPurchasing.AnswerPaidForTest(true);
            try { GameHost.Click(item + "(Clone)/BuyBtn"); }
            finally { UnityPurchasing.AnswerPaidForTest(false); }
            Assert.True(answered.Wait(5000));
            var player = DataController.instance.PlayerDataInstance;
            for (int i = 0; i < 40 && player.inventory.gold == 0 && player.inventory.potion == 0; i++)
            {
                Thread.Sleep(50);
                GameHost.Wait(0.1f);
            }
            GameHost.Wait(1);

            Assert.StartsWith("/inapp/editor ", posted);
            Assert.Contains(product, posted);
            Assert.Equal(gold, player.inventory.gold);
            Assert.Equal(potions, player.inventory.potion);
            Assert.Equal(status != 200, player.progress.isWatchAds);
            Assert.Contains("Left/Gold: " + gold.ToString("N0"), Screen());
            Assert.Contains("Left/Potion: " + potions, Screen());
        }
        finally
        {
            Environment.SetEnvironmentVariable("RECEIPT_SERVER_URL", null);
        }
    }
}
