/*
 * Checks the Core's static validators directly, with no server or container. Tokens are built
 * locally by Token, so the claims each test feeds to the login validators are visible in the test
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Validators;
using SyraVex.Core.Resources;
using Xunit;

namespace SyraVex.Tests
{
    public class ValidatorsTests
    {
        /// <summary>
        /// Joins a fixed header, the claims in base64url form (padding dropped, '+' and '/'
        /// replaced by '-' and '_') and a fixed signature into a three-part token.
        /// </summary>
        static string Token(string claims) => "eyJhbGciOiJIUzI1NiJ9." + Convert.ToBase64String(Encoding.UTF8.GetBytes(claims)).TrimEnd('=').Replace('+', '-').Replace('/', '_') + ".c2ln";

        [Fact]
        public void TheTokenGivesTheNameWithItsFirstLetterAndTheRole()
        {
            var token = Token("{\"sub\":\"ana@syravex.test\",\"name\":\"Ana Diaz\",\"role\":\"Alreza.App.Analyst\",\"exp\":17}");

            // The username comes back with a leading space, so its second character is the name's
            // first letter.
            Assert.Equal("A", LoginValidators.GetUsernameByToken(token).Substring(1, 1));
            Assert.Equal("Ana Diaz", LoginValidators.GetUsernameByToken(token).Trim());
            Assert.Equal("Alreza.App.Analyst", LoginValidators.GetRoleByToken(token).Trim());
            // With no role claim, the role is an empty string and is compared without trimming;
            // when the role is given as an array, the name can still be read.
            Assert.Equal("", LoginValidators.GetRoleByToken(Token("{\"sub\":\"x\",\"name\":\"Ana\",\"exp\":17}")));
            Assert.Equal("Ana", LoginValidators.GetUsernameByToken(Token("{\"sub\":\"x\",\"name\":\"Ana\",\"role\":[\"Alreza.App.Analyst\",\"Admin\"]}")).Trim());
        }

        [Theory]
        [InlineData("", "secret", true)]
        [InlineData("ana@syravex.test", "", true)]
        [InlineData("ana@syravex.test", "secret", false)]
        public void LoginNeedsEmailPasswordAndTheClockIn(string email, string password, bool clockIn)
        {
            // Each row leaves out exactly one thing (an empty email, an empty password, or clockIn
            // set to false) and each gives EmptyMessage; with all three present the result is
            // empty.
            Assert.Equal(GeneralStrings.EmptyMessage, LoginValidators.IsNullOrEmpty(email, password, clockIn));
            Assert.Equal("", LoginValidators.IsNullOrEmpty("ana@syravex.test", "secret", true));
        }

        [Fact]
        public void ASessionExpiresAfterTwoHoursAndStockSentOnTheSameDayOfAnotherMonthIsNotSentToday()
        {
            // At 119 minutes the session is not yet expired, and at exactly two hours it is; a
            // null date counts as not expired. A send dated today counts as sent today, while the
            // same day one month back does not.
            Assert.False(SessionValidators.ValidateSessionExpired(DateTime.Now.AddMinutes(-119).ToString("o")));
            Assert.True(SessionValidators.ValidateSessionExpired(DateTime.Now.AddHours(-2).ToString("o")));
            Assert.False(SessionValidators.ValidateSessionExpired(null));
            Assert.True(SessionValidators.ValidateDateSendStock(DateTime.Now.ToString("o")));
            Assert.False(SessionValidators.ValidateDateSendStock(DateTime.Now.AddMonths(-1).ToString("o")));
        }

        [Fact]
        public void PendingDataIsAnyUnsubmittedCount()
        {
            var none = new List<ProductModel>();
            // Empty lists mean nothing is pending; a single item in either of the other two lists
            // is enough to make data pending.
            Assert.False(SessionValidators.IsInformationPendingForSubmit(none, none, new List<CategoryModel>()));
            Assert.True(SessionValidators.IsInformationPendingForSubmit(none, new[] { new ProductModel() }, new List<CategoryModel>()));
            Assert.True(SessionValidators.IsInformationPendingForSubmit(none, none, new[] { new CategoryModel() }));
        }

        [Fact]
        public void TheCoolerCodeMustStartWithTheStoreNumber()
        {
            // Only a code that starts with the store number matches, and a null code returns false
            // instead of throwing.
            Assert.True(ScannerValidators.IsEqualCode("1011-COOLER-A", "1011"));
            Assert.False(ScannerValidators.IsEqualCode("2022-COOLER-A", "1011"));
            Assert.False(ScannerValidators.IsEqualCode(null, "1011"));
        }

        [Fact]
        public void OnlyCountedLinesAreSubmitted()
        {
            // The product line with an empty StoreQuantity is dropped.
            var products = InventoryValidators.ValidateEmptyFieldQuantity(new List<ProductModel>
            {
                new ProductModel { Upc = "1", StoreQuantity = "4" },
                new ProductModel { Upc = "2", StoreQuantity = "" }
            });
            // A category line needs both StoreQuantity and TorvovioQuantity, so B, which has no
            // TorvovioQuantity, is dropped.
            var categories = InventoryValidators.ValidateEmptyFieldQuantity(new List<CategoryModel>
            {
                new CategoryModel { BuyerItemCode = "A", StoreQuantity = "1", TorvovioQuantity = "2" },
                new CategoryModel { BuyerItemCode = "B", StoreQuantity = "1" }
            });

            Assert.Equal("1", Assert.Single(products).Upc);
            Assert.Equal("A", Assert.Single(categories).BuyerItemCode);
        }

        [Theory]
        [InlineData("https://www.youtube.com/watch?v=dQw4w9WgXcQ")]
        [InlineData("https://youtu.be/dQw4w9WgXcQ")]
        [InlineData("https://www.youtube.com/embed/dQw4w9WgXcQ")]
        public void TheVideoIdComesFromEveryYouTubeLinkForm(string link)
        {
            // The watch, short-link and embed forms of the YouTube URL all yield the same video
            // id.
            Assert.Equal("dQw4w9WgXcQ", InternetValidators.ExtractVideoIdFromUri(link));
        }
    }
}
