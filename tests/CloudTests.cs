/*
 * Checks the readers of cloud sheets against CSV files laid out in a temporary folder. InStore
 * writes each (path, text) pair under a new folder, points LANRIDOR_CLOUD_STORE at it while the
 * test runs, and removes both afterwards. The tests read sheets by column header, so column order
 * and extra columns don't matter. They also check what the game shows or keeps when a book
 * changes, goes missing or has no such sheet.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CloudTests
{
    // Runs the test against a temp store holding the given (path, csv) pairs.
    static void InStore(Action<string> test, params string[] files)
    {
        // Each call gets its own Guid-named folder, so no test sees another's files.
        string store = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid());
        // The arguments alternate path and text: files[i] is a path under the store and files[i +
        // 1] is its CSV content.
        for (int i = 0; i < files.Length; i += 2)
        {
            string file = Path.Combine(store, files[i]);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, files[i + 1]);
        }
        Environment.SetEnvironmentVariable("LANRIDOR_CLOUD_STORE", store);
        try
        {
            test(store);
        }
        finally
        {
            // The finally clears the process-wide variable and deletes the folder even when the
            // test fails.
            Environment.SetEnvironmentVariable("LANRIDOR_CLOUD_STORE", null);
            Directory.Delete(store, true);
        }
    }

    [Fact]
    public void TestAdsListsCharactersRefetchesFailsAndRestarts()
    {
        InStore(store =>
        {
            Scenes.Register();
            Engine.LoadScene(1);
            Engine.Frame(TestHost.Frame);
            Text chars = TestHost.Find<Text>("Characters");
            TestAds ads = TestHost.Find<TestAds>("TestAds");
            // Columns out of order, an unknown one skipped, values typed.
            Assert.Equal("0 - Bob (30) <color=red>75</color>\n1 - Ann (7) <color=red>" + 12.5f + "</color>\n", chars.text);
            // Once the list is shown, the Loading object is hidden.
            Assert.False(Engine.Find("Loading").activeSelf);

            string book = Path.Combine(store, Scenes.TestBookId);
            // Rewriting the same book's sheet and fetching again replaces the whole list, so
            // nothing of Bob or Ann is kept.
            File.WriteAllText(Path.Combine(book, "characters.csv"), "name,age,health\nZed,1,2\n");
            ads.UpdateData();
            Assert.Equal("0 - Zed (1) <color=red>2</color>\n", chars.text);

            // With the book gone the fetch fails, and the text shows the failure message instead
            // of a list.
            Directory.Delete(book, true);
            ads.UpdateData();
            Assert.Equal("Не удалось подключиться к облаку", chars.text);

            // Restart goes back to scene 0, where Player exists and TestAds does not.
            ads.Restart();
            Assert.Equal(0, Application.loadedLevel);
            Assert.NotNull(Engine.Find("Player"));
            Assert.Null(Engine.Find("TestAds"));
        }, Scenes.TestBookId + "/characters.csv", "health,name,extra,age\n75,Bob,x,30\n12.5,Ann,y,7\n");
    }

    [Fact]
    public void BalanceSheetLoadsLastRowOfCurrentBookAndKeepsValuesWhenEmpty()
    {
        InStore(store =>
        {
            TestHost.Load(() => new GameObject("Balance", typeof(BalanceSheet)));
            BalanceSheet.BaseCloudData data = BalanceSheet.Instance.baseCloudData;
            // Full's last row (7000, 20, 4) is taken, mapped by header rather than by position.
            // Empty has only a header and NoSheet has no balance.csv, and both leave Full's values
            // in place.
            foreach (string book in new[] { "Full", "Empty", "NoSheet" })
            {
                LANRIDORCloud.FetchBook(book, null);
                BalanceSheet.Instance.Load();
                Assert.Equal(new[] { 20, 4, 7000 }, new[] { data.basereward, data.rewardrespectindex, data.amazon });
            }
        }, "Full/balance.csv", "amazon,basereward,rewardrespectindex\n1,2,3\n7000,20,4\n", "Empty/balance.csv", "basereward\n", "NoSheet/other.csv", "a\n1\n");
    }

    [Fact]
    public void BalanceSheetShopCopiesEveryPriceOfEachRow()
    {
        TestHost.Load(() => new GameObject("Shop", typeof(BalanceSheetShop)));
        BalanceSheetShop shop = BalanceSheetShop.Instance;
        // Row i of the result comes from row i of the i-th entry: row 0 from the first entry and
        // row 1 from the second.
        shop.LoadData(new[]
        {
            new BalanceSheetShop.BaseCloudDataShop { levelPrices = new[,] { { 1, 2, 3 }, { 4, 5, 6 } } },
            new BalanceSheetShop.BaseCloudDataShop { levelPrices = new[,] { { 7, 8, 9 }, { 10, 11, 12 } } }
        });
        Assert.Equal(new[,] { { 1, 2, 3 }, { 10, 11, 12 } }, shop.baseCloudData.levelPrices);
    }

    [Fact]
    public void ShippedBalanceBookIsReadAndPricesStopAtZero()
    {
        // This test runs outside InStore, so the sheets come from the shipped balance book. A
        // sheet that isn't there gives an empty array.
        BalanceLoader.AbilityItem[] items = LANRIDORCloud.ReadSheet<BalanceLoader.AbilityItem>(BalanceLoader.bookId, "items");
        Assert.Equal("Computer", items[0].name);
        Assert.Equal(new[] { 200, 500, 1000, 2000 }, items[0].Prices());
        Assert.Empty(LANRIDORCloud.ReadSheet<BalanceLoader.AbilityItem>(BalanceLoader.bookId, "missing"));
    }
}
