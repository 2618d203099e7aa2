/*
 * Checks that the data tables load when the game starts, that a broken table directory is reported
 * in the console output, and that the cell parsers fall back to their defaults. RunStart sends
 * Console output into a buffer, starts a harness without a server, waits for the loading window to
 * hide, and then runs the test's own checks, so each test can assert on table lookups and on the
 * captured log.
 */
using System;
using System.IO;
using Engine.Utility;
using Xunit;

public class TableTests
{
    /// <summary>
    /// Returns everything written to Console during the start, including what the harness writes
    /// while it is disposed, because the buffer is read only after the using block ends.
    /// </summary>
    static string RunStart(Action<GameHarness> beforeStart = null)
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            using (GameHarness game = new GameHarness(startServer: false))
            {
                // The start counts as done once the loading window exists and is hidden;
                // RunUntil's result is asserted so that a start that never finishes fails here and
                // not in the later checks.
                Assert.True(game.RunUntil(() =>
                {
                    GUILoading loading = Globals.Instance.MGUIManager.GetGUIWindow<GUILoading>();
                    return loading != null && !loading.IsVisible;
                }));
                if (beforeStart != null) beforeStart(game);
            }
        }
        finally
        {
            // Restored in finally so that a failed assert does not leave later tests writing into
            // this buffer.
            Console.SetOut(console);
        }
        return log.ToString();
    }

    [Fact]
    public void EveryTableLoadsAtStartAndTheWordTableAnswersItsIds()
    {
        string log = RunStart(game =>
        {
            DataTableManager tables = Globals.Instance.MDataTableManager;
            Assert.Equal("Entering port...", tables.GetWordText(22800001));
            // The text of word 800000001 is passed as an argument to word 11030058, so this checks
            // formatting as well as lookup.
            Assert.Equal("Camp: Alliance", tables.GetWordText(11030058, tables.GetWordText(800000001)));
            Assert.Equal("Supply crate", tables.GetItemText(40000001));
            // An unknown id gives an empty string, not an exception.
            Assert.Equal(string.Empty, tables.GetWordText(999));
            ItemConfig.ItemElement item;
            Assert.True(tables.GetConfig<ItemConfig>().GetItemElement(1, out item));
            Assert.Equal(40000001, item.NameID);
            Assert.False(tables.GetConfig<ItemConfig>().GetItemElement(2, out item));
        });
        Assert.DoesNotContain("no table file", log);
        Assert.DoesNotContain("bad XML", log);
        Assert.DoesNotContain("was not accepted", log);
    }

    [Fact]
    public void AMissingOrMalformedTableIsReported()
    {
        string original = UnityEngine.Resources.Root;
        // A fresh directory name on each run, so repeated or parallel runs never share copied
        // files.
        string copy = Path.Combine(Path.GetTempPath(), "program-tables-" + Guid.NewGuid().ToString("N"));
        foreach (string f in Directory.GetFiles(original, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(copy, Path.GetRelativePath(original, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        // Three faults of different kinds: an unclosed element, a deleted file, and a well-formed
        // file with the wrong root element; each is expected to give its own log message.
        File.WriteAllText(Path.Combine(copy, "Config", "Items.xml"), "<Items><Item Item_ID=\"1\"");
        File.Delete(Path.Combine(copy, "Config", "Ranks.xml"));
        File.WriteAllText(Path.Combine(copy, "Config", "Skills.xml"), "<Other/>");
        UnityEngine.Resources.Root = copy;
        try
        {
            string log = RunStart(game =>
            {
                ItemConfig.ItemElement item;
                Assert.False(Globals.Instance.MDataTableManager.GetConfig<ItemConfig>().GetItemElement(1, out item));
            });
            Assert.Contains("bad XML in Config/Items", log);
            Assert.Contains("no table file Config/Ranks", log);
            Assert.Contains("Config/Skills was not accepted by SkillConfig", log);
        }
        finally
        {
            // Put back before the copy is deleted, so later tests read the real tables.
            UnityEngine.Resources.Root = original;
            Directory.Delete(copy, true);
        }
    }

    [Fact]
    public void CellsThatAreMissingOrBadGiveTheLoadersDefault()
    {
        Assert.Equal(7, StrParser.ParseDecInt(null, 7));
        Assert.Equal(7, StrParser.ParseDecInt("x1", 7));
        Assert.Equal(-12, StrParser.ParseDecInt("-12", 7));
        Assert.Equal(255, StrParser.ParseHexInt("0xFF", 0));
        // Eight hex digits wrap into a 32-bit int, so a value with all bits set gives -1.
        Assert.Equal(-1, StrParser.ParseHexInt("FFFFFFFF", 0));
        Assert.Equal(1.5f, StrParser.ParseFloat("1.5", 0f));
        Assert.True(StrParser.ParseBool("1", false));
        Assert.Equal(new UnityEngine.Vector2(3, 4), StrParser.ParseVec2("3,4"));
        // A single component is not a vector, so the result is zero, not (3, 0).
        Assert.Equal(UnityEngine.Vector2.zero, StrParser.ParseVec2("3"));
    }
}
