using System.Diagnostics;
using System.IO;
using System.Linq;

namespace SyraVex.Tests
{
    /// <summary>
    ///     A phone for the job tests: runs the app on the device program with typed commands, against the tests' server or another.
    ///     Its storage is kept between runs, as a phone's is.
    /// </summary>
    public class Phone
    {
        public static readonly string[] LoginMerchandiser =
        {
            "allow", "tap activity_login_linearlayout_button_login", "type text_input_edit_text_email merch@syravex.test",
            "type text_input_edit_text_password flowers1", "check activity_login_textview_check_box_clock", "tap button_login_action"
        };

        /// <summary>
        /// The login steps, then a GPS fix and confirming the location, so a run starts past the
        /// location screen.
        /// </summary>
        public static readonly string[] AtStore1011 = LoginMerchandiser.Concat(new[] { "gps 39.7285 -121.8375", "tap activity_location_button_yes" }).ToArray();

        readonly string serverUrl;

        public Phone(string serverUrl = null)
        {
            this.serverUrl = serverUrl ?? TestEnvironment.ServerUrl;
        }

        /// <summary>
        /// Created once per Phone, so every Run on the same instance reuses this folder and sees
        /// what earlier runs stored.
        /// </summary>
        public string Data { get; } = Directory.CreateTempSubdirectory("syravex-phone-").FullName;

        /// <summary>Starts the app, types the commands and returns every screen it printed.</summary>
        public string Run(params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet", $"{TestEnvironment.Program("Device")} --data {Data}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.Environment["SYRAVEX_API_URL"] = serverUrl;
            using var device = Process.Start(start);
            // All commands go in at once. Closing input afterwards gives the program end-of-input,
            // and without it the ReadToEnd below would wait for it forever.
            device.StandardInput.Write(string.Join("\n", commands) + "\n");
            device.StandardInput.Close();
            // Error output is read in the background and dropped, so a full error pipe cannot
            // stall the program while standard output is read to the end.
            device.ErrorDataReceived += (s, e) => { };
            device.BeginErrorReadLine();
            var output = device.StandardOutput.ReadToEnd();
            device.WaitForExit();
            return output;
        }

        /// <summary>The last screen of a run.</summary>
        public static string Last(string output) => output.Substring(output.LastIndexOf("== "));
    }
}
