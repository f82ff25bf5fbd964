/*
 * Drives Form1 as a player would, but without real time. Starta fills in the name and level and
 * clicks start, and Tick passes a key to Tangent and then calls timer_Tick by hand. The tests then
 * check positions, the map, the label, the timer and the scores file. Several rely on the maze in
 * karta.txt, with POC-man spawning at (9, 15).
 */
using POC_man;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SpelTests
{
    /// <summary>
    /// Shared with RegelTests. Test parallelization is turned off for the assembly because several
    /// tests write this file.
    /// </summary>
    internal static readonly string scoresFil = AppDomain.CurrentDomain.BaseDirectory + "Properties/scores.csv";

    static Form1 Starta(int nivå, string namn = "")
    {
        var form = new Form1();
        // Shown so the controls are visible; PerformClick does nothing on a button that can't be
        // selected.
        form.Show();
        form.textBoxNamn.Text = namn;
        form.comboBoxNivå.SelectedIndex = nivå;
        form.buttonStart.PerformClick();
        return form;
    }

    static void Tick(Form1 form, Keys tangent = Keys.None)
    {
        // Keys.None matches nothing in Tangent, so the earlier direction is kept.
        form.Tangent(tangent);
        form.timer_Tick(form.timer, EventArgs.Empty);
    }

    [Fact]
    public void FönstretHållerKartanOchAktörernaPåSinaSpawnceller()
    {
        using var form = new Form1();

        // The map is 19 by 19, and every column holds as many cells as there are columns.
        Assert.Equal(19, form.karta.Count);
        Assert.All(form.karta, kolumn => Assert.Equal(form.karta.Count, kolumn.Count));
        Assert.Equal(Karta.Vägg, form.karta[0][0].Karta);
        Assert.Equal(Karta.Spawn, form.karta[form.pocman.position.X][form.pocman.position.Y].Karta);
        Assert.Equal([TypeEntity.RandomGhost, TypeEntity.SeekerGhost, TypeEntity.PredictionGhost], form.ghosts.Select(ghost => ghost.type));
        Assert.All(form.ghosts, ghost => Assert.Equal(Karta.GhostSpawn, form.karta[ghost.position.X][ghost.position.Y].Karta));
    }

    [Fact]
    public void UtanNivåStartarInget()
    {
        // -1 clears the selection, as if no level was chosen.
        using var form = Starta(-1);

        Assert.False(form.timer.Enabled);
        Assert.Equal("Välj en nivå först.", form.labelInfo.Text);
    }

    [Fact]
    public void VäggarOchDörrenStopparOchEnPoängGerPoäng()
    {
        using var form = Starta(0);
        // Without ghosts nothing can catch or block POC-man.
        form.ghosts.Clear();
        Assert.True(form.timer.Enabled);

        // Up from the spawn is blocked, so he stays.
        Tick(form, Keys.Up);
        Assert.Equal(new Point(9, 15), form.pocman.position);

        // Left takes him onto a point at (8, 15), which scores 1 and leaves the cell empty.
        Tick(form, Keys.Left);
        Assert.Equal(new Point(8, 15), form.pocman.position);
        Assert.Equal(1, form.scores.HittaDataScore(Nivå.Lätt));
        Assert.Equal(Karta.Tom, form.karta[8][15].Karta);
        Assert.StartsWith("Poäng: 1 ", form.labelInfo.Text);

        form.pocman.position = new Point(9, 7);
        // The cell below (9, 7) is one POC-man may not enter, so he stays.
        Tick(form, Keys.Down);
        Assert.Equal(new Point(9, 7), form.pocman.position);
    }

    [Fact]
    public void TeleportSkickarTillAndraSidan()
    {
        using var form = Starta(0);
        form.ghosts.Clear();

        form.pocman.position = new Point(1, 9);
        // Left onto the pad at (0, 9) lands him on (18, 9) in the same tick; with the direction
        // kept, he then walks on left.
        Tick(form, Keys.Left);
        Assert.Equal(new Point(18, 9), form.pocman.position);
        Tick(form);
        Assert.Equal(new Point(17, 9), form.pocman.position);

        form.pocman.position = new Point(18, 9);
        // Right from (18, 9) leaves the map, which is allowed from a pad and teleports at once,
        // landing on (0, 9).
        Tick(form, Keys.Right);
        Assert.Equal(new Point(0, 9), form.pocman.position);

        // A column of wall on the right makes the maze wider than tall.
        form.karta.Add(Enumerable.Range(0, 19).Select(y => new Map(Karta.Vägg, new Point(19, y))).ToList());
        // Now karta.Count is 20 but each column has 19 cells, so the vertical pads only work
        // because Y is checked against the column's own length.
        form.pocman.position = new Point(9, 1);
        Tick(form, Keys.Up);
        Assert.Equal(new Point(9, 18), form.pocman.position);
        Tick(form);
        Assert.Equal(new Point(9, 17), form.pocman.position);
        // Down from (9, 17) onto the pad at (9, 18) lands on (9, 0).
        Tick(form, Keys.Down);
        Assert.Equal(new Point(9, 0), form.pocman.position);
    }

    [Fact]
    public void SeekerJagarPocManOchPredictionSiktarFramför()
    {
        using var form = Starta(0);
        Entity seeker = form.ghosts[1];
        Entity prediction = form.ghosts[2];
        // Both ghosts start from the same cell, so only their targets differ.
        seeker.position = prediction.position = new Point(5, 1);
        form.pocman.position = new Point(5, 3);

        // POC-man steps to (6, 3): the shortest way there starts to the left, and the one to
        // three cells ahead of him, (9, 3), starts to the right.
        Tick(form, Keys.Right);
        Assert.Equal(new Point(4, 1), seeker.position);
        Assert.Equal(new Point(6, 1), prediction.position);
    }

    [Fact]
    public void GhostSkickasHemIPowerUpMode()
    {
        using var form = Starta(0);
        Entity ghost = form.ghosts[1];
        form.pocman.position = new Point(2, 1);
        // POC-man is walled into the corner with the power-up, and so is the ghost put there.
        form.karta[1][2].Karta = form.karta[3][1].Karta = Karta.Vägg;

        // Left takes him onto the power-up at (1, 1), which is eaten.
        Tick(form, Keys.Left);
        Assert.Equal(Karta.Tom, form.karta[1][1].Karta);
        // With (2, 1) walled too, he is shut in alone, and no other ghost can reach him while the
        // power-up runs out.
        form.karta[2][1].Karta = Karta.Vägg;
        ghost.position = new Point(1, 1);
        Tick(form);

        // Meeting him in power-up mode sends the ghost home, and the game goes on.
        Assert.Equal(ghost.spawn, ghost.position);
        Assert.NotSame(ghost.normalSprite, ghost.sprite);
        Assert.True(form.timer.Enabled);
        while (form.powerUpTicks > 0)
        {
            Tick(form);
        }
        // One more tick is needed after the count reaches 0, since each tick picks the sprite from
        // the count it starts with.
        Tick(form);
        Assert.Same(ghost.normalSprite, ghost.sprite);
    }

    [Fact]
    public void FångadFörlorarOchSkriverRekordet()
    {
        // Emptied so the saved line is the only one.
        File.WriteAllText(scoresFil, "");
        using var form = Starta(1, "Anna");
        // The seeker waits two cells left of the spawn. POC-man steps to (8, 15), eats the point
        // there, and the seeker steps onto him.
        form.ghosts[1].position = new Point(7, 15);

        Tick(form, Keys.Left);

        Assert.False(form.timer.Enabled);
        Assert.EndsWith("Du förlorade!", form.labelInfo.Text);
        // Medium's record is the fourth number; the loss saves the score of 1 but no time.
        Assert.Equal(["Anna;0;0;0;1;0;0"], File.ReadAllLines(scoresFil));
    }

    [Fact]
    public void RensadKartaVinnerOchSkriverBästaTiden()
    {
        File.WriteAllText(scoresFil, "");
        using var form = Starta(0, "Bo");
        // Leaves one point, at the given number of steps to the left of POC-man's spawn.
        void LämnaEnPoäng(int steg)
        {
            foreach (Map cell in form.karta.SelectMany(kolumn => kolumn).Where(cell => cell.Karta == Karta.Poäng && cell.Point != new Point(9 - steg, 15)))
            {
                cell.Karta = Karta.Tom;
            }
        }

        // With the point at (7, 15), the first tick only reaches (8, 15) and the second eats it:
        // two 250 ms ticks give 0.5 s, with a score of 1.
        LämnaEnPoäng(2);
        Tick(form, Keys.Left);
        Assert.True(form.timer.Enabled);
        Tick(form);
        Assert.False(form.timer.Enabled);
        Assert.EndsWith("Du vann!", form.labelInfo.Text);
        Assert.Equal([$"Bo;{0.5};1;0;0;0;0"], File.ReadAllLines(scoresFil));

        // A slower win keeps the best time.
        form.buttonStart.PerformClick();
        // The restart reads Bo's saved line. The point three steps away makes this win take 0.75
        // s, which doesn't beat 0.5 s, and the equal score keeps the record.
        LämnaEnPoäng(3);
        Tick(form, Keys.Left);
        Tick(form);
        Tick(form);
        Assert.EndsWith("Du vann!", form.labelInfo.Text);
        Assert.Equal([$"Bo;{0.5};1;0;0;0;0"], File.ReadAllLines(scoresFil));
    }

    [Fact]
    public void PPausarOchÅterupptarSpelet()
    {
        using var form = new Form1();
        form.Show();
        // Before any start P does nothing, and the timer stays off.
        form.Tangent(Keys.P);
        Assert.False(form.timer.Enabled);

        form.comboBoxNivå.SelectedIndex = 2;
        form.buttonStart.PerformClick();
        form.Tangent(Keys.P);
        Assert.False(form.timer.Enabled);
        form.Tangent(Keys.P);
        Assert.True(form.timer.Enabled);
    }

    [Fact]
    public void StängningSkriverLoggen()
    {
        // No using: Close disposes the shown form itself.
        var form = Starta(0);
        Tick(form, Keys.Left);
        string märke = Guid.NewGuid().ToString();
        Log.addLog(märke);

        // Closing raises FormClosed, which writes Log.log to the file and empties it.
        form.Close();

        // Log keeps log.txt open.
        string Läs()
        {
            using var läsare = new StreamReader(new FileStream(AppDomain.CurrentDomain.BaseDirectory + "Properties/log.txt", FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            return läsare.ReadToEnd();
        }
        Assert.Empty(Log.log);
        Assert.Contains(märke, Läs());

        // A later write comes after the first one.
        Log.addLog("andra");
        Log.writeToFile();
        // The second write is added after the first rather than replacing it.
        Assert.EndsWith(märke + Environment.NewLine + "andra" + Environment.NewLine, Läs());
    }
}
