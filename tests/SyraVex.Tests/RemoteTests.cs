/*
 * Exercises the Core's domains against the HTTP server that TestEnvironment starts once for the
 * whole run. xUnit builds a new instance for each test, so the constructor gives every test a
 * fresh home folder, a container wired with this class's Network and Preferences, and a
 * merchandiser login whose token is saved as the current user. Tests call a domain's Fetch with
 * that token, and some then Save the result and read it back from local storage. Setting
 * network.Online or clearing preferences.User changes what the shared container sees partway
 * through a test, and the offline and sync tests depend on that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Newtonsoft.Json.Linq;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Validators;
using SyraVex.Core.DataAccess;
using SyraVex.Core.DataAccess.Syncronization.Models;
using Xunit;

namespace SyraVex.Tests
{
    /// <summary>The Core's remote calls, through its domains as AppSetup joins them, against the server stand-in.</summary>
    public class RemoteTests
    {
        readonly Network network = new Network();
        readonly Preferences preferences = new Preferences();
        readonly IContainer container;
        readonly TokenModel token;

        public RemoteTests()
        {
            // NewHome runs before the container is built, so any store the domains open under HOME
            // belongs to this test alone.
            TestEnvironment.NewHome();
            container = TestEnvironment.Container(network, preferences);
            token = container.Resolve<LoginDomain>().Login("merch@syravex.test", "flowers1");
            // Only the token type and access token are copied into the user; the sync test needs
            // this user present before records are pushed.
            preferences.User = new UserModel { TokenType = token.TokenType, AccessToken = token.AccessToken };
        }

        [Fact]
        public void LoginGivesATokenWithTheUsersNameAndRole()
        {
            // The name comes back with a space on each side, so the exact padded string is
            // compared; a wrong password must raise UserAuthenticationException instead of
            // returning a token.
            Assert.Equal(" Maria Lopez ", LoginValidators.GetUsernameByToken(token.AccessToken));
            Assert.Equal("Alreza.App.Merchandiser", LoginValidators.GetRoleByToken(token.AccessToken).Trim());
            Assert.Throws<UserAuthenticationException>(() => container.Resolve<LoginDomain>().Login("merch@syravex.test", "wrong"));
        }

        [Fact]
        public void ParametersAreSavedLocallyAndReadBack()
        {
            // One Fetch returns settings, products and stores together; each part goes to its own
            // domain's Save, and the assertions read from local storage rather than from the
            // response.
            var parameters = container.Resolve<ParametersDomain>().Fetch(token.TokenType, token.AccessToken).Data;
            container.Resolve<SettingsDomain>().Save(parameters.Settings);
            container.Resolve<ProductsDomain>().Save(parameters.Products);
            container.Resolve<StoresDomain>().Save(parameters.Stores);

            Assert.Equal("2000", container.Resolve<SettingsDomain>().GetSettingsByKey("Radius"));
            Assert.Equal("Arrangement", container.Resolve<ProductsDomain>().GetProductByUpc("071234500017").CategoryName);
            // Sorting makes the check independent of the order in which the local store returns
            // the stores.
            Assert.Equal(new[] { "1011", "2022", "3033" }, container.Resolve<StoresDomain>().Get().Select(s => s.StoreNumber).OrderBy(n => n));
        }

        [Fact]
        public void CategoryItemsAreSavedForTheAudits()
        {
            var categories = container.Resolve<CategoriesDomain>();
            categories.Save(categories.Fetch(token.TokenType, token.AccessToken).Categories);

            Assert.Equal(new[] { "Arrangement", "Consumer Bunch", "Mixed Bouquet", "Rose Bouquets" }, categories.Get().Select(c => c.CategoryName).OrderBy(n => n));
        }

        [Fact]
        public void AStoresHypotheticalInventoriesAndCategoryTotalsAreItsOwn()
        {
            // Rows are fetched for store 2022 and totals for store 1011; every row must carry
            // 2022, which shows the server filters by the store number passed in.
            var rows = container.Resolve<HypotheticalInventoryDomain>().Fetch(token.TokenType, token.AccessToken, "2022").Hypotheticals.ToList();
            var totals = container.Resolve<CategoryHypotheticalInventoryDomain>().Fetch(token.TokenType, token.AccessToken, "1011").HypotheticalCategories;

            Assert.NotEmpty(rows);
            Assert.All(rows, row => Assert.Equal("2022", row.StoreNumber));
            Assert.Equal(9, totals.Single(t => t.CategoryName == "Arrangement").Quantity);
        }

        [Fact]
        public void OnlyActiveMessagesAndVideosArePublished()
        {
            var messages = container.Resolve<MessageDomain>().Fetch(token.TokenType, token.AccessToken).Messages.ToList();
            var videos = container.Resolve<TutorialsDomain>().Fetch(token.TokenType, token.AccessToken).Tutorials.ToList();

            // The counts must match exactly, and every returned message and video must have Active
            // set.
            Assert.Equal(2, messages.Count);
            Assert.Equal(3, videos.Count);
            Assert.All(messages.Select(m => m.Active).Concat(videos.Select(v => v.Active)), Assert.True);
        }

        [Fact]
        public void TheStoresReportsAreFoundByTheStore()
        {
            // The sales report takes a whole StoreModel, while the new-report call takes only the
            // store number and must return Data ending in that number as its last path segment.
            var store = new StoreModel { StoreId = 101, StoreNumber = "1011", DistrictCode = "NV01", Facility = "CHI1" };

            Assert.Contains("Chico Esplanade", container.Resolve<SalesReportDomain>().Fetch(token.TokenType, token.AccessToken, store).Data);
            Assert.EndsWith("/1011", container.Resolve<NewReportDomain>().Fetch(token.TokenType, token.AccessToken, "1011").Data);
        }

        [Fact]
        public async Task RecordsWaitOfflineOrRefusedAndArePushedWhenTheServerTakesThem()
        {
            var user = preferences.User;
            var sync = container.Resolve<ISyncronizationManager>();
            // The sync store must be initialized before records can be queued or pushed.
            await sync.InitializeAzureMobileServiceAsync();
            network.Online = false;
            // The server runs for the whole test run and keeps what is pushed to it, so a
            // tick-based UPC keeps this record from matching one pushed by an earlier test.
            var upc = DateTime.Now.Ticks.ToString();

            container.Resolve<ProductsDomain>().SaveProductsToSync(new List<ProductModel> { new ProductModel { Upc = upc, ProductName = "Rose", StoreQuantity = "4" } },
                "st-1011", "merch@syravex.test", DateTime.Now, DateTime.Now, SyncronizationConstants.KeyInventoryRecord, 0, "");
            Assert.True(await sync.ValidateHasRecordsToAsync());
            network.Online = true;
            // Online but with no saved user, SyncAsync leaves the record queued; restoring the
            // user lets the next SyncAsync push it and empty the queue.
            preferences.User = null;
            await sync.SyncAsync();
            Assert.True(await sync.ValidateHasRecordsToAsync());
            preferences.User = user;
            await sync.SyncAsync();

            Assert.False(await sync.ValidateHasRecordsToAsync());
            // The record's StoreQuantity of "4" must arrive in the server's Inventory table as the
            // number 4 under the same UPC.
            Assert.Contains(TestEnvironment.Server("tables/Inventory").Children<JObject>(), item => item.Value<string>("Upc") == upc && item.Value<int>("Quantity") == 4);
        }

        [Fact]
        public async Task AnUploadedPictureComesBackAsADocumentOfItsType()
        {
            var sync = container.Resolve<ISyncronizationManager>();
            await sync.InitializeAzureMobileServiceAsync();
            // The base64 text is decoded and then re-encoded, so a malformed literal throws
            // FormatException here before anything is uploaded.
            var png = Convert.ToBase64String(Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR4nGNgYGD4DwABBAEAcCBlCwAAAABJRU5ErkJggg=="));

            // The JSON is built by interpolation, where doubled braces produce literal ones; the 2
            // passed here is the image type that FetchImages filters on.
            await container.Resolve<CategoriesDomain>().AddItemImageRecordToAsync($"{{\"fileName\":\"3033-Redding-Back Wall.jpg\",\"storenumber\":\"3033\",\"base64\":\"{png}\"}}", 2, "");
            var documents = container.Resolve<DocumentsDomain>();

            Assert.Contains(documents.FetchImages(token.TokenType, token.AccessToken, 2, "&storeNumber=3033").Documents, d => d.Name == "3033-Redding-Back Wall.jpg");
            // Type 1 with the same store filter must find nothing, so the type is part of the
            // match; the plain Fetch then counts documents whose TypeFile is 0.
            Assert.Empty(documents.FetchImages(token.TokenType, token.AccessToken, 1, "&storeNumber=3033").Documents);
            Assert.Equal(2, documents.Fetch(token.TokenType, token.AccessToken).Documents.Count(d => d.TypeFile == 0));
        }

        [Fact]
        public void WithoutNetworkACallRaisesTheConnectionError()
        {
            // Offline, Fetch must throw InternetException carrying the connection-error text from
            // the Core's resources.
            network.Online = false;

            var error = Assert.Throws<InternetException>(() => container.Resolve<MessageDomain>().Fetch(token.TokenType, token.AccessToken));
            Assert.Equal(SyraVex.Core.Resources.GeneralStrings.MessageConnectionError, error.Message);
        }
    }
}
