/*
 * Checks the A* pathfinder on a small grid, and how POCScores reads, adds and saves lines in the
 * scores file it shares with SpelTests.
 */
using POC_man;

public class RegelTests
{
    static List<List<Map>> Rutnät(params string[] rader)
    {
        // Builds a grid as [x][y] from the strings, with '#' as wall and every other character
        // empty.
        return Enumerable.Range(0, rader[0].Length).Select(x => Enumerable.Range(0, rader.Length).Select(y => new Map(rader[y][x] == '#' ? Karta.Vägg : Karta.Tom, new Point(x, y))).ToList()).ToList();
    }

    [Fact]
    public void AStarGårRuntVäggarOchGerTomtUtanVäg()
    {
        var grid = Rutnät(
            "...",
            "##.",
            "...");
        Map start = new Map(Karta.Tom, new Point(0, 0));
        Map mål = new Map(Karta.Tom, new Point(0, 2));

        var väg = new AStarPathfinder().FindPath(grid, start, mål);
        // The path holds both ends and goes round the wall row: seven cells from (0,0) to (0,2).
        Assert.Equal([new Point(0, 0), new Point(1, 0), new Point(2, 0), new Point(2, 1), new Point(2, 2), new Point(1, 2), new Point(0, 2)], väg.Select(cell => cell.Point));

        grid[2][1].Karta = Karta.Vägg;
        // Walling (2,1) closes the only way, so FindPath gives an empty list.
        Assert.Empty(new AStarPathfinder().FindPath(grid, start, mål));
    }

    [Fact]
    public void ScoresLäggerTillNyttNamnLäserKäntNamnOchLämnarFilenUtanNamn()
    {
        string fil = SpelTests.scoresFil;
        File.WriteAllText(fil, "Anna;1;2;3;4;5;6" + Environment.NewLine);

        // An empty name reads no record and adds no line.
        Assert.Equal(0, new POCScores("").HittaDataHighScore(Nivå.Medium));
        Assert.Equal(["Anna;1;2;3;4;5;6"], File.ReadAllLines(fil));

        // A new name gets a line of six zeros appended.
        new POCScores("Bo");
        Assert.Equal(["Anna;1;2;3;4;5;6", "Bo;0;0;0;0;0;0"], File.ReadAllLines(fil));

        var anna = new POCScores("Anna");
        Assert.Equal(4, anna.HittaDataHighScore(Nivå.Medium));
        Assert.Equal(5, anna.HittaDataHighTid(Nivå.Svår));
        Assert.Equal(-1, anna.HittaDataHighScore(Nivå.EjVald));
        anna.BestämDataHighScore(Nivå.Lätt, 9).Spara();
        // Lätt's record is the second number, so only that field changes.
        Assert.Equal(["Anna;1;9;3;4;5;6", "Bo;0;0;0;0;0;0"], File.ReadAllLines(fil));
    }
}
