using POC_man;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FönsterTests
{
    [Fact]
    public void FönstretHållerKartanOchAktörernaPåSinaSpawnceller()
    {
        using var form = new Form1();

        Assert.Equal(19, form.karta.Count);
        Assert.All(form.karta, kolumn => Assert.Equal(form.karta.Count, kolumn.Count));
        Assert.Equal(Karta.Vägg, form.karta[0][0].Karta);
        Assert.Equal(Karta.Spawn, form.karta[form.pocman.position.X][form.pocman.position.Y].Karta);
        Assert.Equal([TypeEntity.RandomGhost, TypeEntity.SeekerGhost, TypeEntity.PredictionGhost], form.ghosts.Select(ghost => ghost.type));
        Assert.All(form.ghosts, ghost => Assert.Equal(Karta.GhostSpawn, form.karta[ghost.position.X][ghost.position.Y].Karta));
    }
}
