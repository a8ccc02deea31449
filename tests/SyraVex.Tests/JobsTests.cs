/*
 * Drives the app end to end: each test gives Phone.Run a list of scripted commands (taps, typing,
 * scans, dialog answers, gps, navigation) and gets back text in which every screen starts with "==
 * " and an activity name. Assertions read either the last screen through Phone.Last or any screen
 * through Screens. Records the app pushes are read back from the shared test server through
 * TestEnvironment.Server. Tests that need other server data start their own server and kill it in
 * finally. Many command lists are built by concatenating the shared sequences declared at the top,
 * so a change to one sequence reaches every test that spreads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace SyraVex.Tests
{
    /// <summary>The jobs of the app, each run on the device from the launcher with typed input.</summary>
    public class JobsTests
    {
        const string LoginWarning = "dialog \"Warning\": \"Please fill in your email and password and confirm that you are at work\" [positive \"Ok\"]";

        /// <summary>
        /// Opens the login form from the login screen that the launch test shows the app settles
        /// on.
        /// </summary>
        static readonly string[] OpenLogin = { "tap activity_login_linearlayout_button_login" };

        /// <summary>
        /// After the store steps, opens Inventory and answers the camera request, then scans
        /// 1011-COOLER, the one code the cooler-check test shows is accepted for store 1011, so the
        /// run ends on InventoryActivity.
        /// </summary>
        static readonly string[] InventoryAt1011 = Phone.AtStore1011
            .Concat(new[] { "tap linearlayout_option_inventory", "tap button_scan_qr", "allow", "scan 1011-COOLER" }).ToArray();

        /// <summary>
        /// Opens the floating menu and picks manual entry, which shows the UPC and quantity dialog.
        /// </summary>
        static readonly string[] ManualDialog = { "tap floatingActionButtonMenu", "tap floatingActionButton_manually" };

        /// <summary>
        /// Puts UPC 071234500017 with quantity 9 in the list; the refusal test depends on that
        /// quantity to get "already in the list with quantity 9".
        /// </summary>
        static readonly string[] Add017Quantity9 = ManualDialog
            .Concat(new[] { "type textinputedittext_upc 071234500017", "type textinputedittext_quantity 9", "dialog positive" }).ToArray();

        /// <summary>
        /// One submit followed by three positive answers, for the dialogs a submit raises in the
        /// inventory test, whose output includes the category mismatch message and the Success
        /// dialog; a different number of answers would leave a dialog open or pass an answer on to
        /// the next screen.
        /// </summary>
        static readonly string[] SubmitAll = { "menu action_submit", "dialog positive", "dialog positive", "dialog positive" };

        /// <summary>
        /// xUnit makes a new instance of the class for each test, so every test gets its own Phone.
        /// </summary>
        readonly Phone phone = new Phone();

        [Fact]
        public void LaunchPlaysTheSplashAndEndsOnTheLoginScreen()
        {
            // "screen" on a fresh phone launches the app; the last screen is the one left after
            // the splash.
            var output = phone.Run("screen");

            Assert.StartsWith("== LoginActivity", Phone.Last(output));
            Assert.Contains("TextView activity_login_textview_login \"Login\"", Phone.Last(output));
        }

        [Fact]
        public void LoginOpensTheLocationScreenAndTheNextStartLogsInByItself()
        {
            var screen = Phone.Last(phone.Run(Phone.LoginMerchandiser));
            // A second Run on the same phone is a new start with the saved session, and it must
            // skip the login form.
            var nextStart = Phone.Last(phone.Run("screen"));

            Assert.StartsWith("== LocationActivity", screen);
            Assert.Contains("activity_location_textview_hello_name \"Hello, Maria Lopez \"", screen);
            Assert.StartsWith("== LocationActivity", nextStart);
        }

        [Fact]
        public void AnalystLoginOpensTheAdminMenu()
        {
            // Reuses the merchandiser steps and swaps in the analyst's email and password by
            // string replacement, so it depends on LoginMerchandiser containing "merch@" and
            // "flowers1".
            var screen = Phone.Last(phone.Run(Phone.LoginMerchandiser.Select(c => c.Replace("merch@", "analyst@").Replace("flowers1", "flowers2")).ToArray()));

            Assert.StartsWith("== AdminMenuActivity", screen);
            Assert.Contains("TextView textview_hello \"Hello, Carlos Ruiz \"", screen);
        }

        [Fact]
        public void LoginWarnsWhenTheAppVersionDiffersFromTheServers()
        {
            // A separate server whose AndroidVersion setting is changed to "2.0"; First throws if
            // the data has no setting with that key.
            var server = TestEnvironment.StartServer(data => data["configurationSettings"].First(setting => (string)setting["key"] == "AndroidVersion")["value"] = "2.0");
            try
            {
                // The update dialog has only a negative "Ok" button, so the extra "dialog
                // negative" answers it.
                var output = new Phone(server.Url).Run(Phone.LoginMerchandiser.Append("dialog negative").ToArray());
                // The text before the last "== " marker, so Phone.Last(warned) is the screen
                // before the final one, the one that showed the update dialog.
                var warned = output.Substring(0, output.LastIndexOf("== "));

                Assert.StartsWith("== LoginActivity", Phone.Last(warned));
                Assert.Contains("dialog: \"You don't seem to have your app updated, go to Play Store and update it!\" [negative \"Ok\"]", Phone.Last(warned));
                Assert.StartsWith("== LocationActivity", Phone.Last(output));
                // Answering the dialog both leaves for the store page and lets the login go on to
                // LocationActivity.
                Assert.Contains("left the app: browser https://play.google.com/store/apps/details?id=co.com.kendalfloral.syravex_droid", Phone.Last(output));
            }
            finally
            {
                // Runs even when an assertion fails, so the extra server never outlives the test.
                server.Process.Kill();
            }
        }

        [Fact]
        public void LoginWithAnEmptyFieldOrAnUntickedBoxGivesTheWarning()
        {
            // Answers the start-up permission, opens the form and taps login with both fields
            // empty, dismisses the warning, then fills both fields but leaves the box unticked and
            // taps login again.
            var output = phone.Run(OpenLogin.Prepend("allow").Concat(new[] { "tap button_login_action", "dialog positive",
                "type text_input_edit_text_email merch@syravex.test", "type text_input_edit_text_password flowers1", "tap button_login_action" }).ToArray());

            // The first attempt: a screen with the email still empty together with the warning.
            Assert.Contains(Screens(output), s => s.Contains("text_input_edit_text_email \"\"") && s.Contains(LoginWarning));
            // Filled fields alone are not enough; with the box still unticked "[ ]" the same
            // warning comes back.
            Assert.Contains("CheckBox activity_login_textview_check_box_clock [ ] \"I am at work\"", Phone.Last(output));
            Assert.Contains(LoginWarning, Phone.Last(output));
        }

        [Fact]
        public void LoginWithAWrongPasswordShowsTheRefusalAsAToast()
        {
            var screen = Phone.Last(phone.Run(Phone.LoginMerchandiser.Select(c => c.Replace("flowers1", "wrong")).ToArray()));

            Assert.StartsWith("== LoginActivity", screen);
            Assert.Contains("toast \"The email or the password is not correct\"", screen);
        }

        [Fact]
        public void ForgotPasswordDialsTheNumberOfTheSettingsOrSaysToCallWhenThereIsNone()
        {
            // Opens the login form and taps forgot password; used once before any login and once
            // after a logout.
            var forgot = new[] { "tap activity_login_linearlayout_button_login", "tap edit_text_forgot_password" };
            // Before any login the tap gets the contact message, dismissed here. After logging in
            // through the store steps and closing the session, the same tap dials the number the
            // loaded settings hold.
            var output = phone.Run(forgot.Prepend("allow").Append("dialog positive")
                .Concat(Phone.AtStore1011.Skip(1)).Append("menu close_session").Concat(forgot).ToArray());

            // Shown for the first tap, when the app has no phone number.
            Assert.Contains("dialog \"Warning\": \"Please contact human resources to recover your password\" [positive \"Ok\"]", output);
            Assert.StartsWith("== LoginActivity", Phone.Last(output));
            Assert.Contains("left the app: dial tel:5551234", Phone.Last(output));
        }

        [Fact]
        public void LocationPicksTheNearestStoreInTheRadiusAndYesOpensTheMainMenu()
        {
            // At gps 0 0 no store is near, so Yes gives the "select a store" warning. No and back
            // return to location, and a fix near Chico East Avenue lets Yes open the main menu.
            var output = phone.Run(Phone.LoginMerchandiser.Concat(new[] { "gps 0 0", "tap activity_location_button_yes", "dialog positive",
                "tap activity_location_button_no", "back", "gps 39.745 -121.829", "tap activity_location_button_yes" }).ToArray());

            // The screen where no store is chosen: the "Choose a store" placeholder together with
            // the warning.
            Assert.Contains(Screens(output), s => s.Contains("place \"Choose a store\"") && s.Contains("dialog \"Warning\": \"Please select a store\" [positive \"Ok\"]"));
            Assert.StartsWith("== MainMenuActivity", Phone.Last(output));
            Assert.Contains("TextView textview_caution_message_place \"Chico East Avenue\"", Phone.Last(output));
        }

        [Fact]
        public void StoreSearchFiltersByNameAndThePickReturnsToLocation()
        {
            // Opens store search, filters by "east" and picks the first row.
            var output = phone.Run(Phone.LoginMerchandiser.Concat(new[] { "tap activity_location_button_no", "search east", "tap recyclerview_stores 0" }).ToArray());
            // Single: exactly one screen shows the search text, so filtering runs once.
            var filtered = Screens(output).Single(s => s.Contains("search \"east\""));

            // Before the filter the list also holds Redding Downtown, which the filter must drop.
            Assert.Contains(Screens(output), s => s.StartsWith("== SearchStoreActivity") && s.Contains("textview_namestore \"Redding Downtown\""));
            // After the filter the first row is Chico East Avenue and there is no row [1], so only
            // one store matches.
            Assert.Contains("[0] CardView cardview_storeitem\n      TextView textview_namestore \"Chico East Avenue\"", filtered);
            Assert.DoesNotContain("[1]", filtered);
            Assert.Contains("TextView activity_location_textview_caution_message_place \"Chico East Avenue\"", Phone.Last(output));
        }

        [Fact]
        public void MainMenuGreetsNamesTheStoreSwitchesTabsAndWarnsBeforeClosingWithCountsPending()
        {
            // Adds a count that is not submitted, goes home, visits each tab, then closes the
            // session and confirms the warning that the pending count raises.
            var output = phone.Run(InventoryAt1011.Concat(Add017Quantity9).Concat(new[] { "menu home", "nav navigation_report",
                "nav navigation_tutorials", "nav navigation_feed", "nav navigation_menu", "menu close_session", "dialog positive" }).ToArray());
            // The first main menu screen, before any tab switch.
            var menu = Screens(output).First(s => s.StartsWith("== MainMenuActivity"));

            Assert.Contains("TextView textview_hello_name \"Hello, Maria Lopez \"", menu);
            Assert.Contains("TextView textview_caution_message_place \"Chico Esplanade\"", menu);
            // Counts only rows indented exactly four spaces, so options nested deeper than the
            // menu's own level are not counted.
            Assert.Equal(5, menu.Split('\n').Count(line => line.StartsWith("    LinearLayout linearlayout_option_")));
            Assert.Contains(Screens(output), s => s.Contains("\"Reports\" selected") && s.Contains("TextView \"Sales report\""));
            Assert.Contains(Screens(output), s => s.Contains("\"Tutorials\" selected") && s.Contains("TextView \"Training videos\""));
            Assert.Contains(Screens(output), s => s.Contains("\"News\" selected") && s.Contains("textview_message \"Mothers Day recap\""));
            Assert.Contains("dialog \"Warning\": \"You have counts that are not submitted, do you want to close the session anyway?\"", output);
            Assert.StartsWith("== LoginActivity", Phone.Last(output));
        }

        [Fact]
        public void CoolerCheckRefusesAnotherStoresOrAShortCodeAndTheRightOneOpensTheOptionAsked()
        {
            // Scans another store's cooler, then the too-short code "10", dismissing each warning,
            // then the right code.
            var output = phone.Run(Phone.AtStore1011.Concat(new[] { "tap linearlayout_option_inventory", "tap button_scan_qr", "allow",
                "scan 2022-COOLER", "dialog positive", "tap button_scan_qr", "scan 10", "dialog positive", "tap button_scan_qr", "scan 1011-COOLER" }).ToArray());

            Assert.Contains("permission request: CAMERA", output);
            // Split gives one piece more than the number of matches, so Length - 1 counts them;
            // both wrong codes must give this same message.
            Assert.Equal(2, output.Split("dialog \"Warning\": \"The QR code does not belong to this store\" [positive \"Ok\"]").Length - 1);
            Assert.StartsWith("== InventoryActivity \"Inventory\"", Phone.Last(output));
        }

        [Fact]
        public void InventoryCountsAreCheckedAgainstTheHypotheticalAndPushedToTheServer()
        {
            // The shared server keeps records from earlier tests, so the count taken now is
            // skipped when comparing.
            var before = Pushed("tables/Inventory").Length;
            // Row 0 gets 071234500017 at 9 by hand; the scan adds 071234500031 as row 1. Its 150
            // and row 0's 99999999999 (beyond the 32-bit int range) each raise the maximum
            // warning, and each is dismissed. Row 1 then stays at 18 and row 0 goes back to 9
            // before the submit.
            var output = phone.Run(InventoryAt1011.Concat(Add017Quantity9).Concat(new[] { "tap floatingActionButtonMenu", "tap floatingActionButton_scan_code",
                "scan 071234500031", "type recyclverview_products 1 edittext_product_quantity 150", "dialog positive",
                "type recyclverview_products 1 edittext_product_quantity 18", "type recyclverview_products 0 edittext_product_quantity 99999999999", "dialog positive",
                "type recyclverview_products 0 edittext_product_quantity 9" }).Concat(SubmitAll).ToArray());

            // Two warnings: one for 150 and one for 99999999999.
            Assert.Equal(2, output.Split("dialog \"Warning\": \"The quantity is higher than the maximum allowed\" [positive \"Ok\"]").Length - 1);
            Assert.Contains("quantity of ( Mixed Bouquet = 14, Rose Bouquets = 11,) is not matching", output);
            Assert.Contains("dialog \"Success\": \"The information was saved\" [positive \"Ok\"]", output);
            Assert.StartsWith("== MainMenuActivity", Phone.Last(output));
            // Exactly two records, in the order the rows were listed, both tagged st-1011.
            Assert.Equal(new[] { "071234500017 9 st-1011", "071234500031 18 st-1011" }, Pushed("tables/Inventory").Skip(before));
        }

        [Fact]
        public void InventoryRefusesAnEmptySubmitAShortOrUnknownUpcAndOneAlreadyListed()
        {
            // Submits an empty list first. In the manual dialog, the 11-digit UPC is then replaced
            // by an unknown 12-digit one and saved, and the not-found dialog is dismissed. Finally
            // 071234500017 is added and typed again in a new manual dialog.
            var output = phone.Run(InventoryAt1011.Concat(new[] { "menu action_submit", "dialog positive", "dialog positive" })
                .Concat(ManualDialog).Concat(new[] { "type textinputedittext_upc 07123450001", "type textinputedittext_upc 999999999999", "dialog positive", "dialog positive" })
                .Concat(Add017Quantity9).Concat(ManualDialog).Concat(new[] { "type textinputedittext_upc 071234500017", "dialog positive" }).ToArray());
            // Single: the 11-digit UPC is shown on exactly one screen, the one before it was
            // replaced.
            var shortUpc = Screens(output).Single(s => s.Contains("\"07123450001\""));

            Assert.Contains("dialog \"Warning\": \"There is nothing to submit\" [positive \"Ok\"]", output);
            Assert.Contains("TextInputLayout textinputlayout_upc error \"The UPC must have 12 digits\"", shortUpc);
            // Save stays disabled while the UPC is short.
            Assert.Contains("[positive \"Save\" disabled]", shortUpc);
            Assert.Contains("dialog \"Product not found\": \"There is no product with that UPC\" [positive \"Ok\"]", output);
            Assert.Contains("dialog \"Warning\": \"The product is already in the list with quantity 9\" [positive \"Ok\"]", Phone.Last(output));
        }

        [Fact]
        public void OutsAreSubmittedWithoutTheCategoryCheckAndPushedToTheServer()
        {
            // Same skip of earlier records as in the inventory test.
            var before = Pushed("tables/Outs").Length;
            // Enters 071234500048 at 2 by hand, scans 071234500062 into row 1 and sets it to 1,
            // then submits and answers two dialogs, one fewer than SubmitAll.
            var output = phone.Run(Phone.AtStore1011.Concat(new[] { "tap linearlayout_option_outs", "tap button_scan_qr", "allow", "scan 1011-COOLER",
                "tap floatingactionmenu_outs", "tap floatingactionbutton_manually", "type edit_text_upc 071234500048", "type edit_text_quantity 2", "dialog positive",
                "tap floatingactionmenu_outs", "tap floatingactionbutton_scan_code", "scan 071234500062", "type recyclerview_products 1 edittext_product_quantity 1",
                "menu action_submit", "dialog positive", "dialog positive" }).ToArray());

            Assert.Contains(Screens(output), s => s.Contains("TextView textview_product_name \"Wildflower Mix Bouquet\"") && s.Contains("dialog \"Success\": \"The information was saved\""));
            // No text about the hypothetical appears, so Outs skips the check that Inventory
            // makes.
            Assert.DoesNotContain("hypothetical", output);
            Assert.StartsWith("== MainMenuActivity", Phone.Last(output));
            // Both rows reach the server, each with the quantity typed in its row.
            Assert.Equal(new[] { "071234500048 2 st-1011", "071234500062 1 st-1011" }, Pushed("tables/Outs").Skip(before));
        }

        [Fact]
        public void CatalogListsFiltersAndAddsThePickedProductToTheInventory()
        {
            // Opens the catalog from inventory, filters by "rose", picks the first row, gives
            // quantity 7 and confirms.
            var output = phone.Run(InventoryAt1011.Concat(new[] { "tap floatingActionButtonMenu", "tap floatingActionButton_catalog", "type edittext_search rose",
                "tap recyclerview_catalog 0", "type textInputEditText_quantity 7", "dialog positive", "tap confirm_button" }).ToArray());
            var catalog = Screens(output).First(s => s.StartsWith("== CatalogActivity"));
            var filtered = Screens(output).First(s => s.Contains("edittext_search \"rose\""));

            // The unfiltered catalog has four UPCs starting 0712345, and 071234500024 is not one
            // of them.
            Assert.Equal(4, catalog.Split('\n').Count(line => line.Contains("TextView textview_upc \"0712345")));
            Assert.DoesNotContain("071234500024", catalog);
            Assert.Contains("TextView tv_product_name_audit \"Dozen Red Roses\"", filtered);
            Assert.DoesNotContain("Spring Garden Arrangement", filtered);
            Assert.StartsWith("== InventoryActivity", Phone.Last(output));
            // The newline and indent tie the quantity 7 to the row of the picked product, not to
            // any other row.
            Assert.Contains("TextView textview_product_name \"Dozen Red Roses\"\n      EditText edittext_product_quantity \"7\"", Phone.Last(output));
        }

        /// <summary>
        /// Splits on "== ", drops the text before the first marker and puts the marker back; "x\n==
        /// A\n== B" gives ["== A\n", "== B"].
        /// </summary>
        static string[] Screens(string output) => output.Split("== ").Skip(1).Select(screen => "== " + screen).ToArray();

        /// <summary>"UPC quantity store" of each record the server received in that table.</summary>
        static string[] Pushed(string table) => TestEnvironment.Server(table).Select(row => $"{row["Upc"]} {row["Quantity"]} {row["StoreId"]}").ToArray();
    }
}
