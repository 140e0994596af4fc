/*
 * Runs the AndroidDevice program from stubs as a separate dotnet process on typed commands and
 * checks the screens it prints. The harness finds the solution folder above the test output,
 * builds the device's path from the output's configuration and framework folder names, writes all
 * commands to standard input, closes it and reads everything printed.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Elvelin.MyFarm.Tests
{
    public class DeviceProgramTests
    {
        /// <summary>Runs the start program (stubs/AndroidDevice, built beside this test) on typed commands.</summary>
        static string RunDevice(string input)
        {
            // The last two output folder names are reused under the device's bin folder, so both
            // projects must be built with the same configuration and framework.
            var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var root = output;
            while (!File.Exists(Path.Combine(root.FullName, "ElvelinMyFarm.sln")))
                root = root.Parent;
            var device = Path.Combine(root.FullName, "stubs", "AndroidDevice", "bin", output.Parent.Name, output.Name, "AndroidDevice.dll");
            var start = new ProcessStartInfo("dotnet", $"\"{device}\" --data \"{Phone.NewDataFolder()}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = Phone.NewDataFolder(),
            };
            using var process = Process.Start(start);
            process.StandardInput.Write(input);
            // Closing input marks the end of the commands, so the program can run them all and
            // exit.
            process.StandardInput.Close();
            var text = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return text;
        }

        [Fact]
        public void TypedTouchesPlayAndBackKeysReturnToTheMenu()
        {
            // The three screen commands print the menu, then the game, then the menu again after
            // three back keys.
            var text = RunDevice("wait 3\nscreen\ntap 1068 482\nwait 1\nscreen\nback\nback\nback\nwait 1\nscreen\n");
            // Splitting on the Menu heading leaves three parts: text before the first menu, the
            // first menu together with the game screen, and the last menu.
            var screens = text.Split("\nMenu\n");
            Assert.True(screens.Length == 3, text);
            Assert.Contains("buttonPlayBig2.png at (1068,482)", screens[1]);
            Assert.Contains("\nGame\nGameLayer", screens[1]);
            Assert.Contains("menuIcon.png", screens[1]);
            Assert.Contains("\"NO ADS\"", screens[2]);
        }
    }
}
