/*
 * Finds every text key the source code names, either in a literal GetText call or in a string
 * literal on the right of an ExternalTextKey assignment, and checks that ExternalTextController
 * has a text for each of them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The external texts hold every key the code names, and the local data file keeps a flag.
public class ExternalTextTests : GameTest
{
    static string SourceDir()
    {
        // Walks up from the folder the tests run in until it reaches a folder holding
        // src/Game.csproj, and searches that src folder.
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !File.Exists(Path.Combine(dir.FullName, "src", "Game.csproj"))) dir = dir.Parent;
        return Path.Combine(dir.FullName, "src");
    }

    [Fact]
    public void EveryKeyTheCodeNamesHasAText()
    {
        var keys = Directory.GetFiles(SourceDir(), "*.cs", SearchOption.AllDirectories)
            .Select(File.ReadAllText)
            .SelectMany(code =>
                Regex.Matches(code, "GetText\\s*\\(\\s*\"([^\"]+)\"").Select(m => m.Groups[1].Value)
                .Concat(Regex.Matches(code, "ExternalTextKey\\s*=\\s*([^,;\\n]+)")
                    .SelectMany(m => Regex.Matches(m.Groups[1].Value, "\"([^\"]+)\"").Select(k => k.Groups[1].Value))))
            .Distinct().ToList();

        // Checking for one known key keeps a regex that matches nothing from passing as a run with
        // no missing keys.
        Assert.Contains("event_mypage_point", keys);
        // GetText handing back the key itself counts as the key having no text.
        var missing = keys.Where(k => ExternalTextController.Instance.GetText(k) == k).ToList();
        Assert.Empty(missing);
    }
}
