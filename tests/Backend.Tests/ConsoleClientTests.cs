/*
 * End-to-end test that launches the built service and console client under mono and feeds the
 * client a category and a title on standard input. It checks that the client reports a save and
 * prints both values under the matching headings. Start finds each executable from this test's own
 * output folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Backend.Tests
{
    public class ConsoleClientTests
    {
        private static Process Start(string project, string exe)
        {
            var outputDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // From root/tests/Backend.Tests/bin/A/B, five Parent steps reach root.
            var root = outputDir.Parent.Parent.Parent.Parent.Parent.FullName;
            // Reuses the same two folder names below bin, so both programs must be built with the
            // same configuration and target.
            var path = Path.Combine(root, project, "bin", outputDir.Parent.Name, outputDir.Name, exe);
            return Process.Start(new ProcessStartInfo("mono", "\"" + path + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
        }

        [Fact]
        public void ClientSavesThePostAndListsEveryPostAndCategoryThroughTheService()
        {
            // Guids make each string unique, so IndexOf finds this run's entries and not older
            // ones.
            var category = "Category " + Guid.NewGuid();
            var title = "Title " + Guid.NewGuid();
            using (var service = Start("003_Service/src/Service", "Service.exe"))
            {
                try
                {
                    // Blocks until the host prints its running line, so the client starts only
                    // after the host is open.
                    Assert.Contains("running", service.StandardOutput.ReadLine());
                    using (var client = Start("001_ConsoleClient/src/ConsoleClient/ConsoleClient", "ConsoleClient.exe"))
                    {
                        client.StandardInput.WriteLine(category);
                        client.StandardInput.WriteLine(title);
                        // Closing standard input tells the client that input has ended.
                        client.StandardInput.Close();
                        var output = client.StandardOutput.ReadToEnd();
                        Assert.True(client.WaitForExit(60000));

                        Assert.Contains("Successfully Saved!!", output);
                        var posts = output.IndexOf("List of all post:");
                        var categories = output.IndexOf("List of all category:");
                        // The title must lie between the two headings, and the category after the
                        // second one.
                        Assert.InRange(output.IndexOf(title), posts, categories);
                        Assert.True(output.IndexOf(category) > categories);
                    }
                }
                finally
                {
                    // A blank line ends the host's ReadLine; after 30 seconds it is killed
                    // instead.
                    service.StandardInput.WriteLine();
                    if (!service.WaitForExit(30000))
                        service.Kill();
                }
            }
        }
    }
}
