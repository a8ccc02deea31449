/*
 * Covers the remaining jobs (audits, pictures, reports, tutorials, news, the analyst's views), the
 * session expiry and the behaviour without network. Most runs start with the merchandiser at store
 * 1011 through At1011, which flattens strings and string arrays into one command list. Tests check
 * the app's text output, and, where the app sends data, what the shared server returns through
 * TestEnvironment.Server. The network test toggles the phone's network mid-run, and the expiry
 * test edits the app's preferences file between runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SyraVex.Tests
{
    /// <summary>Jobs 11 to 20, each run on the device from the launcher with typed input, and their error paths.</summary>
    public class MoreJobsTests
    {
        /// <summary>
        /// The toast for any load made without network; the offline test expects it once per load.
        /// </summary>
        const string NoNetwork = "toast \"There is no internet connection, please check your network\"";

        /// <summary>
        /// Scans the 1011 cooler after allowing the camera; spread into At1011 after the option it
        /// opens.
        /// </summary>
        static readonly string[] Cooler1011 = { "tap button_scan_qr", "allow", "scan 1011-COOLER" };

        static readonly string[] LoginAnalyst =
        {
            "allow", "tap activity_login_linearlayout_button_login", "type text_input_edit_text_email analyst@syravex.test",
            "type text_input_edit_text_password flowers2", "check activity_login_textview_check_box_clock", "tap button_login_action"
        };

        /// <summary>
        /// Takes the picture, lets the camera return, then sends it.
        /// </summary>
        static readonly string[] PictureSteps = { "tap button_takeinvoice", "camera", "tap button_sendinvoice" };

        readonly Phone phone = new Phone();

        [Fact]
        public void AuditsAreEditedInPlaceAndSubmittedToTheServer()
        {
            // Types store quantity 5 and Torvovio quantity 3 in row 0, then submits through
            // menu_add_product and confirms.
            var output = phone.Run(At1011("tap linearlayout_option_audits", Cooler1011, "type recyclerview_audits 0 edittext_quantity_type_number_days_order 5",
                "type recyclerview_audits 0 edittext_torvovio_quantity_type_number 3", "menu menu_add_product", "dialog positive"));

            Assert.Contains("TextView textview_sku_type_number_audit_purchase_order_line \"FL1007b\"\n      TextView textview_category_name_audit_purchase_order_line \"Rose Bouquets\"", output);
            Assert.Contains("EditText edittext_torvovio_quantity_type_number \"3\"", output);
            Assert.Contains("dialog \"Success\": \"The information was saved\" [positive \"Ok\"]", Phone.Last(output));
            // Row 0 must be FL1001, since the record with those two quantities carries that code.
            Assert.Contains(TestEnvironment.Server("tables/Audits"), a => (string)a["BuyerItemCode"] == "FL1001" && (int)a["StoreQuantity"] == 5 && (int)a["TorvovioQuantity"] == 3);
        }

        [Fact]
        public void AnInvoicePictureReachesTheServerAsAnInvoiceOfTheStore()
        {
            var output = phone.Run(At1011("tap linearlayout_option_invoices", Cooler1011, PictureSteps));

            Assert.Matches("ImageView image_invoice src file:///.+", Phone.Last(output));
            Assert.Contains("dialog \"Great\": \"Picture submitted successfully\" [positive \"OK\"]", Phone.Last(output));
            // The stub names a typeFile 1 document as the file name without extension, "_" and a
            // yyyyMMddHHmmss stamp, so only the prefix is fixed.
            Assert.Contains(TestEnvironment.Server("api/filedocument?typeFile=1&storeNumber=1011")["data"], d => ((string)d["name"]).StartsWith("1011-Chico Esplanade_"));
        }

        [Fact]
        public void ADisplayPictureOfACategoryReachesTheServerAsACoolerPicture()
        {
            // Row 1 of the options is the Pallet Display category, which the picture is sent for.
            var output = phone.Run(At1011("tap linearlayout_option_pictures", Cooler1011, "tap recyclerview_options 1", PictureSteps));

            Assert.Contains("TextView textview_caution_messageInvoice \"Category Selected: Pallet Display\"", Phone.Last(output));
            Assert.Contains("dialog \"Great\": \"Picture submitted successfully\" [positive \"OK\"]", Phone.Last(output));
            // For typeFile 2 the stub keeps the file name as sent, so the full name including .png
            // must match.
            Assert.Contains(TestEnvironment.Server("api/filedocument?typeFile=2&storeNumber=1011")["data"], d => (string)d["name"] == "1011-Chico Esplanade-Pallet Display.png");
        }

        [Fact]
        public void ReportsShowTheStoresSalesAndOpenTheMerchandiserReport()
        {
            var output = phone.Run(At1011("nav navigation_report", "tap linearlayout_option_sales", "back", "tap linearlayout_option_merc"));

            // The stub's HTML shown as text: title, heading, district line, table head, three rows
            // and the total. Units 42 + 35 + 38 = 115; amounts 839.58 + 524.65 + 759.62 = 2123.85.
            Assert.Contains("WebView webView \"Sales 1011 Chico Esplanade (1011) District NV01 - facility CHI1 Week Category Units Amount "
                + "2025-05-18 Rose Bouquets 42 839.58 2025-05-18 Mixed Bouquet 35 524.65 2025-05-25 Rose Bouquets 38 759.62 Total 115 2123.85\"", output);
            Assert.EndsWith("left the app: view https://reports.syravex.example/merchandiser/1011\n", Phone.Last(output));
        }

        [Fact]
        public void TutorialVideosAndDocumentsOpenTheirAddresses()
        {
            // Opens the first video, goes back, then opens the second document.
            var output = phone.Run(At1011("nav navigation_tutorials", "tap linearlayout_option_videos", "tap recyclerview_content 0", "back",
                "tap linearlayout_option_documents", "tap recyclerview_content 1"));

            Assert.Contains("TextView textview_tutorialvideos \"Sending an invoice\"", output);
            Assert.Contains("left the app: view https://www.youtube.com/watch?v=dQw4w9WgXcQ", output);
            Assert.Contains("TextView textview_tutorialvideos \"Merchandiser handbook\"", Phone.Last(output));
            Assert.EndsWith("left the app: view https://docs.syravex.example/tutorials/cooler-display-standards.pdf\n", Phone.Last(output));
        }

        [Fact]
        public void EmptyTutorialListsSaySo()
        {
            // A server with no videos and no documents, so both lists load empty.
            var server = TestEnvironment.StartServer(data => data["videos"] = data["documents"] = new JArray());
            try
            {
                var output = new Phone(server.Url).Run(At1011("nav navigation_tutorials", "tap linearlayout_option_videos", "back", "tap linearlayout_option_documents"));

                // The videos screen holds only the empty-state image, followed by the toast.
                Assert.Contains("== VideosTutorialActivity \"Videos Tutorial\"\n  ImageView imageview_background_empty_state\ntoast \"There is no information to show\"", output);
                Assert.EndsWith("ImageView imageview_background_empty_state\ntoast \"There is no information to show\"\n", Phone.Last(output));
            }
            finally
            {
                server.Process.Kill();
            }
        }

        [Fact]
        public void NewsListsTheMessagesAndASearchFiltersThem()
        {
            var output = phone.Run(At1011("nav navigation_feed", "search labels"));
            // The output before the last screen: the unfiltered news list.
            var all = output.Substring(0, output.LastIndexOf("== "));

            Assert.Contains("TextView textview_message \"Mothers Day recap\"", all);
            Assert.Contains("TextView textview_message \"New cooler labels\"", Phone.Last(output));
            Assert.DoesNotContain("Mothers Day recap", Phone.Last(output));
        }

        [Fact]
        public void TheAnalystSeesAStoresInvoicesWithTheirDatesItsReportsAndLogsOut()
        {
            // Posts a picture straight to the server for store 2022; the stub reads the lowercase
            // "storenumber" key and adds a typeFile 1 document, so the analyst has an invoice to
            // list.
            TestEnvironment.Server("tables/Pictures", new { fileName = "2022-Chico East Avenue.png", storenumber = "2022", typeFile = 1, base64 = "iVBORw0KGgo=" });
            var output = phone.Run(LoginAnalyst.Concat(new[]
            {
                "tap linearlayout_option_invoices", "tap relativelayout_option_list", "tap recyclerview_stores 1", "back", "back",
                "tap linearlayout_option_reports", "tap relativelayout_option_list", "tap recyclerview_stores 1", "tap linearlayout_option_merc", "back",
                "tap constraintlayout_logout", "dialog positive"
            }).ToArray());
            // Reads the date of the last 2022 invoice, so the expected "MM-dd-yyyy HH:mm" text
            // matches whatever time the post got.
            var date = DateTime.Parse((string)TestEnvironment.Server("api/filedocument?typeFile=1&storeNumber=2022")["data"].Last()["dateCreated"]);

            Assert.Contains("TextView textview_hello \"Hello, Carlos Ruiz \"", output);
            // The date line must follow the title within the same row.
            Assert.Contains("TextView textview_upload_title \"2022-Chico East Avenue\"\n      TextView textDate \"" + date.ToString("MM-dd-yyyy HH:mm") + "\"", output);
            Assert.Contains("left the app: view https://reports.syravex.example/merchandiser/2022", output);
            Assert.Contains("dialog \"Warning\": \"Are you sure you want to Logout?\" [positive \"Logout\"] [negative \"Cancel\"]", output);
            Assert.StartsWith("== LoginActivity", Phone.Last(output));
        }

        [Fact]
        public void AnalystResultsSayWhenAStoreHasNoneOrThereIsNoNetwork()
        {
            var choose = new[] { "tap linearlayout_option_pictures", "tap relativelayout_option_list", "tap recyclerview_stores 1" };
            // The first pick finds nothing for that store and gets the "no information" toast; the
            // same pick after "network off" must end on the connection toast.
            var output = phone.Run(LoginAnalyst.Concat(choose).Append("network off").Append("tap relativelayout_option_list").Append("tap recyclerview_stores 1").ToArray());

            Assert.Contains("toast \"There is no information to show\"", output);
            Assert.EndsWith(NoNetwork + "\n", Phone.Last(output));
        }

        [Fact]
        public void AnExpiredSessionIsCleanedAndSendsTheUserToLogin()
        {
            phone.Run(Phone.LoginMerchandiser);
            // The app's shared preferences, inside the phone's data folder.
            var preferences = Path.Combine(phone.Data, "shared_prefs", "syravex.xml");
            // The lookbehind keeps the tag and replaces only the dateSession value, up to the next
            // '<', with a time three hours ago.
            File.WriteAllText(preferences, Regex.Replace(File.ReadAllText(preferences), "(?<=name=\"dateSession\">)[^<]*", DateTime.Now.AddHours(-3).ToString("o")));

            var screen = Phone.Last(phone.Run("screen"));

            Assert.StartsWith("== LoginActivity", screen);
            // The expired session also removes the saved email from the preferences.
            Assert.DoesNotContain("merch@syravex.test", File.ReadAllText(preferences));
        }

        [Fact]
        public void WithoutNetworkEachLoadFailsWithTheConnectionMessage()
        {
            // Goes offline at store 1011, then opens news, videos, documents, sales and the
            // merchandiser report, going back between them.
            var output = phone.Run(At1011("network off", "nav navigation_feed", "nav navigation_tutorials", "tap linearlayout_option_videos", "back",
                "tap linearlayout_option_documents", "back", "nav navigation_report", "tap linearlayout_option_sales", "back", "tap linearlayout_option_merc"));

            // Five toasts, one for each of those loads; switching tabs alone gives none.
            Assert.Equal(5, Regex.Matches(output, Regex.Escape(NoNetwork)).Count);
            // Offline, the report does not open in the browser.
            Assert.DoesNotContain("left the app", output);
        }

        [Fact]
        public void OutsSavedOfflineArePushedWhenTheNetworkComesBack()
        {
            // Queries the server on every call, so it can be asked before and after the network
            // returns.
            bool Pushed() => TestEnvironment.Server("tables/Outs").Any(o => (string)o["Upc"] == "071234500062" && (int)o["Quantity"] == 37);

            var offline = Phone.Last(phone.Run(At1011("tap linearlayout_option_outs", Cooler1011, "tap floatingactionmenu_outs", "tap floatingactionbutton_manually",
                "type edit_text_upc 071234500062", "type edit_text_quantity 37", "dialog positive", "network off", "menu action_submit", "dialog positive")));
            // Taken before "network on": the submit saved locally but pushed nothing.
            var pushedOffline = Pushed();
            // Turning the network back on, on the same phone, is what sends the saved Outs.
            phone.Run("network on");

            Assert.Contains("dialog \"Success\": \"The information was saved\" [positive \"Ok\"]", offline);
            Assert.False(pushedOffline);
            Assert.True(Pushed());
        }

        [Fact]
        public void TheAppAsksForItsPermissionsAtStartAndForTheCameraBeforeAScan()
        {
            // Denies the camera on the first scan tap, then allows it on the second.
            var output = phone.Run(At1011("tap linearlayout_option_invoices", "tap button_scan_qr", "deny", "tap button_scan_qr", "allow"));

            // IndexOf from 3 skips the marker at the start and finds the second screen, so the
            // start-up request must appear on the first screen.
            Assert.Contains("permission request: CALL_PHONE ACCESS_COARSE_LOCATION ACCESS_FINE_LOCATION WRITE_EXTERNAL_STORAGE", output.Substring(0, output.IndexOf("== ", 3)));
            Assert.Contains("permission request: CAMERA\n", output);
            Assert.Contains("toast \"The camera permission is needed to scan\"", output);
            // After the camera is allowed, the scanner opens with its two prompts.
            Assert.EndsWith("scanner open \"Place the code inside the frame\" / \"Wait for the code to be read\"\n", Phone.Last(output));
        }

        /// <summary>The merchandiser at store 1011, then the commands (lists of commands are spread).</summary>
        static string[] At1011(params object[] commands) =>
            Phone.AtStore1011.Concat(commands.SelectMany(command => command as string[] ?? new[] { (string)command })).ToArray();

        /// <summary>The address a server started on port 0 says it listens on.</summary>
    }
}
